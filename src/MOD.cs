/// <summary>
/// BoardScript's names for modTypeEnum's values.
/// </summary>
public enum MOD
{
	ENABLE_ENHANCED_MISSILES = modTypeEnum.BASE_CHAIN_VALUE,
	ADD_TILE_BONUS = modTypeEnum.BASE_TILE_DAMAGE,
	POWERTOKEN_FROM_HUGE_CHAIN = modTypeEnum.SPAWN_POWERUP
}
