/// <summary>
/// BoardScript's name for a damageTypeEnum value.
/// </summary>
public enum DAMAGE_TYPE
{
	DIRECT_DAMAGE = damageTypeEnum.EXPLODE	// AttackOpponent, on the other branch, passes 4
}
