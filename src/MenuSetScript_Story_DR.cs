/*
 * Runs the in-game story screens. A story number read from the HUD picks one scripted coroutine,
 * which shows portraits, names and paged dialogue. Each page waits until ContinueStory raises the
 * shared continueStory flag, then clears it for the next page. Every story coroutine waits for
 * this object's Animation to stop before its first page and ends by asking the HUD to close the
 * story window, while SkipStory stops all of this object's coroutines and closes the window at
 * once. The ending sequence also runs two endless loops on this object, one filling a tic-tac-toe
 * grid from fixed layouts and one firing globe trails, and speeds them up by rewriting the shared
 * ticTacToeDelay and nukeDelay fields while they run.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_Story_DR : MenuSetScript_DR {

	/// <summary>
	/// Portrait slot for the player side; sequences set its spriteId by name from the player's
	/// moneySprite collection and toggle its renderer to show or hide it.
	/// </summary>
	public tk2dSprite sprite_player;
	public tk2dSprite sprite_enemy;
	/// <summary>
	/// Name label under the enemy portrait; only SetEnemyPortraitAndName and the hide paths write
	/// to it.
	/// </summary>
	public TextScript_DR textScript_enemyName;
	public TextScript_DR textScript_playerName;
	public TextScript_DR textScript_story;
	/// <summary>
	/// Button whose press leads to ContinueStory; it is hidden on Start and again each time a page
	/// is acknowledged, and Story_End shows it directly after its scripted, unattended stretch.
	/// </summary>
	public Clickable button_ok;
	/// <summary>
	/// Skip button; the first poker sequence and the ending move it far off-screen and deactivate
	/// it, so those sequences cannot be skipped.
	/// </summary>
	public Clickable button_skip;
	/// <summary>
	/// Parent of the tic-tac-toe board; it is parked far off-screen on Start, dropped into view by
	/// Draw_Tic_Tac_Toe, turned 90 degrees on every clear and lifted away by Make_World_Explode.
	/// </summary>
	public GameObject ticTacToeParentObj;
	/// <summary>
	/// Template cloned nine times by CreateTicTacToeTiles, then moved out of view.
	/// </summary>
	public GameObject ticTacToeBaseObj;
	/// <summary>
	/// The nine grid cells in row-major order (index 0 top-left, 8 bottom-right); null until
	/// CreateTicTacToeTiles runs.
	/// </summary>
	tk2dAnimatedSprite[] ticTacToeObjs;

	/// <summary>
	/// Page handshake flag: ContinueStory sets it, the running story coroutine polls it once per
	/// frame and resets it to false before showing the next page, otherwise the next page would be
	/// skipped straight away.
	/// </summary>
	bool continueStory = false;
	/// <summary>
	/// Seconds between globe trails in Make_World_Explode; the loop reads it on every pass, so
	/// Story_End can shorten it while the loop runs.
	/// </summary>
	float nukeDelay = 0.6f;
	/// <summary>
	/// Base seconds between tic-tac-toe moves; Draw_Tic_Tac_Toe reads it before every wait, and
	/// Story_End lowers it step by step from 1 down to 0.05.
	/// </summary>
	float ticTacToeDelay = 1f;
	/// <summary>
	/// Chooses which of the two layouts the next round uses; TicTacToe_Clear flips it on every
	/// second clear.
	/// </summary>
	bool useTicTacToeA = true;
	/// <summary>
	/// When true, cells marked 1 in the layout get the X sprite and cells marked 0 get O; when
	/// false the sprites swap. TicTacToe_Clear flips it on every clear.
	/// </summary>
	bool xValIsOne = true;
	/// <summary>
	/// Layout A: 1 marks the five cells the first mark fills, 0 the four cells the second mark
	/// fills. Cells 1, 2, 3, 6 and 8 are the 1s.
	/// </summary>
	int[] ticTacToeSetup_A = { 0,1,1,
							   1,0,0,
							   1,0,1 };
	/// <summary>
	/// Layout B: again five 1s (cells 1, 2, 3, 7 and 8) and four 0s. The add routines rely on
	/// exactly five 1-cells and four 0-cells, because each round places five of the first mark and
	/// four of the second.
	/// </summary>
	int[] ticTacToeSetup_B = { 0,1,1,
							   1,0,0,
							   0,1,1 };

	/// <summary>
	/// Advances the current page: the flag set here is consumed by whichever story coroutine is
	/// polling it, and the ok button is hidden and its label's typing reveal restarted.
	/// </summary>
	public void ContinueStory()
	{
		continueStory = true;
		button_ok.SetActiveAndVisible(false);
		button_ok.textScript.StartCoroutine("RevealText_TypingStyle");
	}

	/// <summary>
	/// The base class runs its own Start first, then the story coroutine is launched.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		// StartCoroutine runs the chosen coroutine up to its first yield, which is a
		// WaitForEndOfFrame, so the two lines below still finish before any story content appears.
		SetupCurrentStoryElement();
		button_ok.SetActiveAndVisible(false);
		// Parks the tic-tac-toe board far off-screen until Draw_Tic_Tac_Toe moves it in.
		ticTacToeParentObj.transform.position = new Vector3(9999,9999,0);
	}

	/// <summary>
	/// Maps the HUD's current story number to one coroutine, started by name so that StopCoroutine
	/// by name and StopAllCoroutines can end it. A misspelled name is not caught at compile time.
	/// </summary>
	public void SetupCurrentStoryElement()
	{
		// Clears portraits and texts left over from a previous story before the new one starts.
		HideAllElements();
		switch(BaseObjectScript.theHudScript.GetCurrentStoryNum())
		{
			case (int)storyEnum.WOPR_INTRO:			StartCoroutine("Story_WOPR_Intro");					break;
			case (int)storyEnum.WOPR_INTRO_B:			StartCoroutine("Story_WOPR_Intro_B");				break;
			case (int)storyEnum.ENEMY_ONE_INTRO:			StartCoroutine("Story_EnemyONE_Intro");				break;
			case (int)storyEnum.ENEMY_ONE_POKER:			StartCoroutine("Story_FirstPokerGame");				break;
			case (int)storyEnum.ENEMY_ONE_FIRST_CODE_STOLEN:			StartCoroutine("Story_FirstCodeStolen");			break;
			case (int)storyEnum.ENEMY_ONE_LAST_FIGHT:			StartCoroutine("Story_EnemyONE_BeginLastFight");	break;
			case (int)storyEnum.ENEMY_ONE_SECOND_CODE_STOLEN:			StartCoroutine("Story_SecondCodeStolen");			break;
			case (int)storyEnum.ENEMY_TWO_POKER:			StartCoroutine("Story_SecondPokerGame");			break;
			case (int)storyEnum.ENEMY_TWO_FIRST_CODE_STOLEN:			StartCoroutine("Story_ThirdCodeStolen");			break;
			case (int)storyEnum.ENEMY_TWO_SECOND_CODE_STOLEN:		StartCoroutine("Story_FourthCodeStolen");			break;
			case (int)storyEnum.ENEMY_THREE_INTRO:		StartCoroutine("Story_EnemyTHREE_Intro");			break;
			case (int)storyEnum.ENEMY_THREE_FIRST_CODE_STOLEN:		StartCoroutine("Story_FifthCodeStolen");			break;
			case (int)storyEnum.ENEMY_THREE_SECOND_CODE_STOLEN:		StartCoroutine("Story_SixthCodeStolen");			break;
			case (int)storyEnum.ENEMY_FOUR_INTRO:		StartCoroutine("Story_EnemyFOUR_Intro");			break;
			case (int)storyEnum.ENEMY_FOUR_FIRST_CODE_STOLEN:		StartCoroutine("Story_SeventhCodeStolen");			break;
			case (int)storyEnum.ENEMY_FOUR_SECOND_CODE_STOLEN:		StartCoroutine("Story_EighthCodeStolen");			break;
			case (int)storyEnum.ENEMY_FIVE_INTRO:		StartCoroutine("Story_EnemyFIVE_Intro");			break;
			case (int)storyEnum.ENEMY_FIVE_FIRST_CODE_STOLEN:		StartCoroutine("Story_NinthCodeStolen");			break;
			case (int)storyEnum.ENEMY_FIVE_DO_SOMETHING:		StartCoroutine("Story_LastChance");					break;
			case (int)storyEnum.ENEMY_FIVE_SECOND_CODE_STOLEN:		StartCoroutine("Story_TenthCodeStolen");			break;
			case (int)storyEnum.ENEMY_FINALE_INTRO:		StartCoroutine("Story_BeginFinale");				break;
			case (int)storyEnum.ENEMY_FINALE_END:		StartCoroutine("Story_End");						break;
			// Any story number with no sequence closes the window immediately, with nothing shown.
			default:		BaseObjectScript.theHudScript.CloseStoryWindow();	break;
		}
	}

	/// <summary>
	/// Shows one page: clears what is on screen, stores the full string, then starts the label's
	/// typing-style reveal. The caret codes in the strings are passed through unchanged to the text
	/// script.
	/// </summary>
	void SetAndRevealStoryText(TextScript_DR textScript, string theText)
	{
		textScript.ClearVisibleText();
		textScript.SetFullText(theText);
		textScript.StartCoroutine("RevealText_TypingStyle");
	}

	/// <summary>
	/// Sets the enemy name label and portrait for indices 0 to 5. Any other index leaves nameStr
	/// empty, so the label is only cleared, while the portrait is still looked up for that index.
	/// </summary>
	void SetEnemyPortraitAndName(int enemyNum)
	{
		string nameStr = string.Empty;
		switch(enemyNum)
		{
			case 0:		nameStr = "Professor Falken";		break;
			case 1:		nameStr = "David Lightman";			break;
			case 2:		nameStr = "Jennifer Mack";			break;
			case 3:		nameStr = "Richter";				break;
			case 4:		nameStr = "Nigan";					break;
			case 5:		nameStr = "McKittrick";				break;
		}

		textScript_enemyName.ClearVisibleText();
		// Skipping the reveal for an empty name keeps the label blank rather than typing nothing.
		if(nameStr != string.Empty)
		{
			textScript_enemyName.SetFullText(nameStr);
			textScript_enemyName.StartCoroutine("RevealText_TypingStyle");
		}

		// The portrait always follows the index, so a custom sprite set before this call is
		// replaced; callers that want another face set spriteId after calling this.
		sprite_enemy.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(enemyNum);
	}

	/// <summary>
	/// First sequence: starts the dedicated music, shows enemy 0 for four pages, then reveals the
	/// opponent before closing the window.
	/// </summary>
	IEnumerator Story_WOPR_Intro()
	{
		// The opening yield defers all work to the end of the frame, so Start's remaining lines
		// run first.
		yield return new WaitForEndOfFrame();
		BaseObjectScript.theMainScript.StartWoprMusic();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(0);
		// Holds the first page until this object's own Animation has finished playing; this same
		// wait opens every story coroutine.
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Ah, good! You're finally online.");
		// Polls once per frame until ContinueStory sets the flag; the reset below re-arms it for
		// the next page.
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4You are the WOPR computer\n(War Operation Plan Response)\n\nI designed you to simulate\nWorld War III over and over.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Your mission is to determine the\npossible outcomes of nuclear war\nwith various enemies.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Let's go ahead and play your\nfirst WarGame.\n\nI'll be your opponent this time.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		// The opponent is revealed before the window closes, so it is in place when play resumes.
		BaseObjectScript.theOpponentScript.Reveal();
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Second sequence: three pages with enemy 0, then a location card on the player portrait, then
	/// pages with enemies 3 and 5.
	/// </summary>
	IEnumerator Story_WOPR_Intro_B()
	{
		yield return new WaitForEndOfFrame();
		BaseObjectScript.theMainScript.StartWoprMusic();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(0);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}

		SetAndRevealStoryText(textScript_story, "^4Smashing! You're learning\nthe simulations right on\nschedule.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4You're ready to be installed\nin the US military's NORAD\nCombat Operations Center.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4And now that you're out of my\nhands the government is\nrelieving me of duty.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;




		// Hides the enemy side so the location card shows on its own.
		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();

		sprite_player.renderer.enabled = true;
		// The player portrait slot shows a named scene sprite here rather than a character.
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");
		SetAndRevealStoryText(textScript_story, "^0\n*NORAD Combat Operations Center*");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;

		


		sprite_enemy.renderer.enabled = true;
		// The enemy side is shown again for a new speaker while the location sprite stays on the
		// player side.
		SetEnemyPortraitAndName(3);

		SetAndRevealStoryText(textScript_story, "^4OK. I just finished connecting\nthe WOPR computer with\nour systems.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4It will be running 24 hours a\nday, 365 days a year and give us\ndetailed information on\npotential outcomes of World\nWar III.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4It also has control over\nthe nuclear missile systems in\ncase the President ever orders\na strike.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Swaps speakers without hiding anything, so the name and portrait change in place.
		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4I'm confident we can rely on the\nWOPR to follow orders if the\nPresident ever makes that call.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Let's get those war\nsimulations started.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4This is the right decision.\n\nYou're NOT going to regret\nthis!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Intro for enemy 1: dialogue between enemies 1 and 2, a timed dialing scene with no page
	/// waits, then a logon page, after which both player and opponent are revealed.
	/// </summary>
	IEnumerator Story_EnemyONE_Intro()
	{
		yield return new WaitForEndOfFrame();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4I'm trying to figure out how to\nremotely log into Protovision's\nsystem so I can play their\nnew game programs.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4I've determined one of the games\non their list was created by\nProfessor Falken.\nIf only I could figure out his\npassword!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(2);
		SetAndRevealStoryText(textScript_story, "^4How sad, it says here his wife\nand son were killed in\na car accident.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4Hmmm?!\nIt can't be that simple...\n\nWhat was his son's name?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(2);
		SetAndRevealStoryText(textScript_story, "^4Joshua!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Clears the whole dialogue area before the unattended dialing scene.
		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();
		textScript_story.ClearVisibleText();

		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("phone");
		// Holds the phone sprite for 1 second before swapping to the dialing sprite and playing
		// the modem sound.
		yield return new WaitForSeconds(1f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("phone_dialing");
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.MODEM);


		// The player name label doubles as a status line for this scene; after typing starts, 1.85
		// seconds pass before the logon page.
		textScript_playerName.ClearVisibleText();
		textScript_playerName.SetFullText("*Modem Connecting*");
		textScript_playerName.StartCoroutine("RevealText_TypingStyle");
		yield return new WaitForSeconds(1.85f);


		SetAndRevealStoryText(textScript_story, "^0\n>LOGON: Joshua");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Reveals the player before enemy 1 comes back, then replaces the default portrait with
		// the smiling sprite.
		BaseObjectScript.thePlayerScript.Reveal();
		sprite_player.renderer.enabled = false;
		textScript_playerName.ClearVisibleText();


		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		// Set after SetEnemyPortraitAndName, since that call would otherwise overwrite it.
		sprite_enemy.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("david_smile");


		SetAndRevealStoryText(textScript_story, "^4We're in!\n\n   Let's play\n   Global Thermonuclear War.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_EXCELLENT);
		BaseObjectScript.theOpponentScript.Reveal();
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// First poker sequence: a page from the player-side computer, then two pages from enemy 1.
	/// </summary>
	IEnumerator Story_FirstPokerGame()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;

		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		textScript_playerName.ClearVisibleText();
		textScript_playerName.SetFullText("WOPR");
		textScript_playerName.StartCoroutine("RevealText_TypingStyle");

		// Moves the skip button off-screen and deactivates it, so this sequence must be paged
		// through.
		button_skip.transform.position = new Vector3(-200,-200,200);
		button_skip.SetActiveAndVisible(false);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Wouldn't you prefer a good\ngame of chess?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Hides the player side before enemy 1 speaks so only one portrait is shown at a time.
		sprite_player.renderer.enabled = false;
		textScript_playerName.ClearVisibleText();

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);


		SetAndRevealStoryText(textScript_story, "^4Actually, let's play Professor\nFalken's poker game. I'd\nlike to see how a good poker\nstrategy can change Global\nThermonuclear War!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4It says here if my ^7Enemy Tiles\n^4drop to the bottom row\nthey will be destroyed...");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Shows the location sprite on the player side while enemies 3 and 5 alternate for four pages.
	/// </summary>
	IEnumerator Story_FirstCodeStolen()
	{
		yield return new WaitForEndOfFrame();

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(3);

		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4The WOPR's readings are all\nover the place and we're\nhaving trouble tracking all\nthe data it's accessing.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4That must mean it's working!\nThe President will be pleased\nto know the war simulations\nare going better than\nplanned.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Richter! Dedicate all our\nresources to ensure it keeps\nrunning smoothly.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4OK.\nWe'll keep monitoring its\nprogress and report back.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Two pages from enemy 1; the smiling sprite replaces the portrait between them.
	/// </summary>
	IEnumerator Story_EnemyONE_BeginLastFight()
	{
		yield return new WaitForEndOfFrame();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4This computer is getting better\nat the game.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		// Changes only the sprite, so the name label typed for enemy 1 stays as it is.
		sprite_enemy.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("david_smile");


		SetAndRevealStoryText(textScript_story, "^4I bet it won't be able to\nhandle my mega missile!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Enemies 5 and 3 alternate at the location, then a scene-change card with no portraits, then
	/// enemies 1 and 2.
	/// </summary>
	IEnumerator Story_SecondCodeStolen()
	{	
		yield return new WaitForEndOfFrame();

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);

		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Richter! Any updates on the\nWOPR?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4All systems are functioning\non a higher level than we\nanticipated.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4This is great news\nfor the war simulations.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4But the WOPR has learned\nhow to access...");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4So it's better than we\nimagined!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4That's all I needed to\nhear. Thanks for the report.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		// Hides both portraits and the enemy name so the scene-change card stands alone.
		sprite_player.renderer.enabled = false;
		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();

		// This card waits for a press like any other page.
		SetAndRevealStoryText(textScript_story, "^0* Meanwhile... *");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4This game is tough.\nJennifer, wanna give it a go?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(2);
		SetAndRevealStoryText(textScript_story, "^4Definitely!\nI'm gonna nuke Seattle, HAHAHA!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Short exchange between enemies 2 and 1 before the second poker game.
	/// </summary>
	IEnumerator Story_SecondPokerGame()
	{
		yield return new WaitForEndOfFrame();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(2);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Wow, this game is tough.\nCan you set it up to play\nthe poker game?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4Sure thing. Maybe you'll have\nbetter luck with it than me.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Three pages from enemy 3 alone.
	/// </summary>
	IEnumerator Story_ThirdCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(3);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Something seriously seems wrong\nwith the WOPR's readings.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4This printout makes it look\nlike it's trying to access some\nsort of sequence of characters.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4I wonder what it's trying to\ndo...");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Enemies 2 and 1 talk, the location sprite comes up with the enemy side hidden for a
	/// scene-change card, then enemies 3 and 5 alternate.
	/// </summary>
	IEnumerator Story_FourthCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(2);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Dang! The computer blew me\nup, and now it won't respond.\nWhat's going on?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4Looks like someone cut us off.\nLet me see if I can get back in.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;

		// The location sprite is shown first and stays up through the rest of this sequence.
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();

		SetAndRevealStoryText(textScript_story, "^0* Meanwhile... *");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4McKittrick!!!\n\nSome kid on the outside has\nbeen toying with the simulation\nprograms.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4He set the WOPR on a\nflame-broiled attack against\nour system.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4How is that possible?\nOur security is flawless.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4There's no way a high-school\npunk can put a dime in a\ntelephone and break into our\nsystem!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4Whatever they did, they already\ndid the damage. The only way\nto fix WOPR's simulator is\nto play a game with it.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4Well, get to it!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4And set us at ^3Defcon 3^4.\nI want to be ready in case\nthis is some sort of attack.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite plus enemy 3 for two pages.
	/// </summary>
	IEnumerator Story_EnemyTHREE_Intro()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(3);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4I just need to win a game\nagainst the computer to reset\nits runtime programs.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4This should have been easier.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite, with enemies 5 and 3 alternating over six pages.
	/// </summary>
	IEnumerator Story_FifthCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Richter!\nDid you reset that computer\nyet?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4It won't let me past the\nfirewall without winning a game\nfirst.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4And I can't win a game!\nIt keeps blowing me out of the\nwater.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4That's ridiculous!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4And why are the feds calling\nme with some mumbo jumbo about\n^2Launch Codes^4?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4They'll be here any minute.\n\nJust make sure to fix that\ncomputer before Nigan shows up.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite, with enemies 5, 4 and 3 in turn over seven pages.
	/// </summary>
	IEnumerator Story_SixthCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Welcome to NORAD, sir. You\nsure got here quickly.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(4);
		SetAndRevealStoryText(textScript_story, "^4I had to based on these reports.\nSomeone keeps accessing the\n^2Launch Codes ^4to all our\nnuclear missiles.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4You must be misinformed.\nWe shut off all outside access\nto our systems.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4There's no way anyone could get\nin without us knowing about it.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(4);
		SetAndRevealStoryText(textScript_story, "^4They're not accessing the system\nfrom the outside. It's happening\nsomewhere from the inside.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4It must have something to\ndo with the WOPR, sir.\nI still can't gain access\nto the system.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(4);
		SetAndRevealStoryText(textScript_story, "^4Step aside and let me deal\nwith it.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite plus enemy 4 for four pages.
	/// </summary>
	IEnumerator Story_EnemyFOUR_Intro()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(4);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4This computer's no joke.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4If it gets all 10 parts of\nthe ^2Launch Code ^4it will be\nable to launch a real\nnuclear attack.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4We have to shut it down\nbefore it starts World War III!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Give me another crack at\nthis thing.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite plus enemy 5 for three pages.
	/// </summary>
	IEnumerator Story_SeventhCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Did you see that? The WOPR\njust figured out another part\nof the ^2Launch Code^4.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4It only needs 3 more before\nit can launch a nuke.\nWe have to stop it.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Take us to ^3Defcon 2!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite, enemy 4 for one page, then enemy 5 for two.
	/// </summary>
	IEnumerator Story_EighthCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(4);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4It's impossible to beat.\nWe need to shut it down.\nMcKittrick, pull the plug on\nit.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4Unfortunately, that won't help\nhere. The system will register\nthe disconnect as an attack and\nautomatically launch all the\nnukes.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4The only thing we can do is\nbeat the WOPR at its own\ngame...");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite plus enemy 5 for two pages.
	/// </summary>
	IEnumerator Story_EnemyFIVE_Intro()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Nice move, WOPR.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Now it's my turn to heat\nthings up.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite, with enemies 5 and 3 alternating over five pages.
	/// </summary>
	IEnumerator Story_NinthCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Impossible! The WOPR only needs\n1 more piece of the ^2Launch Code^4.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Richter! There must be something\nwe can do.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4I'm trying to terminate the\nWOPR's subroutines but it keeps\nblocking me.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Maybe if I open up outside\naccess and penetrate the system\nfrom the back door...");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4In any case, we're now at\n^2Defcon 1!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Enemies 1 and 2 alternate over four pages; the enemy 1 portrait starts out as the smiling
	/// sprite.
	/// </summary>
	IEnumerator Story_LastChance()
	{
		yield return new WaitForEndOfFrame();
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		// Overrides the portrait set just above; the call after the first page puts back the
		// default enemy 1 portrait.
		sprite_enemy.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("david_smile");
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4Oh wow...\nWe've got something.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		SetEnemyPortraitAndName(1);


		SetAndRevealStoryText(textScript_story, "^4Someone else is already playing\nthe game with the computer.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;

		SetEnemyPortraitAndName(2);
		SetAndRevealStoryText(textScript_story, "^4Can't you kick them off so\nwe can play?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4The computer won't let me kick\nthem off. I'll send a system\nmessage to see if we can\nplay with them.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Location sprite with enemies 3 and 5, then the player side is hidden and enemies 1 and 2
	/// finish.
	/// </summary>
	IEnumerator Story_TenthCodeStolen()
	{
		yield return new WaitForEndOfFrame();
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("norad");

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(3);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}


		SetAndRevealStoryText(textScript_story, "^4The entire ^2Launch Code ^4has\nbeen compromised!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4I've done everything I can\nbut the WOPR just won't BUDGE.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4What's this system message?\nSomeone broke back through\nour security!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^4...and they might be our\nonly hope. They have full\naccess to the program list.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4Quickly, fill them in on\nwhat's happening and see if\nthey can do something.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		// Hides the location sprite so the closing pages show only the enemy-side speakers.
		sprite_player.renderer.enabled = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4Wow, this is big, Jennifer.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(2);
		SetAndRevealStoryText(textScript_story, "^4Are they serious?\nThey want us to beat the\ncomputer or else it's going to\nlaunch an ICBM? What's that?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4There's only one way to find\nout.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Finale intro: a sound clip is played as each line is shown, with the player-side computer
	/// and enemy 1 taking turns in the single visible portrait slot.
	/// </summary>
	IEnumerator Story_BeginFinale()
	{
		yield return new WaitForEndOfFrame();

		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		textScript_playerName.ClearVisibleText();
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
		// Plays after the opening animation wait so the clip starts with the first page.
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_GOAL_NOT_ACHIEVED);


		SetAndRevealStoryText(textScript_story, "^4Primary goal has not yet\nbeen achieved.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Hides the player side before enemy 1 speaks.
		sprite_player.renderer.enabled = false;
		textScript_playerName.ClearVisibleText();


		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_DAVID_WHAT_IS_THE_PRIMARY_GOAL);
		SetAndRevealStoryText(textScript_story, "^4What is the primary goal?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// The computer comes back with its name typed again, and the enemy side is hidden.
		sprite_player.renderer.enabled = true;
		textScript_playerName.ClearVisibleText();
		textScript_playerName.SetFullText("WOPR");
		textScript_playerName.StartCoroutine("RevealText_TypingStyle");


		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_TO_WIN_THE_GAME);
		SetAndRevealStoryText(textScript_story, "^4To win the game!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		sprite_player.renderer.enabled = false;
		textScript_playerName.ClearVisibleText();


		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4It's time, let's get serious\nand stop this silicon diode.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Ending: paged dialogue, then a fully timed stretch with the tic-tac-toe and globe loops,
	/// then paged closing lines. The timed stretch does not poll continueStory.
	/// </summary>
	IEnumerator Story_End()
	{
		yield return new WaitForEndOfFrame();

		// Hides the game objects managed by the objects controller, then removes the skip button.
		BaseObjectScript.theObjectsControllerScript.HideObjects();
		button_skip.transform.position = new Vector3(-200,-200,200);
		button_skip.SetActiveAndVisible(false);

		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		while(animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
		// The siren starts once the opening animation has finished.
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN);


		SetAndRevealStoryText(textScript_story, "^4It's got the code.\nIt's going to launch!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(2);
		SetAndRevealStoryText(textScript_story, "^4I told you not to start\nplaying games with that thing.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetEnemyPortraitAndName(1);
		SetAndRevealStoryText(textScript_story, "^4Games! It's games!");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4We have to teach the computer.\nIt's our only chance.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4I read about it in Professor\nFalken's work.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4He never figured out how\nto teach a computer futility.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Bring up the list of games...");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4It's not on there.\n\nIt's gotta be there.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^0>Run Tic-Tac-Toe\n\n>Number of players: 0");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Clears the dialogue and hides the ok button and its label, because the following stretch
		// advances on timers alone.
		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();
		textScript_story.ClearVisibleText();
		button_ok.SetActiveAndVisible(false);
		button_ok.textScript.ClearVisibleText();
		BaseObjectScript.theMainScript.PlayMusic3();
		// Started by name so that StopCoroutine by name can end the endless grid loop later.
		StartCoroutine("Draw_Tic_Tac_Toe");


		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		textScript_playerName.ClearVisibleText();
		// Speeds up the grid over 12 seconds: ticTacToeDelay steps 1 to 0.8, 0.6, 0.4, 0.2 and 0.1
		// after waits of 2, 2, 2, 3 and 3 seconds. The running loop picks up each value at its
		// next wait.
		yield return new WaitForSeconds(2f);
		ticTacToeDelay = 0.8f;
		yield return new WaitForSeconds(2f);
		ticTacToeDelay = 0.6f;
		yield return new WaitForSeconds(2f);
		ticTacToeDelay = 0.4f;
		yield return new WaitForSeconds(3f);
		ticTacToeDelay = 0.2f;
		yield return new WaitForSeconds(3f);
		ticTacToeDelay = 0.1f;


		// A single line of text with no page wait; after 3 seconds the delay drops to 0.05, so a
		// full round of nine marks takes about 0.1 + 4 × 0.075 + 0.05 = 0.45 seconds plus the 0.1
		// second pause.
		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(3);
		SetAndRevealStoryText(textScript_story, "^2It's drawing more and more\npower from the system!");
		yield return new WaitForSeconds(3f);
		ticTacToeDelay = 0.05f;
		yield return new WaitForSeconds(3f);


		// Clears the portrait and text, then brings up the globe for the missile phase.
		sprite_enemy.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();
		textScript_story.ClearVisibleText();
		BaseObjectScript.theObjectsControllerScript.theGlobeObj.RevealGlobe();

		yield return new WaitForSeconds(3f);
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN);
		// The grid loop is stopped before clearing it, so no move lands on the cleared board. The
		// clear also turns the board and flips the mark and layout flags one more time.
		StopCoroutine("Draw_Tic_Tac_Toe");
		TicTacToe_Clear();
		// Started by name so that StopCoroutine by name can end it at the close of this stretch.
		StartCoroutine("Make_World_Explode");

		yield return new WaitForSeconds(2.5f);
		// From here the player portrait alternates between two sprites while the repeated text and
		// beeps come ever closer together: waits of 2.5, 2.25, 2, 1.75, 1.5, 1.25, 1, 0.7, 0.6,
		// 0.5 and 0.4 seconds.
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("missile_warning");
		// Make_World_Explode already set this value when it started; each later assignment here
		// takes effect at that loop's next wait. Over this stretch it falls from 0.6 to 0.15.
		nukeDelay = 0.6f;
		BaseObjectScript.theMainScript.PlayLoseMusic();
		SetAndRevealStoryText(textScript_story, "^0Winner: NONE");

		// Leading newlines shift the repeated text down a line or two so each repeat looks
		// different from the last.
		yield return new WaitForSeconds(2.25f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		nukeDelay = 0.5f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "\n^0Winner: NONE");

		yield return new WaitForSeconds(2f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("missile_warning");
		nukeDelay = 0.4f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "\n\n^0Winner: NONE");

		yield return new WaitForSeconds(1.75f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		nukeDelay = 0.3f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "\n^0Winner: NONE");

		yield return new WaitForSeconds(1.5f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("missile_warning");
		nukeDelay = 0.25f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "\n^0Winner: NONE");

		yield return new WaitForSeconds(1.25f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		nukeDelay = 0.2f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "\n^0Winner: NONE");

		yield return new WaitForSeconds(1f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("missile_warning");
		nukeDelay = 0.15f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "\n^0Winner: NONE");

		yield return new WaitForSeconds(0.7f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "^0Winner: NONE");

		yield return new WaitForSeconds(0.6f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("missile_warning");
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "^0Winner: NONE");

		yield return new WaitForSeconds(0.5f);
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "^0Winner: NONE");

		yield return new WaitForSeconds(0.4f);
		textScript_story.ClearVisibleText();
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "^0Winner: NONE");

		// After a 4-second pause the trail rate is raised to one every 0.1 seconds and four lines
		// are stacked at once.
		yield return new WaitForSeconds(4f);
		nukeDelay = 0.1f;
		BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);
		SetAndRevealStoryText(textScript_story, "^0Winner: NONE\n^0Winner: NONE\n^0Winner: NONE\n^2Winner: NONE");

		yield return new WaitForSeconds(4f);
		// Silences the music and plays the second siren, clears every portrait and text, then
		// stops the trail loop. Trails already started run on as their own coroutines.
		BaseObjectScript.theMainScript.PauseAllMusic();
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN_B);
		HideAllElements();
		StopCoroutine("Make_World_Explode");

		yield return new WaitForSeconds(1f);
		// The globe is hidden 1 second after the loop stops, then 5 seconds of empty screen pass
		// before the closing pages.
		BaseObjectScript.theObjectsControllerScript.theGlobeObj.HideGlobe();

		yield return new WaitForSeconds(5f);
		sprite_player.renderer.enabled = true;
		sprite_player.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("wopr_1");
		textScript_playerName.ClearVisibleText();
		// The ok button is shown again here because it was hidden for the timed stretch; paging
		// resumes on the next line.
		button_ok.SetActiveAndVisible(true);
		button_ok.textScript.StartCoroutine("RevealText_TypingStyle");


		SetAndRevealStoryText(textScript_story, "^4Greetings");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_STRANGE_GAME);


		SetAndRevealStoryText(textScript_story, "^4A Strange Game.\n\nThe only winning move is\nnot to play.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_HOW_ABOUT_CHESS);


		SetAndRevealStoryText(textScript_story, "^4How about a nice game of chess?");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// Hides the computer's portrait so the next card stands alone while the cheers sound
		// plays.
		sprite_player.renderer.enabled = false;
		textScript_playerName.ClearVisibleText();
		BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.CHEERS);


		SetAndRevealStoryText(textScript_story, "^0\n* CHEERS *");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		sprite_enemy.renderer.enabled = true;
		SetEnemyPortraitAndName(5);
		SetAndRevealStoryText(textScript_story, "^4Whew!\n\nTake us back to Defcon 5.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^4Nice work, kid. You\njust prevented World War III.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		// The smiling sprite is assigned after the portrait call, which would otherwise reset it.
		SetEnemyPortraitAndName(1);
		sprite_enemy.spriteId = BaseObjectScript.thePlayerScript.moneySprite.GetSpriteIdByName("david_smile");
		SetAndRevealStoryText(textScript_story, "^4I guess games really do play\nan important part in our\nworld.");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		sprite_player.renderer.enabled = true;
		SetAndRevealStoryText(textScript_story, "\n^0Developed by\nTeldeTia Entertainment");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "\n^0Thanks for playing :)");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;


		SetAndRevealStoryText(textScript_story, "^0\n\n  * THE END *");
		while(!continueStory)
		{
			yield return new WaitForEndOfFrame();
		}
		continueStory = false;
		// The last page closes the window like every other sequence; the ending sets no further
		// state here.
		BaseObjectScript.theHudScript.CloseStoryWindow();

		yield return null;
	}

	/// <summary>
	/// Endless globe attack loop: moves the board up out of view, then starts one trail after
	/// another, alternating the side passed to ShowTrail. It ends only when stopped by name or
	/// through StopAllCoroutines.
	/// </summary>
	IEnumerator Make_World_Explode()
	{
		// Tweens the board's local position to y = 50 over 5 seconds with ease-in-out; the tiles
		// are not children of this object, so they do not move with it.
		iTween.MoveTo(ticTacToeParentObj.gameObject, iTween.Hash("x", 0, "y", 50, "z", 0, "time", 5.0f, "islocal", true, "easeType", "easeInOutQuad"));

		bool attackPlayer = true;
		nukeDelay = 0.6f;
		// Each pass starts a separate trail coroutine on this object and then waits nukeDelay,
		// read fresh each time, so at 0.15 about six or seven trails start per second.
		while(true)
		{
			StartCoroutine(BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(attackPlayer, 0.4f, false));
			attackPlayer = !attackPlayer;
			yield return new WaitForSeconds(nukeDelay);
		}
	}

	/// <summary>
	/// Endless tic-tac-toe loop: drops the board in from y = 10 to local zero over 1 second, builds
	/// the nine tiles once, then fills the grid round after round.
	/// </summary>
	IEnumerator Draw_Tic_Tac_Toe()
	{
		ticTacToeParentObj.transform.position = new Vector3(0,10,0);
		iTween.MoveTo(ticTacToeParentObj.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.0f, "islocal", true, "easeType", "easeInOutQuad"));
		// Called once per run of this coroutine; starting it again would clone another nine tiles
		// and replace the array.
		CreateTicTacToeTiles();

		// Each round clears the grid, places four pairs of first and second marks, then a fifth
		// first mark. That is 5 + 4 = 9 moves, matching the five 1-cells and four 0-cells in each
		// layout so every round fills the board.
		while(true)
		{
			TicTacToe_Clear();
			// The second mark waits only half of ticTacToeDelay; at a delay of 1 each pair takes
			// 1.5 seconds.
			for(int i = 0; i < 4; i++)
			{
				yield return new WaitForSeconds(ticTacToeDelay);
				BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.TILE_DROP_D, 1f);
				TicTacToe_Add_X();

				yield return new WaitForSeconds(ticTacToeDelay * 0.5f);
				BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.TILE_DROP_A, 1f);
				TicTacToe_Add_O();
			}

			// The ninth move also plays the error sound, and the grid then stays full for twice
			// the delay before the next clear.
			yield return new WaitForSeconds(ticTacToeDelay);
			BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.TILE_DROP_C, 1f);
			TicTacToe_Add_X();
			BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, 1f);

			yield return new WaitForSeconds(ticTacToeDelay * 2);
		}
	}

	/// <summary>
	/// Places the mark that fills the 1-cells of the active layout by trying random cells until it
	/// finds a hidden tile that is a 1-cell there.
	/// </summary>
	void TicTacToe_Add_X()
	{
		bool tileWasAdded = false;	
		int rndNum;
		// The sprite id is looked up through tile 0, so the tiles must exist before this is
		// called; xValIsOne decides whether this mark shows as X or O this round.
		int spriteId = (xValIsOne ? ticTacToeObjs[0].GetSpriteIdByName("X_turn1") : ticTacToeObjs[0].GetSpriteIdByName("O_turn1"));

		// Only ends once a free 1-cell is found, so calling this more than five times between
		// clears would never return.
		while(!tileWasAdded)
		{
			// The integer overload excludes the upper bound, giving cell indices 0 to 8.
			rndNum = Random.Range(0, 9);
			// A hidden renderer means the cell is still free; TicTacToe_Clear hides every tile at
			// the start of each round.
			if(!ticTacToeObjs[rndNum].renderer.enabled)
			{
				if(useTicTacToeA && ticTacToeSetup_A[rndNum] == 1)
				{
					ticTacToeObjs[rndNum].spriteId = spriteId;
					ticTacToeObjs[rndNum].renderer.enabled = true;
					tileWasAdded = true;
				}
				else if(!useTicTacToeA && ticTacToeSetup_B[rndNum] == 1)
				{
					ticTacToeObjs[rndNum].spriteId = spriteId;
					ticTacToeObjs[rndNum].renderer.enabled = true;
					tileWasAdded = true;
				}
			}
		}
	}

	/// <summary>
	/// Mirror of TicTacToe_Add_X for the 0-cells of the active layout, with the sprites swapped;
	/// more than four calls between clears would never return.
	/// </summary>
	void TicTacToe_Add_O()
	{
		bool tileWasAdded = false;	
		int rndNum;
		// Takes whichever sprite TicTacToe_Add_X is not using this round, so the two marks always
		// differ.
		int spriteId = (xValIsOne ? ticTacToeObjs[0].GetSpriteIdByName("O_turn1") : ticTacToeObjs[0].GetSpriteIdByName("X_turn1"));

		while(!tileWasAdded)
		{
			rndNum = Random.Range(0, 9);
			if(!ticTacToeObjs[rndNum].renderer.enabled)
			{
				if(useTicTacToeA && ticTacToeSetup_A[rndNum] == 0)
				{
					ticTacToeObjs[rndNum].spriteId = spriteId;
					ticTacToeObjs[rndNum].renderer.enabled = true;
					tileWasAdded = true;
				}
				else if(!useTicTacToeA && ticTacToeSetup_B[rndNum] == 0)
				{
					ticTacToeObjs[rndNum].spriteId = spriteId;
					ticTacToeObjs[rndNum].renderer.enabled = true;
					tileWasAdded = true;
				}
			}
		}
	}

	/// <summary>
	/// Ends a round: hides every tile, turns the board a quarter turn and advances the flags.
	/// Starting from xValIsOne true and layout A, successive clears give (O on 1-cells, A), (X, B),
	/// (O, B), (X, A), so the pattern repeats every four rounds.
	/// </summary>
	void TicTacToe_Clear()
	{
		for(int i = 0; i < 9; i++)
		{
			if(ticTacToeObjs[i] != null)
			{
				ticTacToeObjs[i].renderer.enabled = false;
			}
		}
		// Turns the board object 90 degrees about its own z axis each round; four clears bring it
		// back to where it started.
		ticTacToeParentObj.transform.Rotate(Vector3.forward, 90, Space.Self);

		// The layout only switches when xValIsOne comes back to true, so it changes on every
		// second clear.
		xValIsOne = !xValIsOne;
		if(xValIsOne)
		{
			useTicTacToeA = !useTicTacToeA;
		}
	}


	/// <summary>
	/// Clones the template nine times, places each clone in the 3 × 3 grid and keeps its animated
	/// sprite in ticTacToeObjs by index.
	/// </summary>
	void CreateTicTacToeTiles()
	{
		//*** CREATE THE BOARD ***
		ticTacToeObjs = new tk2dAnimatedSprite[9];
		GameObject ticTacToeObj;
		for(int i = 0; i < 9; i++)
		{
			ticTacToeObj = (GameObject)Instantiate(ticTacToeBaseObj);
			if(ticTacToeObj != null)
			{
				// Clones are attached to the board's parent rather than the board, so they are
				// siblings of ticTacToeParentObj and its tweens and rotation do not carry them.
				ticTacToeObj.transform.parent = ticTacToeParentObj.transform.parent;
				// Each position comes from GetTicTacToePosition, which is local to that shared
				// parent.
				ticTacToeObj.transform.localPosition = GetTicTacToePosition(i);
				ticTacToeObj.name = "tic_tac_toe_tile_" + i;
				ticTacToeObj.renderer.enabled = false;
				ticTacToeObjs[i] = ticTacToeObj.GetComponent<tk2dAnimatedSprite>();
			}
			else
			{
				Debug.LogError("Story script, error creating the tic tac toe board");
			}
		}
		// After cloning, the template itself is moved far out of view, since only the copies are
		// used.
		ticTacToeBaseObj.transform.position = new Vector3(2000,2000,-2000);
	}

	/// <summary>
	/// Row-major grid with 0.9 spacing and the origin at the centre cell: column = num % 3, row =
	/// num / 3. For example, num 5 gives column 2 and row 1, so x = -0.9 + 1.8 = 0.9 and y = 0.9 -
	/// 0.9 = 0.
	/// </summary>
	Vector3 GetTicTacToePosition(int num)
	{
		float gridSize = 0.9f;
		Vector3 firstpos = new Vector3(-0.9f, 0.9f, 0f);
		// Integer division in num / 3 keeps the row whole before it is scaled by gridSize.
		return new Vector3(0,0,0)
		{
			x = firstpos.x + ((num % 3) * gridSize),
			y = firstpos.y - ((num / 3) * gridSize),	
			z= firstpos.z
		};
	}

	/// <summary>
	/// Ends whatever sequence is running and closes the window at once.
	/// </summary>
	public void SkipStory()
	{
		// This stops every coroutine started on this object: the story, the grid and globe loops,
		// and any trails started here. Coroutines running on the text scripts are not affected.
		StopAllCoroutines();
		BaseObjectScript.theHudScript.CloseStoryWindow();
	}

	/// <summary>
	/// Hides both portraits and clears all three text labels; the buttons and the tic-tac-toe tiles
	/// are left as they are.
	/// </summary>
	void HideAllElements()
	{
		sprite_enemy.renderer.enabled = false;
		sprite_player.renderer.enabled = false;
		textScript_enemyName.ClearVisibleText();
		textScript_playerName.ClearVisibleText();
		textScript_story.ClearVisibleText();
	}
}
