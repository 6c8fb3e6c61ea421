/// <summary>
/// The first eight values are implicit, 0 to 7, so inserting a member renumbers those after it.
/// MainParentScript's three states of its own follow, 8 to 10.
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
	GAME_COMPLETE = 8,
	COMPLETING_ROWS = 9,
	INIT_LEVEL_END = 10
}
