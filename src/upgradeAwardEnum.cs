/// <summary>
/// NONE is 0, followed by three award kinds numbered 1 to 3.
/// </summary>
public enum upgradeAwardEnum
{
	NONE,
	BEAT_REGULAR_LEVEL,
	BEAT_BONUS_LEVEL,
	GENERIC_AWARD
}
