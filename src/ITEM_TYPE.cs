/// <summary>
/// BoardScript's names for instantUseItemEnum's values.
/// </summary>
public enum ITEM_TYPE
{
	DIRECT_DAMAGE_MISSILES = instantUseItemEnum.DAMAGE,
	CLEAR_ROW = instantUseItemEnum.HEALTH,	// no item clears a row: the value left over, so each of 1 to 5 is offered
	MONEY_BOMBER = instantUseItemEnum.MONEY,
	CLEAR_3X3 = instantUseItemEnum.PEACE,	// damages every enemy tile
	SUPER_MISSILE = instantUseItemEnum.DESTROY_3_X_3	// turns the top row to super missile tiles
}
