/// <summary>
/// Eight award values run from POKER 0 to MASTER 7, with MAX_OPTIONS equal to 8.
/// </summary>
public enum awardEnum
{
	POKER,
	ONE,
	TWO,
	THREE,
	FOUR,
	FIVE,
	SIX,
	MASTER,
	MAX_OPTIONS
}
