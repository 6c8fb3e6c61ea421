/// <summary>
/// A type of 101 or more stands for skill (type - 101) in MiscFunctionsScript_DR.
/// </summary>
public enum FX_TYPE
{
	PEACE = skillTypeEnum.PEACE + 101,
	DESTROY_3_X_3 = skillTypeEnum.DESTROY_3_X_3 + 101,
	DESTROY_ROW = skillTypeEnum.DESTROY_ROW + 101,
	RADAR_TO_HEALTH = skillTypeEnum.RADAR_TO_HEALTH + 101,
	MONEY_TO_MISSILE = skillTypeEnum.MONEY_TO_MISSILE + 101,
	RANDOM_MISSILES = skillTypeEnum.RANDOM_MISSILES + 101
}
