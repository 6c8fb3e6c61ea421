/// <summary>
/// BoardScript's names for soundEnum's values, indices into MainParentScript.audioClips.
/// </summary>
public enum SOUND
{
	MISSILE_AWARD = soundEnum.MISSILE_LAUNCH,
	HEALTH_AWARD = soundEnum.POTION_PICKUP,
	XP_AWARD = soundEnum.RADAR_PICKUP,
	MONEY_AWARD = soundEnum.MONEY_PICKUP,
	TILE_UPGRADE_DAMAGED = soundEnum.DAMAGE_ENEMY_TILE,
	SUPER_MISSILE_POP = soundEnum.EXPLODE,
	CARD_CHAIN_SUCCEEDED = soundEnum.CHA_CHING,
	POOF = soundEnum.CHAIN_SEVERED,
	TILE_REGULAR_SELECTED = soundEnum.TILE_AWARD_TICK,
	SKILL_FAILED_ACT = soundEnum.COMP_ERR,
	TILE_SPAWN = soundEnum.TILE_DROP_A,
	TILE_DROP_B = soundEnum.TILE_DROP_B,
	TILE_DROP_G = soundEnum.TILE_DROP_D,
	TILE_UPGRADE_ADDED = soundEnum.SHIELD_ACTIVATED,	// the level end plays it as an item is unlocked
	TILE_CARD_SELECTED = soundEnum.CARD_PICKUP,
	LAUNCHED_MISSILES = soundEnum.LAUNCH_ENEMY_MISSILE,
	ENEMY_TILE_POP = soundEnum.DESTROY_ENEMY_TILE,
	TILE_CLEAR = soundEnum.EXPLODE_B
}
