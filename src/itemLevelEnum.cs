/// <summary>
/// LOCKED 0 and UNLOCKED 1 come before LEVEL_1 to LEVEL_8, so LEVEL_n has the value n + 1.
/// </summary>
public enum itemLevelEnum
{
	LOCKED,
	UNLOCKED,
	LEVEL_1,
	LEVEL_2,
	LEVEL_3,
	LEVEL_4,
	LEVEL_5,
	LEVEL_6,
	LEVEL_7,
	LEVEL_8,
	MAX_OPTIONS
}
