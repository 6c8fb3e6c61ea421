/// <summary>
/// HUDScript_DR's names for levelEnum's and levelStatusEnum's values.
/// </summary>
public static class GameConstants
{
	public const int TUTORIAL = (int)levelEnum.TUTORIAL_A;
	public const int JOSHUA_WON = (int)levelEnum.FINALE_A;
	public const int CHALLENGE_ONE_HUNDRED = (int)levelEnum.ENDLESS_POINTS;
	public const int CHALLENGE_FIFTY = (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT;
	public const int UNLOCKED = (int)levelStatusEnum.NEWLYUNLOCKED;	// "will be 1"; the level select tests 1
}
