/// <summary>
/// Values are implicit, 0 to 7, so inserting a member renumbers those after it.
/// </summary>
public enum GAMESTATE
{
	MAIN_MENU,
	MAIN_GAME,
	NEW_GAME,
	HELP,
	OPTIONS,
	LEADERBOARDS,
	PAUSED,
	RESUME_GAME
}
