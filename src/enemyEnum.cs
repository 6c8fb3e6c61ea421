/// <summary>
/// TUTORIAL is 0, ONE to SIX take 1 to 6, and MAX_OPTIONS is 7.
/// </summary>
public enum enemyEnum
{
	TUTORIAL,
	ONE,
	TWO,
	THREE,
	FOUR,
	FIVE,
	SIX,
	MAX_OPTIONS
}
