/// <summary>
/// NONE is 0, HEALTH is 1 and GAME_FINISHED is 2, with no count member.
/// </summary>
public enum messagesEnum
{
	NONE,
	HEALTH,
	GAME_FINISHED
}
