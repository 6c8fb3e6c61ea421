/// <summary>
/// BoardScript's names for skillTypeEnum's values.
/// </summary>
public enum SKILL_TYPE
{
	EMPTY = skillTypeEnum.NONE,
	TILE_DAMAGER = skillTypeEnum.PEACE,
	DIRECT_DAMAGE = skillTypeEnum.DIRECT_DAMAGE_BOMBER,
	MISSILE = skillTypeEnum.COLLECT_MISSILE_TILES,
	HEALTH = skillTypeEnum.COLLECT_HEALTH_TILES,
	RADAR_BLAST = skillTypeEnum.COLLECT_DEFENSE_TILES,
	MONEY_REFUND = skillTypeEnum.COLLECT_MONEY_TILES,
	SUPER_MISSILE = skillTypeEnum.DESTROY_3_X_3,
	SUPER_MISSILE_SMALL = skillTypeEnum.DESTROY_ROW,
	RADAR_TO_HEALTH = skillTypeEnum.RADAR_TO_HEALTH,
	MONEY_TO_MISSILES = skillTypeEnum.MONEY_TO_MISSILE,
	RANDOM_TO_MISSLES = skillTypeEnum.RANDOM_MISSILES
}
