/// <summary>
/// NONE is 0, and the four damage kinds take values 1 to 4.
/// </summary>
public enum damageTypeEnum
{
	NONE,
	BIOHAZARD,
	FALLOUT,
	CHEMICAL,
	EXPLODE
}
