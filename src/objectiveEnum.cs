/// <summary>
/// NONE is 0 and POINTS is 1, so MAX_OPTIONS equals 2.
/// </summary>
public enum objectiveEnum
{
	NONE,
	POINTS,
	MAX_OPTIONS
}
