/// <summary>
/// Values run from LOCKED 0 to FINISHED_MASTER 7, with MAX_OPTIONS equal to 8.
/// </summary>
public enum levelStatusEnum
{
	LOCKED,
	NEWLYUNLOCKED,
	UNLOCKED,
	FINISHED,
	FINISHED_BRONZE,
	FINISHED_SILVER,
	FINISHED_GOLD,
	FINISHED_MASTER,
	MAX_OPTIONS
}
