/// <summary>
/// EASY is set to -1, so NORMAL is 0, HARD is 1, and MAX_OPTIONS, at 2, does not count EASY.
/// </summary>
public enum difficultyEnum
{
	EASY = -1,
	NORMAL,
	HARD,
	MAX_OPTIONS
}
