/// <summary>
/// The first eight values are implicit, 0 to 7, so inserting a member renumbers those after it.
/// MainParentScript's names follow: aliases of these, then three states of its own, 8 to 10.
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
	RESUME_GAME,
	MENU = MAIN_MENU,
	GAME = MAIN_GAME,
	INIT_NEW_GAME = NEW_GAME,
	RESUMING = RESUME_GAME,
	GAME_COMPLETE = 8,
	COMPLETING_ROWS = 9,
	INIT_LEVEL_END = 10
}
