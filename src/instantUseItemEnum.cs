/// <summary>
/// NONE is 0, five item kinds take 1 to 5, and MAX_OPTIONS is 6.
/// </summary>
public enum instantUseItemEnum
{
	NONE,
	DAMAGE,
	HEALTH,
	MONEY,
	PEACE,
	DESTROY_3_X_3,
	MAX_OPTIONS
}
