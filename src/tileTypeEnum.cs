/// <summary>
/// NONE is 0; the suits take 5 to 8, X and O take 9 and 10, and the powerups take 13 to 16.
/// </summary>
public enum tileTypeEnum
{
	NONE,
	MISSILE,
	HEALTH,
	DEFENSE,
	MONEY,
	CLUB,
	DIAMOND,
	HEART,
	SPADE,
	X_TILE,
	O_TILE,
	POWER_TOKEN,
	DOUBLER,
	POWERUP_BIOHAZARD,
	POWERUP_BOMBER,
	POWERUP_DESTROY_3_X_3,
	POWERUP_DESTROY_ROW,
	MAX_OPTIONS
}
