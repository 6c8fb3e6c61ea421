/// <summary>
/// NONE is 0, eight stat values take 1 to 8, and MAX_OPTIONS is 9.
/// </summary>
public enum statsEnum
{
	NONE,
	TILE_MISSILE,
	TILE_MONEY,
	TILE_DEFENSE,
	TILE_HEALTH,
	DEFENSE_MISSILE,
	MONEY_PER_TURN,
	DEFENSE_DEFENSE,
	DEFENSE_HEALTH,
	MAX_OPTIONS
}
