/// <summary>
/// Twelve kinds follow NONE, so MAX_OPTIONS is 13, and LOCKED, placed after it, is 14.
/// </summary>
public enum modTypeEnum
{
	NONE,
	BONUS_TILES,
	BASE_CHAIN_VALUE,
	MONEY_PER_TURN,
	TACTICS_COST,
	MAX_HEALTH,
	ENEMY_STARTS_WEAKENED,
	XP_PER_TURN,
	BASE_TILE_DAMAGE,
	MONEY_INSTEAD_OF_HEALTH,
	SPAWN_POWERUP,
	BONUS_CREDITS,
	HOARDING,
	MAX_OPTIONS,
	LOCKED,
}
