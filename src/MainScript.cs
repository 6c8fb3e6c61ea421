/// <summary>
/// HUDScript_DR's and PlayerScript_DR's names for GAMESTATE's values.
/// </summary>
public static class MainScript
{
	public const int WS_RUNNING = (int)GAMESTATE.GAME;
	public const int WS_PAUSING = (int)GAMESTATE.PAUSED;
	public const int WS_STOPPED = (int)GAMESTATE.MENU;	// on loading the intro and main menus, whose music GoToState(MENU) starts

	public static class GAME_STATE
	{
		public const int INGAME = (int)GAMESTATE.GAME;
	}
}
