/*
 * Main-menu page. It hides both achievements and leaderboards buttons at start and, once the show
 * animation ends, types out the quit button's label.
 */
using UnityEngine;

public class MenuSetScript_MainMenu_DR : MenuSetScript_DR {
	public Clickable button_gamecenter_achievements;
	public Clickable button_gamecenter_leaderboards;
	public Clickable button_main_menu_quit;
	
	
	/* ----------------------------------------------------------
	 * 
	 * METHODS
	 * 
	 * ------------------------------------------------------- */
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		// The null checks let scenes that lack these buttons still work.
		if(button_gamecenter_achievements != null) {
			button_gamecenter_achievements.SetActiveAndVisible(false);
		}
		if(button_gamecenter_leaderboards != null) {
			button_gamecenter_leaderboards.SetActiveAndVisible(false);
		}
	} //end Start
	
	
	public override void ShowAnimStarted () {
		base.ShowAnimStarted();
	} //end ShowAnimStarted
	
	
	public override void ShowAnimFinished () {
		base.ShowAnimFinished();
		if(button_main_menu_quit != null && button_main_menu_quit.textScript != null) {
			// Started on the text script itself, so the coroutine runs on that component's object.
			button_main_menu_quit.textScript.StartCoroutine("RevealText_TypingStyle");
		}
	} //end ShowAnimFinished
} //end of class
