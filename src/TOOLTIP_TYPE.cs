/// <summary>
/// BoardScript's names for tooltipEnum's values.
/// </summary>
public enum TOOLTIP_TYPE
{
	CHAIN_TILES = tooltipEnum.CONNECT_3,
	HEALTH = tooltipEnum.HEALTH,
	MONEY = tooltipEnum.MONEY,
	RADARS = tooltipEnum.RADAR,
	ENEMY_MISSILE = tooltipEnum.ENEMY_TILES_A,
	ENEMY_TILE_DAMAGED = tooltipEnum.ENEMY_TILES_DAMAGED,
	SKILLS = tooltipEnum.SKILLS_A,
	ENEMY_HEALTH_TILE = tooltipEnum.ENEMY_TILES_HEALTH,
	ENEMY_MONEY_TILE = tooltipEnum.ENEMY_TILES_MONEY,
	ENEMY_RADAR_TILE = tooltipEnum.ENEMY_TILES_RADAR,
	MISSILE_GET = tooltipEnum.SKILLS_A,	// the tutorial has just given the missile tactic
	MISSILE_LAUNCH = tooltipEnum.MISSILES	// the board is then filled with missile tiles
}
