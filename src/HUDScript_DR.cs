/*
 * Runs the game's menu flow and HUD messages on top of HUDParentScript_DR. It spawns menu prefabs,
 * records the menu on screen in currentMenu, and routes every button click through
 * ComputeClickableActivation by button name and menu-set name. Starting a level goes through
 * StartNewGame, which waits for any story screen (storyInProgress) before resetting objects and
 * entering the main game. Ending a level goes through LevelFinished, which awards RAM, stores
 * level status in P31Prefs and shows the end screen. Pausing goes through SetGamePaused, debounced
 * by pauseCounter; purchases go through GoogleIAB and are applied in RamPurchaseSuccessful, which
 * sets the ram_doubler and no_ads flags that RAM awards and ad display read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HUDScript_DR : HUDParentScript_DR
{
    // ------ MENU SCREENS -----
    public GameObject MenuSet_About;
    /// <summary>
    /// Each menu prefab here, with MenuSet_About above, is picked by LoadMenu from a menuEnum value
    /// and instantiated under the prefab's own name, which is the name GameObject.Find and the
    /// menu-set switch in ComputeClickableActivation later match on.
    /// </summary>
    public GameObject MenuSet_ChallengeSelect;
    public GameObject MenuSet_Debug;
    public GameObject MenuSet_Defense;
    public GameObject MenuSet_Destroy;
    public GameObject MenuSet_IAPPopup;
    public GameObject MenuSet_Intro;
    public GameObject MenuSet_LevelEnd;
    public GameObject MenuSet_LevelSelect;
    public GameObject MenuSet_MainMenu;
    public GameObject MenuSet_Options;
    public GameObject MenuSet_Pause;
    public GameObject MenuSet_RamStore;
    public GameObject MenuSet_ResetGame;
    public GameObject MenuSet_Stats_Manager;
    public GameObject MenuSet_Story;
    public GameObject MenuSet_Tooltip;

    /// <summary>
    /// Optional overlay shown or hidden from the saved "scanlines" preference in InitScanLines;
    /// when it is unassigned, ToggleScanLines neither flips nor saves the setting.
    /// </summary>
    public GameObject scanLineContainer;

    // --- STORY AND TUTORIALS ---
    private int currentStoryNum = 0;

    // ----- ENEMY NUMBER -----
    private int currentEnemyNum = 0;    // Should be between 0 and 6
    
    // ------ MENU STATE NUMBERS -----
    private int currentLevelNum = 0;    // Stores number of the current level being played. First level is 1. Zero is empty.
    /// <summary>
    /// Set by level buttons, by the Challenges button and by the level-end Next path; button_Begin,
    /// button_ContinueGame and the stats manager's Next and Prev read it to choose the level passed
    /// to StartNewGame or the list to return to.
    /// </summary>
    private int nextLevelToStart = 1;   // Stores the next level for either a Play Again or moving to next level
    /// <summary>
    /// Holds the menuEnum value of the menu on screen, with 0 meaning none, so IsAnyMenuActive is
    /// true for any positive value. LoadMenu sets it only after its delay has passed, and the
    /// destroy and upgrade windows, SetGamePaused(false) and StartNewGame put it back to 0.
    /// </summary>
    private int currentMenu = (int)menuEnum.INTRO;
    /// <summary>
    /// In this class it is only read by IsOnEndScreen and cleared by StartNewGame.
    /// </summary>
    private int nextMenu = 0;           // At the end of a menu animation we need to know which screen to spawn next.
    private int currentButtonSet = 0;    // ComputeEscapeKey(), IAB workspace
    private int helpMenu = 1;
    private int displayMsg = 0;
    /// <summary>
    /// Both are rebuilt by ComputeKnownLaunchCode: the size counts finished levels among the ten it
    /// checks, so it ranges from 0 to 10, and the string holds a heading plus one character for
    /// each such level.
    /// </summary>
    public int launchCodeSize = 0;
    public string knownLaunchCodeChars = String.Empty;
    /// <summary>
    /// True while the upgrade window opened by ComputeUpgrades is up; that coroutine polls it every
    /// frame, and button_AcceptUpgrade or KillAllMenuSets clears it to let the coroutine finish.
    /// </summary>
    private bool instantUseWindowActive = false;
    private bool isHelpMenuActive = false;
    /// <summary>
    /// Either flag keeps ComputeDestroyWindow waiting. CloseDestroyWindow and KillAllMenuSets clear
    /// both, while StartNewGame clears only the row flag.
    /// </summary>
    [HideInInspector] public bool destroy3x3WindowActive = false;
    [HideInInspector] public bool destroyRowWindowActive = false;
    /// <summary>
    /// Debounce for pause changes. SetGamePaused sets it to one second after any change and
    /// LateUpdate counts it down; while it is above zero, both SetGamePaused and the Escape/Menu
    /// pause toggle do nothing.
    /// </summary>
    private float pauseCounter = 0.0f;
    /// <summary>
    /// Frame number seen by the last LateUpdate, so the curve timers advance at most once per
    /// frame.
    /// </summary>
    private int lastFrameNum = 0;
    /// <summary>
    /// loadStarted keeps Start from launching LoadStarterObjects twice. doneLoading turns true
    /// after that coroutine's single yield, without waiting for LoadIAP to finish.
    /// </summary>
    private bool loadStarted = false;
    private bool doneLoading = false;
    

    // ----- CURVE TIMERS -----
    public AnimationCurve curve_zeroOneZero;
    public AnimationCurve curve_oneZeroPause;
    public AnimationCurve curve_zeroOneEased;
    /// <summary>
    /// Each timer is a phase that LateUpdate keeps near 0 to 1 and wraps by subtracting 1. They
    /// complete one cycle per second, per two seconds and per half second; each wrap of the
    /// half-second phase also advances the board's pulsing skill.
    /// </summary>
    [HideInInspector]
    public float oneSecondCurveTimer = 0.0f;
    [HideInInspector]
    public float twoSecondCurveTimer = 0.0f;
    [HideInInspector]
    public float halfSecondCurveTimer = 0.0f;

    // --- CHEATS -----
    private int screenshotNum = 0;
    private int numCheatTouches = 0;

    // ----- IAP -------
    [HideInInspector]
    public bool isAndroiBillingSupported = false;
    /// <summary>
    /// RamPurchaseSuccessful and RestorePurchase match product ids with Contains on prefixes such
    /// as "ram_level_a", so each id here must keep the prefix its branch looks for.
    /// QueryIABProducts sends all six ids in this order.
    /// </summary>
    private string sRAM_DOUBLER = "ram_doubler";            // 1.99
    private string sRAM_LEVEL_A = "ram_level_aaaa";         // 2000  $0.99     2000lines of in-game RAM
    private string sRAM_LEVEL_B = "ram_level_bbbb";         // 5000  $1.99     5000lines of in-game RAM
    private string sRAM_LEVEL_C = "ram_level_cccc";         // 15000  $4.99     15000lines of in-game RAM
    private string sRAM_LEVEL_D = "ram_level_dddd";         // 35000  $9.99     35000lines of in-game RAM
    private string sRAM_LEVEL_E = "ram_level_eeee";         // 160000  $39.99     160000lines of in-game RAM

    // --- MISC ---
    private bool scanlinesOn = true;
    /// <summary>
    /// Set once in Start from the screen's width-to-height ratio and read through Is3x4Ratio.
    /// </summary>
    private bool is3x4Ratio = false;

    // ----- COLORS -----
    public Color buttonTextColorTop = Color.white;
    public Color buttonTextColorBottom = Color.white;
    public Color buttonTextcolorInactive = Color.gray;
    public Color color_buttonUp = Color.white;
    public Color color_buttonDown = Color.white;
    public Color color_itemNotEquipped_bg = Color.white;
    public Color color_itemEquipped_bg = Color.white;
    public Color color_itemLocked_bg = Color.white;
    private Color button_text_color = new Color(0.95f, 0.15f, 0.15f, 1.0f);
    private Color button_shadow_color = new Color(0.85f, 0.85f, 0.15f, 1.0f);

    // ----- MENU VARS -----
    [HideInInspector]
    public MenuSetScript_Stats_Manager_DR statsManagerMenu = null;
    /// <summary>
    /// These two pick the page the stats manager shows. ManageTactics and ManageMods each set
    /// exactly one of them, and StopManagingTacticsAndMods clears both.
    /// </summary>
    [HideInInspector]
    public bool isModHighlighted = false;
    [HideInInspector]
    public bool isSkillHighlighted = false;
    /// <summary>
    /// Set by the story setup methods when a level has a story element, and cleared by
    /// CloseStoryWindow. StartNewGame and LevelFinished wait on it each frame, and the
    /// pause-on-focus-loss path does nothing while it is true.
    /// </summary>
    [HideInInspector]
    public bool storyInProgress = false;
    [HideInInspector]
    public bool menuIsLoading = false;
    private bool iapLoaded = false;
    private bool endScreenClicked = false;
    /// <summary>
    /// Computed at the start of LevelFinished, before that method raises the stored level status;
    /// it doubles the base RAM award.
    /// </summary>
    [HideInInspector]
    public bool firstTimeBeatingLevel = false;
    /// <summary>
    /// Cached by SetRamAmountGainedForCurrentLevel so LevelFinished and the end screen read the
    /// same random roll more than once.
    /// </summary>
    private int ramAmountGainedForCurrentLevel = 0;
    [HideInInspector]
    public bool levelWon = false;
    [HideInInspector]
    public int lastLevelAwardType = 0;
    /// <summary>
    /// Holds the levelStatusEnum award of the last victory, or 0 after a loss.
    /// </summary>
    [HideInInspector]
    public bool lastScoreWasAHighScore = false;
    /// <summary>
    /// True from LoadRamDoublerPopup until the popup closes or the doubler is bought. While it is
    /// true, ComputeClickableActivation ignores every button except the popup's exit and doubler
    /// buttons, and RamPurchaseSuccessful updates the popup instead of the RAM store.
    /// </summary>
    private bool showRamDoublerPopup = false;

    // --------------------
    //  Getters
    // --------------------
    public int GetCurrentStoryNum()             { return currentStoryNum; }
    public bool IsStatScreenActive()            { return (currentMenu == (int)menuEnum.STATS) ? true : false; }
    public bool IsAnyMenuActive()               { return (currentMenu > 0) ? true : false; }
    public bool IsPauseMenuActive()             { return (currentMenu == (int)menuEnum.PAUSED) ? true : false; }
    public bool IsUpgradeMenuActive()           { return (currentMenu == (int)menuEnum.UPGRADE_DEFENSE) ? true : false; } 

    /// <summary>
    /// Also true while the end screen is only recorded in nextMenu and not yet current.
    /// </summary>
    public bool IsOnEndScreen()
    {
        if (currentMenu == (int)menuEnum.END_SCREEN || nextMenu == (int)menuEnum.END_SCREEN)
        {
            return true;
        }
        return false;
    }

    public bool IsMenuResuming()
    {
        if (BaseObjectScript.theMainScript.gameState == (int)GAMESTATE.RESUME_GAME)
        {
            return true;
        }
        return false;
    }

    public bool IsMenuInTransition()
    {
        if (currentMenu == (int)menuEnum.TRANSITION_TO_NEXT_MENU || currentMenu == (int)menuEnum.TRANSITIONING_TO_NEW_GAME || currentMenu == (int)menuEnum.TRANSITIONING_TO_RESUME_GAME)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for the last level of each enemy's series and for FINALE_A. The level-end Next button
    /// reads this before advancing currentLevelNum, to choose between level select and the stats
    /// screen.
    /// </summary>
    public bool IsFinalLevelForEnemy()  
    {
        bool returnValue = false;
        switch (currentLevelNum)
        {
            // Free Version  LEVELS:
            case (int)levelEnum.FIVE_END:
            case (int)levelEnum.FINALE_A:
            case (int)levelEnum.ONE_END:
            case (int)levelEnum.TWO_END:
            case (int)levelEnum.THREE_END:
            case (int)levelEnum.FOUR_END:
                returnValue = true;
                break;
        }
        return returnValue;
    }

    public bool IsEndlessLevel()
    {
        switch (currentLevelNum)
        {
            // Free Version  LEVELS:
            case (int)levelEnum.ENDLESS_POINTS:
            case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Ads show only while no_ads reads exactly 0. RamPurchaseSuccessful, RestorePurchase and the
    /// debug doubler toggle write 1 to it; the debug toggle can also write 0 back.
    /// </summary>
    public bool ShowAds()
    {
        if (P31Prefs.getInt("no_ads") == 0)
        {
            return true;
        }
        return false;
    }

    public bool IsIAPEnabled()
    {
        return true;
    }

    public bool IsFreeBuild()
    {
        return true;
    }

    /// <summary>
    /// Compares the lowercased device model with a fixed manufacturer substring, so the match
    /// ignores case.
    /// </summary>
    public bool FreeXperiaRamEnabled()
    {
        if (SystemInfo.deviceModel.ToLower().Contains("sony"))
        {
            return true;
        }
        return false;
    }

	public bool IsDebugMode()		            { return false; }
	public bool IsMobileDeviceActive ()	        { return false; }
	public bool Is3x4Ratio()                    { return is3x4Ratio; }

    public bool IsGameEnding()			        
    { 
        return false; 
    }

	public int GetCurrentEnemyNum()             { return currentEnemyNum; }
	public int GetCurrentLevelNum()             { return currentLevelNum; }
	public int GetNextLevelToStart()            { return nextLevelToStart; }

	/// <summary>
	/// Each enemy's series is taken to start at level 2 + (enemyNum - 1) * 8, so enemy 3 checks
	/// level 18, and enemy 0 or below clamps to level 2. The enemy counts as unlocked once that
	/// level's stored status reaches NEWLYUNLOCKED or higher.
	/// </summary>
	public bool IsEnemyUnlocked(int enemyNum) 
	{
		int levelNum = 2 + (Mathf.Clamp(enemyNum - 1, 0 ,999) * 8);
		if(P31Prefs.getInt ("level" + levelNum) >= (int)levelStatusEnum.NEWLYUNLOCKED)
		{
			return true;
		}
		return false;
	}     

    /// <summary>
    /// Raw stored status of a level; callers compare it by size against levelStatusEnum values.
    /// </summary>
    public int GetLevelStatus(int levelNum)
	{
        return P31Prefs.getInt("level" + levelNum);
	}

    // For score screen
    public void ComputeKnownLaunchCode()
    {
        // Builds the score-screen text: a heading, then one character appended for each finished
        // level, taken in a fixed order of ten with each enemy's card level before its end level.
        // A level below FINISHED is skipped rather than leaving a gap, so the characters shown
        // depend on which levels are done.
        string codeString = "^2Launch Code:\n^4";
        // Once the finale is finished, the heading changes while the characters keep accumulating
        // as before.
        if (GetLevelStatus((int)levelEnum.FINALE_A) >= (int)levelStatusEnum.FINISHED)
        {
            codeString = "^2Code Deactivated:\n^4";
        }
        // The count restarts at zero so repeated calls do not add to an earlier total.
        launchCodeSize = 0;
        if (GetLevelStatus((int)levelEnum.ONE_CARDS) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "B";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.ONE_END) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "R";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.TWO_CARDS) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "J";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.TWO_END) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "3";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.THREE_CARDS) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "2";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.THREE_END) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "N";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.FOUR_CARDS) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "0";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.FOUR_END) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "J";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.FIVE_CARDS) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "L";
            launchCodeSize++;
        }
        if (GetLevelStatus((int)levelEnum.FIVE_END) >= (int)levelStatusEnum.FINISHED)
        {
            codeString += "L";
            launchCodeSize++;
        }
        knownLaunchCodeChars = codeString;
    }

    // --------------------
    //  System Events
    // --------------------
    void OnApplicationQuit() 
	{
		// Releases the billing service that LoadIAP set up through GoogleIAB.init.
		GoogleIAB.unbindService(); 
	}

    void OnApplicationFocus(bool focus)
    {
        // Losing focus is treated as a pause request, so this callback and OnApplicationPause both
        // funnel into DoApplicationPauseAndFocus.
        DoApplicationPauseAndFocus(!focus);
    }

    void OnApplicationPause(bool pause)
    {
        DoApplicationPauseAndFocus(pause);

        // Endless runs are saved whenever this callback fires, whether pausing or resuming.
        // PlayerPrefs.Save then writes the stored values to disk, so the run is kept if the
        // process is ended.
        if (IsEndlessLevel())
        {
            if (BaseObjectScript.theBoardScript != null)
            {
                BaseObjectScript.theBoardScript.SaveBoardState();
            }
            if (BaseObjectScript.thePlayerScript != null)
            {
                BaseObjectScript.thePlayerScript.SavePlayerState();
            }
            if (BaseObjectScript.theOpponentScript != null)
            {
                BaseObjectScript.theOpponentScript.SaveOpponentState();
            }
            PlayerPrefs.Save();
        }
    }

    void DoApplicationPauseAndFocus(bool pause)
    {
        // The pause menu opens only during live play: level not over, tiles unlocked, state
        // MAIN_GAME, no story running and no tooltip open. SetGamePaused moves the state to
        // PAUSED, so a second callback for the same app switch finds no MAIN_GAME state and opens
        // no second menu.
        bool openPauseMenu = false;
        if (BaseObjectScript.theMainScript != null)
        {
            // The tooltip is found by its exact name, which works because LoadMenu names each
            // instance after its prefab.
            GameObject tooltipMenu = GameObject.Find("MenuSet_Tooltip");
            if (!BaseObjectScript.thePlayerScript.IsLevelOver() && !BaseObjectScript.theBoardScript.GetTilesLocked()
                && BaseObjectScript.theMainScript.gameState == (int)GAMESTATE.MAIN_GAME && !storyInProgress && tooltipMenu == null)
            {
                KillAllMenuSets();
                StartCoroutine(LoadMenu((int)menuEnum.PAUSED, 0.1f));
                BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
                SetGamePaused(true);
                openPauseMenu = true; 
            }
            // Music is paused only when this call is a pause and also opened the menu. Every other
            // case reapplies the stored music-enabled setting through SetMusicEnabled.
            if (pause && openPauseMenu)
            {
                if (BaseObjectScript.theMainScript.GetMusicEnabled())
                {
                    BaseObjectScript.theMainScript.PauseAllMusic();
                }
            }
            else
            {
                BaseObjectScript.theMainScript.SetMusicEnabled(BaseObjectScript.theMainScript.GetMusicEnabled());
            }
        }
    }

    // --------------------
    //  Menu Screen Buttons
    // --------------------
    public IEnumerator RevealStatsMenu(MenuSetScript_DR menu)
    {
        // A null menu is ignored; otherwise the show animation starts after 0.3 seconds.
        if (menu != null)
        {
            yield return new WaitForSeconds(0.3f);
            menu.animation.Play("menu_show_left");
        }
    }

    /// <summary>
    /// statsManagerMenu stays null until this is called; the Cancel, Equip, Upgrade and
    /// ConfirmUpgrade buttons call into whatever menu was passed here.
    /// </summary>
    public void SetStatsManagerMenu(MenuSetScript_Stats_Manager_DR menuSet_statsManager)
	{
		statsManagerMenu = menuSet_statsManager;
	}

    public bool IsAModHighlighted ()            { return (isModHighlighted) ? true : false; }
    public bool IsASkillHighlighted ()          { return (isSkillHighlighted) ? true : false; }

    // ----- HELP MENUS -----
    public IEnumerator ShowTooltip(int tipType, bool showNavigationbuttons)
    {
        // Waits 0.35 seconds. The tooltip then opens when navigation buttons were requested, as
        // button_Help does, or when the level is still running and the pause menu is not current.
        yield return new WaitForSeconds(0.35f);

        if (showNavigationbuttons || (!BaseObjectScript.thePlayerScript.IsLevelOver() && !BaseObjectScript.theHudScript.IsPauseMenuActive()))
        {
            // Yielding on LoadMenu means the tooltip exists before it is searched for by name;
            // fadeTiles is false, so the board tiles are left as they are.
            yield return StartCoroutine(LoadMenu((int)menuEnum.TOOLTIP, 0.0f, false, String.Empty));
            GameObject tooltipObj = GameObject.Find("MenuSet_Tooltip");
            if (tooltipObj != null)
            {
                BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
                MenuSetScript_Tooltip_DR tipMenu = tooltipObj.GetComponent<MenuSetScript_Tooltip_DR>();
                tipMenu.SetWindowType(tipType);
                tipMenu.SetNavigationButtonsVisible (showNavigationbuttons);
            }
        }
    }

    // This is called when a level starts up. Note that this is also where levels w/o story will get deactivated
    private void SetupStoryElementForStartOfLevel()
    {
        // Levels not listed keep currentStoryNum at 0 and leave storyInProgress as it was, so
        // ShowCurrentStoryElement spawns nothing for them.
        currentStoryNum = 0;
        switch (currentLevelNum)
        {
            case (int)levelEnum.TUTORIAL_A:
                storyInProgress = true;
                // The tutorial also reveals the player before its story element appears.
                BaseObjectScript.thePlayerScript.Reveal();
                currentStoryNum = (int)storyEnum.WOPR_INTRO;        // Briefing vs Radar
                break;
            case (int)levelEnum.ONE_A:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_ONE_INTRO;        // Briefing vs Amaranth
                break;
            case (int)levelEnum.ONE_CARDS:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_ONE_POKER;        // Instant Use unlock
                break;
            case (int)levelEnum.ONE_D:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_ONE_FIRST_CODE_STOLEN;        // Briefing vs Opponent via Amaranth
                break;
            case (int)levelEnum.ONE_END:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_ONE_LAST_FIGHT;        // Odds of winning vs Opponent via Amaranth
                break;
            case (int)levelEnum.TWO_CARDS:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_TWO_POKER;        // Briefing vs Club via Amaranth
                break;
            case (int)levelEnum.FOUR_B:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FOUR_INTRO;       // Briefing vs Moroni
                break;
            case (int)levelEnum.FIVE_B:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FIVE_INTRO;        // Final: Prologue - NORAD vs WOPR Interface Screen
                break;
            case (int)levelEnum.FIVE_F:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FIVE_DO_SOMETHING;        // Final: Prologue - NORAD
                break;
            case (int)levelEnum.FINALE_A:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FINALE_INTRO;        // Final Boss Encounter
                break;
            default:
                currentStoryNum = 0;
                break;
        }

        ShowCurrentStoryElement(true);
    }

    // This is called when a level ends
    private void SetupStoryElementForEndOfLevel()
    {
        // Called by LevelFinished only after a victory. The listed levels set a story that plays
        // before the end screen, and ShowCurrentStoryElement(false) leaves the player and opponent
        // as they are.
        currentStoryNum = 0;
        switch (currentLevelNum)
        {
            case (int)levelEnum.TUTORIAL_A:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.WOPR_INTRO_B;        // Microsoft X-Box Challenge
                break;
            case (int)levelEnum.ONE_END:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_ONE_SECOND_CODE_STOLEN;        // First Death - friendly family
                break;
            case (int)levelEnum.TWO_CARDS:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_TWO_FIRST_CODE_STOLEN;        // Rule Perception
                break;
            case (int)levelEnum.TWO_END:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_TWO_SECOND_CODE_STOLEN;        // LEVEL 3 FINAL BOSS - Ferris
                break;
            case (int)levelEnum.THREE_A:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_THREE_INTRO;        // Ferris
                break;
            case (int)levelEnum.THREE_CARDS:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_THREE_FIRST_CODE_STOLEN;        // David FATE STACK
                break;
            case (int)levelEnum.THREE_END:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_THREE_SECOND_CODE_STOLEN;        // Mom
                break;
            case (int)levelEnum.FOUR_CARDS:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FOUR_FIRST_CODE_STOLEN;        // Dad
                break;
            case (int)levelEnum.FOUR_END:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FOUR_SECOND_CODE_STOLEN;        // Level 4 Final Boss: Moroni
                break;
            case (int)levelEnum.FIVE_CARDS:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FIVE_FIRST_CODE_STOLEN;        // Final: Prologue - NORAD
                break;
            case (int)levelEnum.FIVE_END:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FIVE_SECOND_CODE_STOLEN;        // Level 6 Final Boss: Joshua
                break;
            case (int)levelEnum.FINALE_A:
                storyInProgress = true;
                currentStoryNum = (int)storyEnum.ENEMY_FINALE_END;        // End of Game
                break;
        }

        ShowCurrentStoryElement(false);
    }
    
    // Story calls this before ending to prepare the next story element
    public void ShowCurrentStoryElement(bool resetPlayer)
    {
        // A story number of 0 or below means the level has no story; nothing spawns and
        // storyInProgress is not touched.
        if (currentStoryNum <= 0)
        {
            return;
        }

        // Player and opponent are reset only for a story at the start of a level, never for one at
        // its end.
        if (resetPlayer)
        {
            BaseObjectScript.thePlayerScript.ResetObject();
            BaseObjectScript.theOpponentScript.ResetObject();
        }
        // The pause button stays hidden while the story is shown; CloseStoryWindow brings it back
        // if the level has not ended.
        BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
        BaseObjectScript.theObjectsControllerScript.theGlobeObj.ResetGlobeColor();
        StartCoroutine(LoadMenu((int)menuEnum.STORY, 0.65f, true, String.Empty ));    // Show story element AFTER levelStart text
    }

    /// <summary>
    /// Short form that fades the board tiles and plays no override animation.
    /// </summary>
    IEnumerator LoadMenu(int menuNum, float delay)
    {
        yield return StartCoroutine(LoadMenu(menuNum, delay, true, String.Empty));
    }

    IEnumerator LoadMenu(int menuNum, float delay, bool fadeTiles, String animOverrideString)
    {
        // currentMenu changes only after this delay, so during the wait the previous menu value is
        // still reported.
        yield return new WaitForSeconds(delay);

        GameObject prefabToSpawn = null;
        GameObject newObj = null;
        // Set before spawning so the menu counts as current from the frame it appears. The destroy
        // cases below overwrite it with 0.
        currentMenu = menuNum;

        if(fadeTiles)
        {
        	BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
        }

        // Any typing sounds still playing are stopped before the next menu appears.
        BaseObjectScript.theMainScript.StopAllTypingSounds();

        switch (menuNum)
        {
            case (int)menuEnum.INTRO:
                prefabToSpawn = MenuSet_Intro;
                // INTRO and MAIN also put the game state back to MAIN_MENU.
                BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.MAIN_MENU);   // Could be BOOT but trying stopped to reveal BOOT sequence
                break;
            case (int)menuEnum.MAIN:
                prefabToSpawn = MenuSet_MainMenu;
                BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.MAIN_MENU);   // Could be BOOT but trying stopped to reveal BOOT sequence
            break;
            case (int)menuEnum.END_SCREEN:
                prefabToSpawn = MenuSet_LevelEnd;
                break;
            case (int)menuEnum.PAUSED:
                prefabToSpawn = MenuSet_Pause;
                break;
            case (int)menuEnum.ABOUT:
                prefabToSpawn = MenuSet_About;
                break;
            case (int)menuEnum.DESTROY_ROW:
            case (int)menuEnum.DESTROY_3x3:
            	// The destroy window spawns only while the level runs. currentMenu is put back to
            	// 0, so the board still counts as having no menu open.
            	if(BaseObjectScript.thePlayerScript.IsLevelOver() == false)
            	{
					prefabToSpawn = MenuSet_Destroy;
					currentMenu = 0;
            	}
                break;
            case (int)menuEnum.LEVELSELECT_CHALLENGES:
                prefabToSpawn = MenuSet_ChallengeSelect;
                break;
            case (int)menuEnum.LEVELSELECT_STORY_A:
                prefabToSpawn = MenuSet_LevelSelect;
                break;
            case (int)menuEnum.OPTIONS:
                prefabToSpawn = MenuSet_Options;
                break;
            case (int)menuEnum.RAM_DOUBLER_POPUP:
                prefabToSpawn = MenuSet_IAPPopup;
                break;
            case (int)menuEnum.RAM_STORE:
                prefabToSpawn = MenuSet_RamStore;
                break;
            case (int)menuEnum.DELETE_DATA:
                prefabToSpawn = MenuSet_ResetGame;
                break;
            case (int)menuEnum.STATS:
                prefabToSpawn = MenuSet_Stats_Manager;
                break;
            case (int)menuEnum.STORY:
                prefabToSpawn = MenuSet_Story;
                break;
            case (int)menuEnum.UPGRADE_DEFENSE:
                prefabToSpawn = MenuSet_Defense;
            break;
            case (int)menuEnum.TOOLTIP:
                // Once the level is over no tooltip spawns, although currentMenu keeps the TOOLTIP
                // value set above.
                if (BaseObjectScript.thePlayerScript.IsLevelOver() == false)
                {
                    prefabToSpawn = MenuSet_Tooltip;
                }
                break;
            default:
                prefabToSpawn = MenuSet_MainMenu;
                Debug.LogWarning("LoadMenu() menuNum was not handled correctly, default hit");
                break;
        }

        if (prefabToSpawn != null)
        {
        	// The clone takes the prefab's name instead of the "(Clone)" suffix Unity adds,
        	// because GameObject.Find calls and the menu-set switch in ComputeClickableActivation
        	// match exact names. It is placed at the origin, 8 units beyond the HUD camera's z
        	// position.
        	newObj = Instantiate(prefabToSpawn) as GameObject;
	        newObj.name = prefabToSpawn.name;
	        newObj.transform.position = new Vector3(0.0f, 0.0f, BaseObjectScript.theCameraScript.cam_hudObj.transform.position.z + 8.0f);
            // An override animation plays only when one is given and the clone has an Animation
            // component; otherwise the prefab's own default animation applies.
            if (animOverrideString != String.Empty && newObj.animation != null)
            {
                newObj.animation.Play(animOverrideString);
            }
        }
        else
        {
            Debug.LogWarning("LoadMenu() menuNum showed nothing. case: " + menuNum);
        }
    }

    private void LoadRamDoublerPopup()
    {
        // The flag is set before the popup is queued, so the click gate in
        // ComputeClickableActivation applies during the 0.1-second delay as well.
        showRamDoublerPopup = true;
        StartCoroutine(LoadMenu((int)menuEnum.RAM_DOUBLER_POPUP, 0.1f));
    }

    public void PossiblyShowRamDoublerPopup()
	{
        // Skipped once ram_doubler is 1. The saved counter reads 0 when never set, rises by one
        // per call, and shows the popup on reaching 2, after which it restarts at -2. Calls
        // therefore give 1, 2 (show), -1, 0, 1, 2 (show): the first popup comes on the second call
        // and then every fourth call.
        if (P31Prefs.getInt("ram_doubler") != 1) // don't show if the player already owns it
        {
            int adCounter = PlayerPrefs.GetInt("show_ram_window_counter");
            adCounter++;
            if (adCounter >= 2)
            {
                LoadRamDoublerPopup();
                adCounter = -2;
            }
            PlayerPrefs.SetInt("show_ram_window_counter", adCounter);
        }
    }

    /// <summary>
    /// Only clears the flag; callers hide the menu object themselves.
    /// </summary>
    private void CloseRamDoublerPopup()
    {
        showRamDoublerPopup = false;
    }

    public void LoadDebugMenu()
    {
    }

    // Used pretty much everywhere
    public void ManageTactics()
    {
        // Callers set this right after queuing the STATS menu; because LoadMenu waits first, the
        // flag is already set when the stats menu is created.
        isSkillHighlighted = true;
		isModHighlighted = false;
    }

    // Used pretty much everywhere
    public void ManageMods()
    {
        isSkillHighlighted = false;
		isModHighlighted = true;
    }

    // Used in MenuSetScript_Stats_Manager().ReceiveMessage
    public void StopManagingTacticsAndMods ()
	{
        isSkillHighlighted = false;
		isModHighlighted = false;
	}

    public void TriggerDestroy3x3Window()
    {
        // The flag is set before ComputeDestroyWindow is started by name, so that coroutine's loop
        // sees it true on its first check. Tiles are not faded, so the board stays visible under
        // the window.
        destroy3x3WindowActive = true;
        BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
        StartCoroutine(LoadMenu((int)menuEnum.DESTROY_3x3, 0.0f, false, String.Empty));
        BaseObjectScript.theHudScript.StartCoroutine("ComputeDestroyWindow");
    }

    public void TriggerDestroyRowWindow()
    {
        // Same sequence as the 3x3 window, using the row flag.
        destroyRowWindowActive = true;
        BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
        StartCoroutine(LoadMenu((int)menuEnum.DESTROY_ROW, 0.0f, false, String.Empty));
        BaseObjectScript.theHudScript.StartCoroutine("ComputeDestroyWindow");
    }

    public IEnumerator ComputeUpgrades()
    {
        // Does nothing once the level is over. When the radar XP bar is full, it hides the skill
        // container, fades the tiles over 0.4 seconds, opens the upgrade menu and plays an effect
        // from the XP sprite to the starting-skill marker. It then waits each frame until
        // instantUseWindowActive is cleared.
        if (BaseObjectScript.thePlayerScript.IsLevelOver() == false)
        {
            if (BaseObjectScript.thePlayerScript.IsRadarXpFull())
            {
                BaseObjectScript.theBoardScript.HideSkillContainer();
                yield return new WaitForSeconds(0.1f);
                instantUseWindowActive = true;
                BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
                BaseObjectScript.theBoardScript.FadeTilesOut(0.4f, 0, true, false);
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(LoadMenu((int)menuEnum.UPGRADE_DEFENSE, 0.0f, false, String.Empty));

                // Efx
                Vector3 startPos = BaseObjectScript.thePlayerScript.defenseXpAnimSprite.transform.position;
                Vector3 targetPos = BaseObjectScript.theBoardScript.marker_startingSkill.transform.position;
                BaseObjectScript.theObjectsControllerScript.SpawnSkillActivationFX(startPos, targetPos, (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER, 0.3f, 0.3f, 0f);

                while (instantUseWindowActive == true)
                {
                    yield return new WaitForEndOfFrame();
                }
                // After the window closes, the menu slot is cleared and the tiles fade back in 0.2
                // seconds later.
                currentMenu = 0;
                yield return new WaitForSeconds(0.2f);
                BaseObjectScript.theBoardScript.FadeTilesIn();
            }
            // The pause button comes back whether or not the upgrade window opened, as long as the
            // level was running when this started.
            BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
        }
    }

    public IEnumerator ComputeDestroyWindow()
    {
        // Polls both flags every frame. currentMenu is reset only when both are false, so closing
        // one window type while the other is still open keeps the menu slot.
        while (destroy3x3WindowActive == true || destroyRowWindowActive == true)
        {
            yield return new WaitForEndOfFrame();
        }
        currentMenu = 0;
    }

    public void CloseDestroyWindow()
    {
        // Both flags are cleared first, so a waiting ComputeDestroyWindow ends on its next frame.
        // The window hidden is whichever MenuSet-tagged object FindGameObjectWithTag returns,
        // played with menu_hide_down_kill.
        destroy3x3WindowActive = false;
        destroyRowWindowActive = false;
        BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
        BaseObjectScript.theBoardScript.RevealSkillContainer();
        GameObject menu = GameObject.FindGameObjectWithTag("MenuSet");
        if (menu != null)
        {
            MenuSetScript_DR menuScript = menu.GetComponent<MenuSetScript_DR>();
            if (menuScript != null && menuScript.animation != null)
            {
                menuScript.HideAndDisable("menu_hide_down_kill");
            }
        }
    }
    
    public void CloseStoryWindow()
    {
        // The pause button returns only if the level has not ended, since after a victory the
        // story is followed by the end screen.
        if (BaseObjectScript.thePlayerScript.levelEnded == false)
        {
            BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
        }
        GameObject menu = GameObject.Find("MenuSet_Story");
        if (menu != null)
        {
            MenuSetScript_DR menuScript = menu.GetComponent<MenuSetScript_DR>();
            if (menuScript != null && menuScript.animation != null)
            {
                menuScript.HideAndDisable("menu_hide_left_kill");
            }
        }

        // Clearing the flag last releases StartNewGame or LevelFinished, which poll it every
        // frame.
        storyInProgress = false;
    }

    // --------------------
    //  Startup and Update
    // --------------------
    protected override void Start()
    {
        // The parent's Start runs before the checks below.
        base.Start();
        Application.targetFrameRate = 60;

		// A width-to-height ratio of about 0.75 marks a 3:4 portrait screen: 768 / 1024 = 0.75.
		// The 0.74 to 0.76 window absorbs rounding in the ratio.
		float ratio = (float)Screen.width / Screen.height;
		if (ratio >= 0.74f && ratio <= 0.76f)
		{
			is3x4Ratio = true;
		}
		else
		{
			is3x4Ratio = false;
		}

		// The tutorial is never left locked, and both endless modes are stored as FINISHED, so all
		// three are open from the first launch.
		if (P31Prefs.getInt ("level" + (int)levelEnum.TUTORIAL_A) == (int)levelStatusEnum.LOCKED) 	{ P31Prefs.setInt ("level" + (int)levelEnum.TUTORIAL_A, (int)levelStatusEnum.UNLOCKED); }

		if (P31Prefs.getInt ("level" + (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT) == (int)levelStatusEnum.LOCKED) 	{ P31Prefs.setInt ("level" + (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT, (int)levelStatusEnum.FINISHED); }
		if (P31Prefs.getInt ("level" + (int)levelEnum.ENDLESS_POINTS) == (int)levelStatusEnum.LOCKED) 	{ P31Prefs.setInt ("level" + (int)levelEnum.ENDLESS_POINTS, (int)levelStatusEnum.FINISHED); }

		// Compute the currentEnemyNum
		// get the current enemy being fought

		currentEnemyNum = 0;
		// Scans stored levels 1 to 42 for the first one marked NEWLYUNLOCKED and maps its index to
		// an enemy, using the first level of each series as thresholds. The loop stops at the
		// first match and leaves 0 if there is none.
		for (int i = 1; i < 43; i++)
		{
			if(P31Prefs.getInt("level" + i) == (int)levelStatusEnum.NEWLYUNLOCKED)
			{
				if(i >= (int)levelEnum.FINALE_A)
				{
					currentEnemyNum = 6;
				}
				else if(i >= (int)levelEnum.FIVE_A)
				{

					currentEnemyNum = 5;
				}
				else if(i >= (int)levelEnum.FOUR_A)
				{
					currentEnemyNum = 4;
				}
				else if(i >= (int)levelEnum.THREE_A)
				{
					currentEnemyNum = 3;
				}
				else if(i >= (int)levelEnum.TWO_A)
				{
					currentEnemyNum = 2;
				}
				else
				{
					currentEnemyNum = 1;
				}
				break;
			}
		}

		// Guards against a second run of the loader.
		if(loadStarted == false)
		{
			StartCoroutine(LoadStarterObjects());
		}

        // The intro menu appears after a one-second delay, while the state moves to MAIN_MENU at
        // once.
        StartCoroutine(LoadMenu((int)menuEnum.INTRO, 1.0f));
        BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.MAIN_MENU);  // This must be stopped for the IMEI printout giving it time to boot up.

        InitScanLines();

        // The ad SDK is set up and an interstitial cached only when ads are on; ShowChartboost
        // checks ShowAds again before showing it.
        if (ShowAds())
        {
            ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
            ChartboostAndroid.cacheInterstitial("wargames");
        }
	}
	
	protected override void LateUpdate ()
	{
		base.LateUpdate();

		// Counts the pause debounce down by the frame's time delta.
		if(pauseCounter > 0.0f){
			pauseCounter -= GetTimeDelta();
		}
        // Time scale and music pitch are reapplied every frame.
        BaseObjectScript.theMainScript.SetTimeScale();
        BaseObjectScript.theMainScript.SetMusicPitch();
        // Pause Menu DR

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // Escape or the Android menu key toggles pause, unless the board tiles are locked or
            // the debounce is still running. In MAIN_GAME it kills open menus, queues the pause
            // menu after 0.75 seconds and pauses at once. When the pause menu is current, it hides
            // the first MenuSet found, through its root object's script, and resumes.
            if (!BaseObjectScript.theBoardScript.GetTilesLocked() && pauseCounter <= 0.0f)
            {
                if (BaseObjectScript.theMainScript.gameState == (int)GAMESTATE.MAIN_GAME)
                {
                    KillAllMenuSets();
                    StartCoroutine(LoadMenu((int)menuEnum.PAUSED, 0.75f));
                    BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
                    SetGamePaused(true);
                }
                else if (currentMenu == (int)menuEnum.PAUSED)
                {
                    GameObject menu = GameObject.FindGameObjectWithTag("MenuSet");
                    if (menu != null)
                    {
                        GameObject parent = GetRootParentObj(menu);
                        MenuSetScript_DR menuScript = parent.GetComponent<MenuSetScript_DR>();
                        if (menu != null)
                        {
                            menuScript.HideAndDisable("menu_hide_up_kill");
                            SetGamePaused(false);
                            BaseObjectScript.theBoardScript.FadeTilesIn();
                            BaseObjectScript.theBoardScript.RevealSkillContainer();
                        }
                    }
                }
            }
        }

        // Back Menu DR
        if (Input.GetKeyDown(KeyCode.Escape) && IsAnyMenuActive())
        {
            // Runs on the same Escape press after the pause handling above, so it sees currentMenu
            // as that handling left it.
            ComputeEscapeKey();
        }


        // Advances the timers only once per frame, using the inherited per-frame delta.
        if (lastFrameNum != Time.frameCount)
        {
            // Adding twice the delta makes this phase wrap every half second. Subtracting 1
            // instead of zeroing keeps the overshoot: a phase of 0.98 with a 0.017-second frame
            // becomes 1.014 and wraps to 0.014.
            halfSecondCurveTimer += (timeDelta * 2.0f);
            if (halfSecondCurveTimer > 1.0f)
            {
                halfSecondCurveTimer--;
                BaseObjectScript.theBoardScript.IncrementCurrentPulsingSkill();
            }

            oneSecondCurveTimer += timeDelta;
            if (oneSecondCurveTimer > 1.0f)
            {
                oneSecondCurveTimer--;
            }

            twoSecondCurveTimer += (timeDelta * 0.5f);
            if (twoSecondCurveTimer > 1.0f)
            {
                twoSecondCurveTimer--;
            }
        }
        lastFrameNum = Time.frameCount;
    }

    private void ComputeEscapeKey()
    {
        // Only menus whose animation has stopped are considered, so a menu sliding in or out is
        // skipped. For each one, a first pass looks for a clickable Back, Exit or Quit button and
        // a second pass for Cancel or Prev. The first match is activated as if tapped, and the
        // search ends.
        GameObject[] menus = GameObject.FindGameObjectsWithTag("MenuSet");

        foreach (GameObject menu in menus)
        {
            if (menu != null && menu.animation != null && menu.animation.isPlaying == false)
            {
                Clickable[] children = menu.GetComponentsInChildren<Clickable>();
                if (children != null)
                {
                    // 1st time through the menu, look for a back/exit/quit button
                    foreach (Clickable child in children)
                    {
                        if (child != null)
                        {
                            if (child.name == "button_Back" || child.name == "button_Exit" || child.name == "button_Quit")
                            {
                                if (child.isClickable == true)
                                {
                                    child.Activate();
                                    return;
                                }
                            }
                        }
                    }

                    // 2nd time through the menu, look for a cancel button
                    foreach (Clickable child in children)
                    {
                        if (child != null)
                        {
                            if (child.name == "button_Cancel" || child.name == "button_Prev")
                            {
                                if (child.isClickable == true)
                                {
                                    child.Activate();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        return;
    }

    void OpenQuitMenu()
    {
    }

    void CloseQuitMenu()
    {
    }

    void QuitApplication()
	{
		Application.Quit();
	}

    void UnlockNextLevelCheat()
    {
    }
    
    void UnlockLevelsCheat(bool giveBonus)
    {
    }
    
    void LockLevelsCheat(bool doFullDelete)
    {
        // With doFullDelete, every PlayerPrefs key is removed; otherwise level slots 0 to 45 are
        // set to LOCKED. Either way, level 0 and both endless levels are then reopened as
        // UNLOCKED.
        BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.EXPLODE, true);
        if (doFullDelete)
        {
            PlayerPrefs.DeleteAll();
        }
        else
        {
            for (int i = 0; i < 46; i++)
            {
                P31Prefs.setInt("level" + i, (int)levelStatusEnum.LOCKED);
            }
        }

        if (P31Prefs.getInt("level" + 0) == (int)levelStatusEnum.LOCKED) 		{ P31Prefs.setInt ("level" + 0, (int)levelStatusEnum.UNLOCKED);         }
        if (P31Prefs.getInt("level" + (int)levelEnum.ENDLESS_POINTS) == (int)levelStatusEnum.LOCKED) { P31Prefs.setInt("level" + (int)levelEnum.ENDLESS_POINTS, (int)levelStatusEnum.UNLOCKED); }
        if (P31Prefs.getInt("level" + (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT) == (int)levelStatusEnum.LOCKED) 		{ P31Prefs.setInt("level" + (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT, (int)levelStatusEnum.UNLOCKED); }
    }

    IEnumerator LoadStarterObjects()
	{
        loadStarted = true;

        // LoadIAP is started by name and not waited on, so doneLoading does not wait for the
        // purchase scene.
        StartCoroutine ("LoadIAP");
        yield return new WaitForSeconds(0.0f);

        doneLoading = true;
	}

	// Loads the scene that handles the In-App Purchases
	IEnumerator LoadIAP()
	{
		// The purchase scene is loaded additively, keeping the current scene, and billing is
		// initialised only after that load completes. iapLoaded is set last and stops a second
		// load and init.
		if(iapLoaded == false)
		{
            AsyncOperation async = Application.LoadLevelAdditiveAsync ("Dragon_Scene_GooglePlay_IAP");
            yield return async;
			GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
			iapLoaded = true;
		}
        yield return null;
	}

	private void ComputeStats()
	{
	}

	private void ComputeCurrentEnemyNum()
	{
		// Maps currentLevelNum to its enemy by the first and last level of each series. A level
		// inside none of the ranges leaves currentEnemyNum as it was.
		if (currentLevelNum == (int)levelEnum.TUTORIAL_A){ currentEnemyNum = 0; }
		else if (currentLevelNum >= (int)levelEnum.ONE_A && currentLevelNum <= (int)levelEnum.ONE_END){ currentEnemyNum = 1; }
		else if (currentLevelNum >= (int)levelEnum.TWO_A && currentLevelNum <= (int)levelEnum.TWO_END){ currentEnemyNum = 2; }
		else if (currentLevelNum >= (int)levelEnum.THREE_A && currentLevelNum <= (int)levelEnum.THREE_END){ currentEnemyNum = 3; }
		else if (currentLevelNum >= (int)levelEnum.FOUR_A && currentLevelNum <= (int)levelEnum.FOUR_END){ currentEnemyNum = 4; }
		else if (currentLevelNum >= (int)levelEnum.FIVE_A && currentLevelNum <= (int)levelEnum.FIVE_END){ currentEnemyNum = 5; }
		else if (currentLevelNum >= (int)levelEnum.FINALE_A){ currentEnemyNum = 6; }
	}

    IEnumerator StartNewGame(int levelNum, bool fromPreviousLevel)
    {
        // The window flags and the high-score marker are reset first, so those flags do not carry
        // over from the previous round.
        currentLevelNum = levelNum;
        Debug.Log("*_*_*   theHudScript.StartNewGame() Level: " + currentLevelNum + "   *_*_*", gameObject);
        drawDebugWindow = false;
        instantUseWindowActive = false;
        destroyRowWindowActive = false;
        lastScoreWasAHighScore = false;

        // After one frame, the level's opening story, if any, is shown, and setup halts until
        // CloseStoryWindow clears storyInProgress.
        yield return new WaitForEndOfFrame();
        SetupStoryElementForStartOfLevel();

        while (storyInProgress)
        {
            yield return new WaitForEndOfFrame();
        }

        // ResetAllObjects is awaited, so the new game starts on reset objects. The state then
        // steps through NEW_GAME before MAIN_GAME.
        yield return StartCoroutine(BaseObjectScript.theObjectsControllerScript.ResetAllObjects());
        yield return new WaitForSeconds(0.05f);
        BaseObjectScript.theObjectsControllerScript.StartNewGame();
        BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.NEW_GAME);
        BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.MAIN_GAME);

        currentMenu = 0;    // Clear the current menu as we have set everything up to start the match.
        nextMenu = 0;
        currentButtonSet = 0;

        // SetGamePaused(false) also shows the globe and the pause button and starts the one-second
        // pause debounce.
        SetGamePaused(false);
        BaseObjectScript.theCameraScript.SetCamerasEnabled(true);
        yield return new WaitForSeconds(0.15f);
        ShowBeginBattleBanner();
        // For endless modes the level number is stored in challenge_in_progress. LevelFinished,
        // the replay button and button_Begin set it back to 0.
        switch (currentLevelNum)
        {
            case (int)levelEnum.ENDLESS_POINTS:
            case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                P31Prefs.setInt("challenge_in_progress", currentLevelNum); break;
        }

        yield return null;
    }

    private void DoHelpScreen()
	{
		if(helpMenu > 10)
		{
			Debug.Log("Getting rid of an error: helpMenu");
		}
	}

	public void ShowMegaMissileBanner()
	{
		string bannerMessage = "Warning!";

		bannerMessage += ("\nMega Missile");

		BaseObjectScript.theHudScript.AddFloatingText(bannerMessage, new Vector3(0.0f, -1.0f, 0.0f), 17, 0.85f);
		// The SetLastFloatingText calls style the text added just before, so they must follow
		// AddFloatingText with nothing added in between; every banner method keeps that order.
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3.0f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(1.0f, 0.2f, 0.1f), Color.white);
	}

	public void ShowEnemyOffensivePowerupBanner()
	{
		string bannerMessage = "Incoming!";

		bannerMessage += ("\nSuper Missile");

		BaseObjectScript.theHudScript.AddFloatingText(bannerMessage, new Vector3(0.0f, 1.0f, 0.0f), 17, 0.75f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3.0f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(1.0f, 0.2f, 0.1f), Color.white);
	}

	public void ShowEnemyDefensivePowerupBanner()
	{
		string bannerMessage = "Incoming!";

		bannerMessage += ("\nEnemy Tactic");

		BaseObjectScript.theHudScript.AddFloatingText(bannerMessage, new Vector3(0.0f, -1.0f, 0.0f), -17, 0.75f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3.0f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(0.2f, 0.75f, 0.9f), Color.white);
	}

	public void ShowNextEndlessEnemyBanner()
	{
		string bannerMessage = String.Empty;
		// A count of exactly 1 uses the singular wording.
		if(BaseObjectScript.theOpponentScript.GetCurrentChallengeLevel() == 1)
		{
			bannerMessage = BaseObjectScript.theOpponentScript.GetCurrentChallengeLevel() + "\nEnemy\nDestroyed";
		}
		else
		{
			bannerMessage = BaseObjectScript.theOpponentScript.GetCurrentChallengeLevel() + "\nEnemies\nDestroyed";
		}
		BaseObjectScript.theHudScript.AddFloatingText(bannerMessage, new Vector3(0.0f, -1.0f, 0.0f), 0, 0.75f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3.0f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(0.2f, 0.75f, 0.9f), Color.white);
	}

    public void ShowBeginBattleBanner()
    {
        string bannerMessage = String.Empty;

		// The tutorial gets no banner: its message stays empty, which skips the display block
		// below.
		if(currentLevelNum == (int)levelEnum.TUTORIAL_A)
		{
		}
		else if(currentLevelNum == (int)levelEnum.ENDLESS_POINTS || currentLevelNum == (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT)
		{
			bannerMessage = "Ready\nPlayer\nOne";
		}
		else
		{
	        bannerMessage = "Level " + GetHyphenatedLevelName();
	        bannerMessage += ("\nBegin Battle!");
		}

        if (bannerMessage != String.Empty)
        {
            BaseObjectScript.theHudScript.AddFloatingText(bannerMessage, new Vector3(0.0f, -0.75f, 0.0f), 0, 0.95f);
            BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
            BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.9f));
            BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(0.2f, 0.9f, 0.5f), Color.white);
        }
    }

    public void ShowWinBanner(int num)
	{
		// The finale shows no win banner.
		if (currentLevelNum != (int)levelEnum.FINALE_A)
		{
            BaseObjectScript.theHudScript.AddFloatingText("You Win!", new Vector3(0.0f, -0.5f, 0.0f), 0, 1.0f);
            BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
            BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.5f));
            BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.green, Color.white);
		}
	}
	
	public void ShowLoseBanner(int num)
	{
		// Endless modes end with "Game Over!", story levels with "You Failed!"; both get the same
		// lifetime, speed and colours.
		if(IsEndlessLevel())
		{
			AddFloatingText("Game Over!", new Vector3(0.0f, -0.5f, 0.0f), 0, 1.0f);
		}
		else
		{
			AddFloatingText("You Failed!", new Vector3(0.0f, -0.5f, 0.0f), 0, 1.0f);
		}
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.5f));
		
		SetLastFloatingTextGradients(Color.red, Color.white);
	}
	
	public string GetHyphenatedLevelName()
	{
		// The enemy part comes from currentEnemyNum and the stage from the level index. Each
		// series has 8 levels starting at level 2, so with currentEnemyNum 2, level 11 gives (11 -
		// 2) % 8 + 1 = 2 and the name "2-2".
		if(currentLevelNum == (int)levelEnum.TUTORIAL_A){ return "0-1"; }
		if(currentLevelNum == (int)levelEnum.FINALE_A){ return "6-1"; }
		return GetCurrentEnemyNum() + "-" + ((currentLevelNum - 2) % 8 + 1);
	}

	public string GetEndlessLevelName()
	{
		return "Endless Mode";
	}

    private void DisplayObjective()
    {
    }

    public void SetGamePaused(bool paused)
    {
        // Ignored while the debounce runs, so a second call within one second of the last change
        // does nothing. Pausing enters PAUSED and marks the pause menu current; resuming clears
        // the menu slot and steps through RESUME_GAME to MAIN_GAME.
        if (IsGameEnding() == false && pauseCounter <= 0.0f)
        {
            if (paused)
            {
                BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.PAUSED);
				currentMenu = (int)menuEnum.PAUSED;
				currentButtonSet = (int)menuEnum.PAUSED;
                drawDebugWindow = paused;
                BaseObjectScript.theObjectsControllerScript.theGlobeObj.HideGlobe();
                BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
            }
            else if (!paused)
            {
				currentMenu = 0;
                BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.RESUME_GAME);
                BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.MAIN_GAME);
                drawDebugWindow = paused;
                BaseObjectScript.theObjectsControllerScript.theGlobeObj.RevealGlobe();
                BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
            }
            // Every accepted change restarts the one-second debounce.
            pauseCounter = 1.0f;
        }
    }

    public int GetChainLengthBonusRamAmount()
    {
        // The bonus depends on the longest chain of the round, in strict tiers: 11 to 15 gives 10,
        // 16 to 20 gives 20, 21 to 25 gives 35, 26 to 30 gives 50, above 30 gives 75, and 10 or
        // less gives 0. The RAM doubler doubles it, so a chain of 18 gives 20, or 40 with the
        // doubler.
        int ramAmount = 0;
        if (BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 30)
        {
            ramAmount = 75;
        }
        else if (BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 25)
        {
            ramAmount = 50;
        }
        else if (BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 20)
        {
            ramAmount = 35;
        }
        else if (BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 15)
        {
            ramAmount = 20;
        }
        else if (BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 10)
        {
            ramAmount = 10;
        }

        if (P31Prefs.getInt("ram_doubler") == 1)
        {
            ramAmount *= 2;
        }

        return ramAmount;
    }

    // Every time we come to the levelEnd menu, figure out how much ram to award the player
    private int SetRamAmountGainedForCurrentLevel()
    {
        // Endless: a random 1 to 10 plus 15 per point of challenge score, or 20 per point from a
        // score of 10, then cut to 90% and clamped to 1..99999. A score of 12 with a roll of 5
        // gives (5 + 240) * 0.9 = 220.
        int ramAmount = 0;
        if (IsEndlessLevel())
        {
            // Higher multiplier for each round
            if (BaseObjectScript.theOpponentScript.GetChallengeLevelScore() >= 10)
            {
                ramAmount = UnityEngine.Random.Range(1, 11) + (BaseObjectScript.theOpponentScript.GetChallengeLevelScore() * 20);
            }
            else
            {
                ramAmount = UnityEngine.Random.Range(1, 11) + (BaseObjectScript.theOpponentScript.GetChallengeLevelScore() * 15);
            }

            ramAmount = (int)(ramAmount * 0.9f);
            ramAmount = Mathf.Clamp(ramAmount, 1, 99999);
        }
        else
        {
			// Story levels: 50 plus 25 for every full 4 level indices, cut to 85% and raised to at
			// least 100. Level 20 gives 50 + 5 * 25 = 175, then 148; level 10 gives 85, which is
			// raised to 100.
			ramAmount = 50 + ((currentLevelNum / 4) * 25);
            ramAmount = (int)(ramAmount * 0.85f);
			ramAmount = Mathf.Clamp(ramAmount, 100, 99999);
        }
        if (!IsEndlessLevel())
        {
            // A loss keeps a fifth, so 148 becomes 29, and HARD or above scales the result by the
            // difficulty modifier. Both apply after the clamp, so story results can fall below
            // 100.
            if (!levelWon)
            {
                ramAmount /= 5;
            }
            if (BaseObjectScript.theMainScript.difficulty >= (int)difficultyEnum.HARD)
            {
                ramAmount = (int)(BaseObjectScript.theMainScript.GetDifficultyModifier() * ramAmount);
            }
        }

        // The doubler doubles the final figure, which is cached for
        // GetRamAmountGainedForCurrentLevel.
        if (P31Prefs.getInt("ram_doubler") == 1)
        {
            ramAmount *= 2;
        }

        ramAmountGainedForCurrentLevel = ramAmount;

        return ramAmount;
    }

    public int GetRamAmountGainedForCurrentLevel()
    {
        return ramAmountGainedForCurrentLevel;
    }

    public IEnumerator LevelFinished(bool victory)
    {
        bool earnedNewAwardType = false;
        // Compared before any state changes: only a score strictly above the stored high_score for
        // this level counts as new.
        bool newHighScoreAchieved = BaseObjectScript.theOpponentScript.GetChallengeLevelScore() > P31Prefs.getInt("high_score" + currentLevelNum) ? true : false;
        lastScoreWasAHighScore = newHighScoreAchieved;
        levelWon = victory;

        BaseObjectScript.theBoardScript.LevelFinished();

        firstTimeBeatingLevel = false;
        // True only for a story-level victory whose stored status is still below FINISHED; this is
        // read here, before the award step below can raise it.
        if (victory && !IsEndlessLevel() && P31Prefs.getInt("level" + currentLevelNum) < (int)levelStatusEnum.FINISHED)
        {
            firstTimeBeatingLevel = true;
        }

        // Total = base + chain bonus, plus the base again on a first win and a tenth of it at full
        // health; the bonus-credits mod then adds its percentage with integer division. Base 148,
        // chain 20, first win and full health give 148 + 20 + 148 + 14 = 330, and a mod power of
        // 10 adds 33 for 363.
        SetRamAmountGainedForCurrentLevel();
        int totalRamEarned = GetRamAmountGainedForCurrentLevel() + GetChainLengthBonusRamAmount();
        if (firstTimeBeatingLevel)
        {
            totalRamEarned += GetRamAmountGainedForCurrentLevel();
        }
        if (BaseObjectScript.thePlayerScript.GetHealth() >= BaseObjectScript.thePlayerScript.GetHealthMax())
        {
            totalRamEarned += BaseObjectScript.theHudScript.GetRamAmountGainedForCurrentLevel() / 10;
        }

        // If CreditBonus Mod is active, grab that reward now
        if (BaseObjectScript.thePlayerScript.IsModActive((int)modTypeEnum.BONUS_CREDITS))
        {
            totalRamEarned += totalRamEarned * BaseObjectScript.miscFuncs.GetModPower((int)modTypeEnum.BONUS_CREDITS) / 100;
        }

        BaseObjectScript.thePlayerScript.GiveRam(totalRamEarned);

        if (victory)
        {
            // The RAM is granted before the end-of-level story, and the award step waits until
            // that story is closed.
            SetupStoryElementForEndOfLevel();
            while (storyInProgress)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        // Determine the level award type to notate progress
        if (victory)
        {
            ComputeStats();

            // Award tiers are checked from best to worst: no damage on HARD or above gives MASTER,
            // full health on NORMAL or above gives GOLD, at least 80% health gives SILVER, and
            // anything else gives BRONZE.
            AwardEndOfLevelAchievements(currentLevelNum, false);
            // The cast keeps the ratio fractional, so 80 of 100 health gives 0.8 and earns SILVER;
            // integer division would give 0 for anything below full health.
            float healthPercent = (float)BaseObjectScript.thePlayerScript.GetHealth() / BaseObjectScript.thePlayerScript.GetHealthMax();
            if (BaseObjectScript.thePlayerScript.GetDamageTakenFromCurrentBattle() <= 0
                && BaseObjectScript.theMainScript.difficulty >= (int)difficultyEnum.HARD)
            {
                lastLevelAwardType = (int)levelStatusEnum.FINISHED_MASTER;
            }
            else if (BaseObjectScript.thePlayerScript.GetHealth() >= BaseObjectScript.thePlayerScript.GetHealthMax()
                && BaseObjectScript.theMainScript.difficulty >= (int)difficultyEnum.NORMAL)
            {
                lastLevelAwardType = (int)levelStatusEnum.FINISHED_GOLD;
            }
            else if (healthPercent >= 0.8f)
            {
                lastLevelAwardType = (int)levelStatusEnum.FINISHED_SILVER;
            }
            else
            {
                lastLevelAwardType = (int)levelStatusEnum.FINISHED_BRONZE;
            }

            // The stored status is replaced only by a larger value, so a bronze replay does not
            // lower an earlier gold.
            if (P31Prefs.getInt("level" + currentLevelNum) < lastLevelAwardType)
            {
                P31Prefs.setInt("level" + currentLevelNum, lastLevelAwardType);
                earnedNewAwardType = true;
            }

            // Values 0 to 49 name a mod, and 101 to 199 name a skill offset by 101, so 105 unlocks
            // skill 4. Anything else, including -1, unlocks nothing, and an item already at level
            // 1 or more is left as it is.
            int itemNum = BaseObjectScript.miscFuncs.GetNewItemUnlock();
            if (itemNum > -1 && itemNum < 50)
            {
                if (P31Prefs.getInt("modLevels" + itemNum) < 1)
                {
                    BaseObjectScript.thePlayerScript.UnlockMod(itemNum, true);
                }
            }
            else if (itemNum > 100 && itemNum < 200)
            {
                itemNum -= 101;
                if (P31Prefs.getInt("skillLevels" + itemNum) < 1)
                {
                    BaseObjectScript.thePlayerScript.UnlockSkill(itemNum, true);
                }
            }

            // Story victories mark the next level index NEWLYUNLOCKED only if it is still LOCKED,
            // so a replay does not downgrade a next level that is already finished; endless modes
            // unlock nothing.
            switch (currentLevelNum)
            {
                case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                case (int)levelEnum.ENDLESS_POINTS:
                    break;
                default:
                    if (P31Prefs.getInt("level" + (currentLevelNum + 1)) == (int)levelStatusEnum.LOCKED)
                    {
                        P31Prefs.setInt("level" + (currentLevelNum + 1), (int)levelStatusEnum.NEWLYUNLOCKED);//will be 1
                    }
                    break;
            }
        }
        else
        {
            lastLevelAwardType = 0;
        }

        // Endless runs save a new high score and clear challenge_in_progress, so the run is no
        // longer marked as in progress.
        if ( IsEndlessLevel() )
        {
			switch( currentLevelNum )
			{
			case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
			case (int)levelEnum.ENDLESS_POINTS:
			{
				if( newHighScoreAchieved )
				{
					P31Prefs.setInt("high_score" + currentLevelNum, BaseObjectScript.theOpponentScript.GetChallengeLevelScore());
				}
			}
			break;
			}
            P31Prefs.setInt("challenge_in_progress", 0);
        }

        // Stats are saved and flushed to disk before the end screen is queued.
        BaseObjectScript.thePlayerScript.SavePlayerStats();
        PlayerPrefs.Save();

        BaseObjectScript.theMainScript.GoToState((int)GAMESTATE.MAIN_MENU);
        // currentMenu becomes END_SCREEN now, two seconds before LoadMenu spawns it, so
        // IsOnEndScreen and IsAnyMenuActive are already true during the wait.
        currentMenu = (int)menuEnum.END_SCREEN;
        currentButtonSet = currentMenu;    // for back button spot

        StartCoroutine(LoadMenu((int)menuEnum.END_SCREEN, 2.0f));
        BaseObjectScript.theObjectsControllerScript.theGlobeObj.ResetGlobeColor();
        endScreenClicked = false;

        // The level-finished music starts and a 7-second fade-out of the current music begins.
        BaseObjectScript.theMainScript.PlayLevelFinishedMusic();
        BaseObjectScript.theMainScript.StartFadingOutCurrentMusic(7.0f);

        yield return null;
    }

    private void AwardEndOfLevelAchievements(int levelNum, bool perfectBonus)
    {
        if (!BaseObjectScript.theAchievementScript)
        {
            return;
        }

        switch (levelNum)
        {
			case (int)levelEnum.TUTORIAL_A:
				break;
        }
    }

    public void ShowChartboost()
    {
        // Shows the interstitial cached in Start, only while ads are on.
        if (ShowAds())
        {
            ChartboostAndroid.showInterstitial("wargames");
        }
    }

    private void PlayButtonClickSound()
    {
        // Pitch varies between 0.95 and 1.05, so repeated taps do not sound identical.
        BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.HUD_TAP, UnityEngine.Random.Range(0.95f, 1.05f));
    }

	protected override void DrawDebug ()
	{
	}

    private GameObject GetRootParentObj(GameObject obj)
    {
        // Walks up the transform hierarchy to its top. The click handlers look for
        // MenuSetScript_DR on that root, since buttons are nested inside their menu set.
        if (obj == null)
        {
            return null;
        }

        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
        }
        return obj;
    }

    private void ToggleScanLines()
    {
        // Flips and saves the setting only when the overlay exists.
        if (scanLineContainer != null)
        {
            scanlinesOn = !scanlinesOn;
            scanLineContainer.SetActive(scanlinesOn);
            if (scanlinesOn)
            {
                PlayerPrefs.SetInt("scanlines", 1);
            }
            else
            {
                PlayerPrefs.SetInt("scanlines", 0);
            }
        }
    }

    private void InitScanLines()
    {
        // Only a saved 1 turns the lines on. PlayerPrefs.GetInt reads an unset key as 0, so the
        // lines start off until the player toggles them on.
        scanlinesOn = PlayerPrefs.GetInt("scanlines") == 1 ? true : false;
        if (scanLineContainer != null)
        {
            scanLineContainer.SetActive(scanlinesOn); 
        }
    }

    private void KillAllMenuSets()
    {
        // Menus already in mid-animation are skipped; the others play menu_hide_down_kill.
        // Clearing the window flags ends any ComputeUpgrades or ComputeDestroyWindow wait, and the
        // board's pending destroy action is cancelled.
        GameObject[] menus = GameObject.FindGameObjectsWithTag("MenuSet");

        foreach (GameObject menu in menus)
        {
            if (menu != null && menu.animation != null && menu.animation.isPlaying == false)
            {
                menu.animation.Play("menu_hide_down_kill");
            }
        }

        destroy3x3WindowActive = false;
        destroyRowWindowActive = false;
        instantUseWindowActive = false;
        BaseObjectScript.theBoardScript.CancelDestroyAction();
    }

    // returns TRUE if a sound should be played
    public override bool ComputeClickableActivation(GameObject obj)
    {
        // Returns true when the click did something, which plays the tap sound; false plays the
        // error sound. The exceptions are the two early returns below, which play no sound.
        bool returnValue = false;
        // Most cases below call menuScript without checking it, so they need the button to sit
        // under a root that carries MenuSetScript_DR.
        GameObject parent = GetRootParentObj(obj);
        MenuSetScript_DR menuScript = parent.GetComponent<MenuSetScript_DR>();
        MenuOptionScript_DR menuOptionScript = obj.GetComponent<MenuOptionScript_DR>();
        Clickable clickScript = obj.GetComponent<Clickable>();
        String menuSetName = String.Empty;

        if (menuScript != null)
        {
            menuSetName = menuScript.name;
            // A menu set that blocks clicks swallows the click with no sound.
            if (menuScript.allowButtonClicks == false)
            {
                Debug.Log("MenuSet allowButtonClicks is false so this button click is not allowed");
                return false;
            }
        }
        // Menu options are routed by tag, and every level button by its shared prefix, so a button
        // named button_Level12 reaches the button_Level case.
        String myOriginalName = obj.tag == ("MenuOption") ? "button_MenuOption" : obj.name;
        if (obj.name.Contains("button_Level"))
        {
            myOriginalName = "button_Level";
        }

        // While the doubler popup is up, only the popup's Exit and doubler buttons pass. Any other
        // button, in any menu set, is swallowed with no sound.
        if (showRamDoublerPopup && (!menuSetName.Contains("MenuSet_IAPPopup")
            || !(myOriginalName.Contains("button_Exit") || myOriginalName.Contains("button_IAP_DOUBLER"))))
        {
            return false;
        }


        switch (myOriginalName)
        {
			// --------- MENUS ----------
			case "button_Play":
				menuScript.HideAndDisable("menu_hide_up_kill");
				// Once the tutorial is finished, Play opens level select; before that, it goes
				// straight into the tutorial.
				if(P31Prefs.getInt("level" + (int)levelEnum.TUTORIAL_A) >= (int)levelStatusEnum.FINISHED)
				{
					StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_STORY_A, 0.4f));
				}
				else
				{
					BaseObjectScript.theCameraScript.HideMonitor();
					StartCoroutine(StartNewGame((int)levelEnum.TUTORIAL_A, false));
				}
				returnValue = true;
				break;
			case "button_Challenges":
				menuScript.HideAndDisable("menu_hide_up_kill");
                // Challenges default to the equipped endless mode until button_Begin or
                // button_ContinueGame act on it.
                nextLevelToStart = (int)levelEnum.ENDLESS_POINTS;
				StartCoroutine(LoadMenu ((int)menuEnum.LEVELSELECT_CHALLENGES, 0.4f));
				returnValue = true;
				break;
			case "button_GoToMain":
				menuScript.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.5f));
				BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_EXCELLENT);
				BaseObjectScript.theMainScript.StartMenuMusic();
				BaseObjectScript.thePlayerScript.InitPlayer();
				returnValue = true;
				break;
			case "button_Ready":
				menuScript.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_STORY_A, 0.4f));
				returnValue = true;
				break;
			case "button_ReplayLevel": 	// replay level

                menuScript.HideAndDisable("menu_hide_up_kill");
                // Replaying an endless level clears the in-progress marker first; StartNewGame
                // stores it again once the new run begins.
                if (IsEndlessLevel())
                {
                    P31Prefs.setInt("challenge_in_progress", 0);
                }
                StartCoroutine(StartNewGame(currentLevelNum, true));
                returnValue = true;
				break;
            case "button_Level":{
                ClickableLevelSelect_DR levelButton = obj.GetComponent<ClickableLevelSelect_DR>();
                if (levelButton != null)
                {
                    // Locked levels do nothing and return false. An unlocked level is stored in
                    // nextLevelToStart and leads to the tactics page of the stats screen.
                    if (P31Prefs.getInt("level" + levelButton.GetAssociatedLevelNum()) > (int)levelStatusEnum.LOCKED)
                    {
                        nextLevelToStart = levelButton.GetAssociatedLevelNum();
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.STATS, 1.5f));
                        ManageTactics();
                        BaseObjectScript.theCameraScript.HideMonitor();
                        returnValue = true;
                    }
                }
                break;
            }
            case "button_Begin": {
                // The equipped endless mode goes through the stats screen first, while the
                // no-equipment mode starts at once. Both clear the in-progress marker, so the run
                // starts fresh.
                switch (nextLevelToStart)
                {
				case (int)levelEnum.ENDLESS_POINTS:
                    menuScript.HideAndDisable("menu_hide_up_kill");
                    P31Prefs.setInt("challenge_in_progress", 0);
                    StartCoroutine(LoadMenu((int)menuEnum.STATS, 1.5f));
                    ManageTactics();
                    BaseObjectScript.theCameraScript.HideMonitor();
                    returnValue = true;
                    break;
				case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                    menuScript.HideAndDisable("menu_hide_up_kill");
                    P31Prefs.setInt("challenge_in_progress", 0);
                    BaseObjectScript.theCameraScript.HideMonitor();
                    StartCoroutine(StartNewGame(nextLevelToStart, true));
                    returnValue = true;
                    break;
                }
                break;
            }
            case "MenuSet_ChallengeSelect":                break;
            case "button_ContinueGame":{
                // Only the equipped endless mode can be continued, and it keeps
                // challenge_in_progress as stored.
                switch (nextLevelToStart)
                {
				case (int)levelEnum.ENDLESS_POINTS:
                    menuScript.HideAndDisable("menu_hide_up_kill");
                    BaseObjectScript.theCameraScript.HideMonitor();
                    StartCoroutine(StartNewGame(nextLevelToStart, true));
                    returnValue = true;
                    break;
				case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                    break;
                }
                break;
            }
            case "button_Challenge_HeavyForce":                break;
            case "button_Challenge_ScorchedEarth":                break;
            case "button_Difficulty":
                // Steps difficulty up by one through SetDifficulty, then relabels the button from
                // the resulting difficulty name.
                BaseObjectScript.theMainScript.SetDifficulty(BaseObjectScript.theMainScript.difficulty + 1);
                SetDifficultyButtonText(clickScript);
                returnValue = true;
                break;
            case "button_About":
                menuScript.HideAndDisable("menu_hide_up_kill");
                StartCoroutine(LoadMenu((int)menuEnum.ABOUT, 0.4f));
                BaseObjectScript.theObjectsControllerScript.theGlobeObj.RevealGlobe();
                BaseObjectScript.theCameraScript.HideMonitor();
                returnValue = true;
                break;
			case "button_Options":
				menuScript.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu((int)menuEnum.OPTIONS, 0.4f));
				returnValue = true;
				break;
			case "button_Music":
				BaseObjectScript.theMainScript.SetMusicEnabled(!BaseObjectScript.theMainScript.GetMusicEnabled());
				SetMusicButtonText(clickScript);
				returnValue = true;
				break;
			case "button_Music_Up":
				BaseObjectScript.theMainScript.SetMusicEnabled(true);
				BaseObjectScript.theMainScript.IncreaseMusicVolume();
				SetMusicButtonText(clickScript);
				returnValue = true;
				break;
			case "button_Music_Down":
				BaseObjectScript.theMainScript.DecreaseMusicVolume();
				// Lowering the volume turns music back on if it was off and the volume is still
				// above zero.
				if(BaseObjectScript.theMainScript.GetMusicEnabled() == false && BaseObjectScript.theMainScript.GetMusicVolume() > 0.0f)
				{
					BaseObjectScript.theMainScript.SetMusicEnabled(true);
				}
				SetMusicButtonText(clickScript);
				returnValue = true;
				break;
			case "button_Sound":
				BaseObjectScript.theMainScript.SetSoundEnabled(!BaseObjectScript.theMainScript.GetSoundEnabled());
				SetSoundButtonText(clickScript);
				returnValue = true;
				break;
			case "button_Sound_Up":
				BaseObjectScript.theMainScript.SetSoundEnabled(true);
				BaseObjectScript.theMainScript.IncreaseSoundVolume();
				SetSoundButtonText(clickScript);
				returnValue = true;
				break;
			case "button_Sound_Down":
				BaseObjectScript.theMainScript.DecreaseSoundVolume();
				if(BaseObjectScript.theMainScript.GetSoundEnabled() == false && BaseObjectScript.theMainScript.GetSoundVolume() > 0.0f)
				{
					BaseObjectScript.theMainScript.SetSoundEnabled(true);
				}
				SetSoundButtonText(clickScript);
				returnValue = true;
				break;

			case "button_Pause":
			case "button_Resume":
                // Ignored while tiles are locked. In MAIN_GAME this pauses the way the Escape key
                // does; otherwise, if any MenuSet exists, the clicked button's own menu is hidden
                // and play resumes.
                if (!BaseObjectScript.theBoardScript.GetTilesLocked())
                {
                    if (BaseObjectScript.theMainScript.gameState == (int)GAMESTATE.MAIN_GAME)
                    {
                        KillAllMenuSets();
                        StartCoroutine(LoadMenu((int)menuEnum.PAUSED, 0.75f));
                        BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
                        SetGamePaused(true);
                        returnValue = true;
                    }
                    else
                    {
                        GameObject menu = GameObject.FindGameObjectWithTag("MenuSet");
                        if (menu != null)
                        {
                            menuScript.HideAndDisable("menu_hide_up_kill");
                            SetGamePaused(false);
                            BaseObjectScript.theBoardScript.FadeTilesIn();
                            BaseObjectScript.theBoardScript.RevealSkillContainer();
                            returnValue = true;
                        }
                    }
                }
                break;

            case "button_Prev":
                switch (menuSetName)
                {
                    case "MenuSet_LevelSelect":
                        MenuSetScript_LevelSelect_DR levelScript = menuScript.GetComponent<MenuSetScript_LevelSelect_DR>();
                        // Steps back one enemy, stopping at 0, then rebuilds the level buttons and
                        // turns the globe.
                        currentEnemyNum--;
                        if (currentEnemyNum < 0)
                            currentEnemyNum = 0;
                        levelScript.StartCoroutine(levelScript.SetupLevelButtons());
                        levelScript.globeLevelSelectObj.RotateToEnemyCountry();
                        returnValue = true;
                        break;
                    case "MenuSet_Stats_Manager":
                        // On the tactics page, Prev returns to the level list the player came
                        // from, chosen by nextLevelToStart. On the mods page, it slides back to
                        // tactics.
                        if (IsASkillHighlighted())
                        {
                            menuScript.HideAndDisable("menu_hide_right_kill");

                            switch (nextLevelToStart)
                            {
                                case (int)levelEnum.ENDLESS_POINTS:
			                    case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                                    StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_CHALLENGES, 1.5f, false, "menu_show_right"));
                                    break;
                                default:
                                    StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_STORY_A, 1.5f, false, "menu_show_right"));
                                    break;
                            }

                            BaseObjectScript.theCameraScript.ShowMonitor();
                        }
                        else
                        {
                            menuScript.HideAndDisable("menu_hide_right_kill");
                            StartCoroutine(LoadMenu((int)menuEnum.STATS, 0.6f, false, "menu_show_left"));
                            ManageTactics();
                        }
                        returnValue = true;
                        break;
                    case "MenuSet_Tooltip":
                        MenuSetScript_Tooltip_DR tipMenu = menuScript.GetComponent<MenuSetScript_Tooltip_DR>();
                        tipMenu.ShowPrevTooltip();
                        returnValue = true;
                        break;
                }
                break;

            case "button_Next":
                switch (menuSetName)
                {
                    case "MenuSet_LevelSelect":
                        // Moves on only if the next enemy is unlocked, and the count stops at 6.
                        if (BaseObjectScript.theHudScript.IsEnemyUnlocked(currentEnemyNum + 1))
                        {
                            MenuSetScript_LevelSelect_DR levelScript = menuScript.GetComponent<MenuSetScript_LevelSelect_DR>();
                            currentEnemyNum++;
                            if (currentEnemyNum >= 7)
                            {
                                currentEnemyNum = 6;
                            }
                            levelScript.StartCoroutine(levelScript.SetupLevelButtons());
                            levelScript.globeLevelSelectObj.RotateToEnemyCountry();
                            returnValue = true;
                        }
                        break;
                    case "MenuSet_Stats_Manager":
                        menuScript.HideAndDisable("menu_hide_left_kill");
                        // zeroMods scans mod slots 0 to 12. With none owned, or when the mods page
                        // is already showing, Next starts the level; otherwise it opens the mods
                        // page and may show the doubler popup.
                        bool zeroMods = true;
                        for (int i = 0; i < 13; i++)
                        {
                            if (BaseObjectScript.thePlayerScript.GetModLevel(i) > 0)
                            {
                                zeroMods = false;
                                break;
                            }
                        }

                        if (IsAModHighlighted() || zeroMods)
                        {
                            StartCoroutine(StartNewGame(nextLevelToStart, false));
                        }
                        else
                        {
                            StartCoroutine(LoadMenu((int)menuEnum.STATS, 0.6f));
                            ManageMods();
                            PossiblyShowRamDoublerPopup();
                        }
                        returnValue = true;
                        break;
                    case "MenuSet_LevelEnd":
                        menuScript.HideAndDisable("menu_hide_up_kill");

                        // IsFinalLevelForEnemy must read the finished level before the increment.
                        // When that level closed an enemy's series and the next level is not the
                        // finale, Next returns to level select; otherwise it opens the stats
                        // screen for the next level.
                        bool finalLevelSeries = IsFinalLevelForEnemy();
                        currentLevelNum++;
                        ComputeCurrentEnemyNum();
                        nextLevelToStart = currentLevelNum;

                        BaseObjectScript.theMainScript.PauseAllMusic();
                        BaseObjectScript.theMainScript.StartMenuMusic();
                        BaseObjectScript.theObjectsControllerScript.HideObjects();

                        if (finalLevelSeries == true && currentLevelNum != (int)levelEnum.FINALE_A)
                        {
                            StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_STORY_A, 1.5f));
                            BaseObjectScript.theCameraScript.ShowMonitor();
                        }
                        else
                        {
                            StartCoroutine(LoadMenu((int)menuEnum.STATS, 1.75f));
                            ManageTactics();
                        }
                        returnValue = true;
                        break;
                    case "MenuSet_Tooltip":
                        MenuSetScript_Tooltip_DR tipMenu = menuScript.GetComponent<MenuSetScript_Tooltip_DR>();
                        tipMenu.ShowNextTooltip();
                        returnValue = true;
                        break;
                }
                break;

            case "button_Back":
            case "button_Exit":
            case "button_Quit":
                switch (menuSetName)
                {
                    case "MenuSet_Pause":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        // Leaving an endless run from the pause menu saves player, opponent and
                        // board state so it can be continued.
                        if (IsEndlessLevel())
                        {
                            BaseObjectScript.thePlayerScript.SavePlayerState();
                            BaseObjectScript.theOpponentScript.SaveOpponentState();
                            BaseObjectScript.theBoardScript.SaveBoardState();
                        }
                        BaseObjectScript.theObjectsControllerScript.HideObjects();
                        BaseObjectScript.theCameraScript.ShowMonitor();
                        BaseObjectScript.theBoardScript.tutorialManagerActive = false;
                        StartCoroutine(LoadMenu((int)menuEnum.MAIN, 1.5f));
                        returnValue = true;
                        break;
                    case "MenuSet_LevelEnd":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        switch (currentLevelNum)
                        {
                            case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
                            case (int)levelEnum.ENDLESS_POINTS:
                                StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_CHALLENGES, 1.5f));
                                break;
                            default:
                                StartCoroutine(LoadMenu((int)menuEnum.LEVELSELECT_STORY_A, 1.5f));
                                break;
                        }
                        BaseObjectScript.theObjectsControllerScript.HideObjects();
                        BaseObjectScript.theCameraScript.ShowMonitor();
                        BaseObjectScript.theMainScript.PauseAllMusic();
                        BaseObjectScript.theMainScript.StartMenuMusic();
                        returnValue = true;
                        break;
                    case "MenuSet_About":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.4f));
                        BaseObjectScript.theObjectsControllerScript.theGlobeObj.HideGlobe();
                        BaseObjectScript.theCameraScript.ShowMonitor();
                        returnValue = true;
                        break;
                    case "MenuSet_Stats":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.4f));
                        BaseObjectScript.theCameraScript.ShowMonitor();
                        returnValue = true;
                        break;
                    case "MenuSet_ChallengeSelect":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.4f));
                        returnValue = true;
                        break;
                    case "MenuSet_LevelSelect":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.4f));
                        returnValue = true;
                        break;
                    case "MenuSet_Options":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        // Options opened from the pause menu return to it; otherwise they return
                        // to the main menu.
                        if (BaseObjectScript.theMainScript.gameState == (int)GAMESTATE.PAUSED)
                        {
                            StartCoroutine(LoadMenu((int)menuEnum.PAUSED, 0.4f));
                        }
                        else
                        {
                            StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.4f));
                        }
                        returnValue = true;
                        break;
                    case "MenuSet_Destroy":
                        // Closes the destroy window and cancels the board's pending destroy
                        // action.
                        CloseDestroyWindow();
                        BaseObjectScript.theBoardScript.CancelDestroyAction();
                        returnValue = true;
                        break;
                    case "MenuSet_Tooltip":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        MenuSetScript_Tooltip_DR tipMenu = menuScript.GetComponent<MenuSetScript_Tooltip_DR>();
                        // When the tooltip was opened outside live play, as button_Help does from
                        // the pause menu, closing it turns off the tooltip's own closing tasks and
                        // resumes play from here.
                        if (BaseObjectScript.theMainScript.gameState != (int)GAMESTATE.MAIN_GAME)
                        {
                            tipMenu.closingTasksAllowed = false;
                            SetGamePaused(false);
                            BaseObjectScript.theBoardScript.FadeTilesIn();
                        }
                        currentMenu = 0;
                        returnValue = true;
                        break;
                    case "MenuSet_IAPPopup":
                        // Closing the popup clears showRamDoublerPopup, which lifts the click gate
                        // above.
                        CloseRamDoublerPopup();
                        menuScript.HideAndDisable("menu_hide_down_kill");
                        returnValue = true;
                        break;
                    case "MenuSet_RamStore":
                        CloseRamDoublerPopup();
                        menuScript.HideAndDisable("menu_hide_down_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.STATS, 1.2f));
                        returnValue = true;
                        break;
                    case "MenuSet_ResetGame":
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.OPTIONS, 0.4f));
                        returnValue = true;
                        break; 
                    case "MenuSet_MainMenu":
                        // Back on the main menu quits the application.
                        Application.Quit();
                        returnValue = true;
                        break;
                    case "MenuSet_Story":
                        MenuSetScript_Story_DR story = menuScript.GetComponent<MenuSetScript_Story_DR>();
                        if (story != null)
                        {
                            story.ContinueStory();
                            returnValue = true;
                        }
                        break;
                    default:
                        // Any other menu set returns to the main menu, but returnValue stays
                        // false, so the error sound plays.
                        menuScript.HideAndDisable("menu_hide_up_kill");
                        StartCoroutine(LoadMenu((int)menuEnum.MAIN, 0.4f));
                        break;
                }
                break;

            case "button_Skip":
                // Skip is handled only when the menu set carries a story script.
                MenuSetScript_Story_DR storyScript = menuScript.GetComponent<MenuSetScript_Story_DR>();
                if (storyScript != null)
                {
                    storyScript.SkipStory();
                    returnValue = true;
                }
                break;

            case "button_Help":
                menuScript.HideAndDisable("menu_hide_up_kill");
				// The help tooltip type follows the board's current tile mode.
				if(BaseObjectScript.theBoardScript.IsTileModeCard())
				{
					StartCoroutine(ShowTooltip((int)tooltipEnum.CARDS, true));
				}
				else
				{
					StartCoroutine(ShowTooltip((int)tooltipEnum.CONNECT_3, true));
				}
                returnValue = true;
                break;

            case "button_MenuOption":
                menuScript.HighlightOption(menuOptionScript);
                returnValue = true;
                break;

            case "button_Cancel":
                // Only the stats manager handles Cancel, and returnValue stays false.
                switch (menuSetName)
                {
                    case "MenuSet_Stats_Manager":
                        statsManagerMenu.PurchaseCancelled();
                        break;
                }
                break;

            case "button_Equip":
                statsManagerMenu.ComputeEquipItem();
                returnValue = true;
                break;

            case "button_Upgrade":
                statsManagerMenu.UpgradeButtonPressed();
                returnValue = true;
                break;

            case "button_ConfirmUpgrade":
                statsManagerMenu.PurchaseConfirmed();
                returnValue = true;
                break;

            case "button_GetMoreRam":
                menuScript.HideAndDisable("menu_hide_left_kill");
                StartCoroutine(LoadMenu((int)menuEnum.RAM_STORE, 0.85f));
                returnValue = true;
                break;

            case "button_ManageTactics":
				menuScript.HideAndDisable("menu_hide_up_kill");
                StartCoroutine(LoadMenu((int)menuEnum.STATS, 0.85f));
				ManageTactics();
				BaseObjectScript.theCameraScript.HideMonitor();
                returnValue = true;
                break;

            case "button_ManageMods":
				menuScript.HideAndDisable("menu_hide_up_kill");
                StartCoroutine(LoadMenu((int)menuEnum.STATS, 0.85f));
				ManageMods();
				BaseObjectScript.theCameraScript.HideMonitor();
                returnValue = true;
                break;
            case "button_AcceptUpgrade":
                // A type of 0 means no option was accepted, and nothing happens. Otherwise
                // clearing instantUseWindowActive releases ComputeUpgrades, and the chosen item is
                // used at the option's position.
                int objectType = menuScript.GetAcceptedMenuOptionType();
                if (objectType != 0)
                {
                    Vector3 objectPosition = menuScript.GetAcceptedMenuOptionPosition();
                    menuScript.HideAndDisable ("menu_hide_down_kill");
                    instantUseWindowActive = false;
                    BaseObjectScript.thePlayerScript.TriggerInstantUseItem(objectType, objectPosition);
                    BaseObjectScript.theBoardScript.RevealSkillContainer();
                    SetGamePaused(false);
                    returnValue = true;
                }
                break;

            // ------  ABOUT  -------
            case "button_MoreGames":
                // These buttons open external pages through Application.OpenURL.
                Application.OpenURL("http://www.studio.example/mobile/");
                returnValue = true;
                break;
            case "button_Facebook":
                Application.OpenURL("http://www.facebook.com/ExampleStudio");
                returnValue = true;
                break;
            case "button_Twitter":
                Application.OpenURL("http://twitter.com/#!/ExampleStudio");
                returnValue = true;
                break;
            case "button_BuyMovie":
                Application.OpenURL("http://www.amazon.com/WarGames/dp/B0011EQBOS/ref=sr_1_1?s=instant-video&ie=UTF8&qid=1340141938&sr=1-1&keywords=war+games");
                returnValue = true;
                break;
            case "button_Beep_Alex":
                // The four beep buttons play the same sound at pitches from 0.9 to 1.2 and start a
                // globe trail, differing only in the first trail argument.
                BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.EXPLODE_B, 0.9f);
                StartCoroutine(BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(true, 0.5f, false));                
                returnValue = true;
                break;
            case "button_Beep_Thanks":
                BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.EXPLODE_B, 1.0f);
                StartCoroutine(BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(true, 0.5f, false));                
                returnValue = true;
                break;
            case "button_Beep_Sam":
                BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.EXPLODE_B, 1.1f);
                StartCoroutine(BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(false, 0.5f, false));                
                returnValue = true;
                break;
            case "button_Beep_Sony":
                BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.EXPLODE_B, 1.2f);
                StartCoroutine(BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(false, 0.5f, false));                
                returnValue = true;
                break;
            case "button_Achievements":
                break;

            // ---------  RAM STORE PURCHASES ----------
            case "button_FreeRam":
                // The free grant is given only once; the stored flag blocks repeats, and
                // returnValue stays false either way.
                if (P31Prefs.getInt("free_xperia_ram") != 1)
                {
                    RamPurchaseSuccessful("free_xperia_ram");
                }
                break;
            case "button_IAP_DOUBLER":
                // When the doubler is already owned, no purchase starts, but the click still
                // counts as handled.
                if (P31Prefs.getInt("ram_doubler") != 1)
                {
                    // Purchases start only after SetAndroidBillingSupported has reported support.
                    // Nothing is granted here; this only starts the purchase.
                    if (isAndroiBillingSupported == true)
                    {
                        GoogleIAB.purchaseProduct(sRAM_DOUBLER);
                    }
                    else
                    {
                        ShowStoreNotActivatedText();
                    }
                }
                returnValue = true;
                break;
            case "button_IAP_1":
                if (isAndroiBillingSupported == true)
                {
                    GoogleIAB.purchaseProduct(sRAM_LEVEL_A);
                }
                else
                {
                    ShowStoreNotActivatedText();
                }
                returnValue = true;
                break;
            case "button_IAP_2":
                if (isAndroiBillingSupported == true)
                {
                    GoogleIAB.purchaseProduct(sRAM_LEVEL_B);
                }
                else
                {
                    ShowStoreNotActivatedText();
                }
                returnValue = true;
                break;
            case "button_IAP_3":
                if (isAndroiBillingSupported == true)
                {
                    GoogleIAB.purchaseProduct(sRAM_LEVEL_C);
                }
                else
                {
                    ShowStoreNotActivatedText();
                }
                returnValue = true;
                break;
            case "button_IAP_4":
                if (isAndroiBillingSupported == true)
                {
                    GoogleIAB.purchaseProduct(sRAM_LEVEL_D);
                }
                else
                {
                    ShowStoreNotActivatedText();
                }
                returnValue = true;
                break;
            case "button_IAP_5":
                if (isAndroiBillingSupported == true)
                {
                    GoogleIAB.purchaseProduct(sRAM_LEVEL_E);
                }
                else
                {
                    ShowStoreNotActivatedText();
                }
                returnValue = true;
                break;
            case "button_RESTORE_PURCHASES":
                break;

            // ---------  Options  ----------
            case "button_ScanLines":
                ToggleScanLines();
                returnValue = true;
                break;
            case "button_OpenResetConfirm":
                menuScript.HideAndDisable("menu_hide_up_kill");
                StartCoroutine(LoadMenu((int)menuEnum.DELETE_DATA, 0.5f));
                returnValue = true;
                break;
            case "button_DeletePrefs":
	            // Delete ALL but the totalNukesLaunched number
	            int nukes = BaseObjectScript.thePlayerScript.totalNukesLaunched;
	            // The launched-nukes total is read before FullReset and written back before
	            // saving, so it survives the reset.
	            BaseObjectScript.thePlayerScript.FullReset();
	            BaseObjectScript.thePlayerScript.totalNukesLaunched = nukes;
	            BaseObjectScript.thePlayerScript.SavePlayerStats();
	            
	            // Delete all levels
	            for (int i = 1; i < 43; i++)
	            {
	                // Removes level keys 1 to 42, then reopens the tutorial and clears any endless
	                // run marker.
	                P31Prefs.removeObjectForKey("level" + i);
	            }
				P31Prefs.setInt("level" + (int)levelEnum.TUTORIAL_A, (int)levelStatusEnum.UNLOCKED);
				P31Prefs.setInt("challenge_in_progress", 0);
				AddFloatingText("Deleted ALL\nUser Data", new Vector3(0.0f, 0.0f, 0.0f), -20, 0.65f);
				SetLastFloatingTextGradients(Color.red, Color.white);
				SetLastFloatingTextLifetime(2.5f);
                menuScript.HideAndDisable("menu_hide_up_kill");
                StartCoroutine(LoadMenu((int)menuEnum.INTRO, 1.0f));
                // Resets currentLevelNum to the tutorial, so ComputeCurrentEnemyNum yields 0.
                currentLevelNum = (int)levelEnum.TUTORIAL_A;
                ComputeCurrentEnemyNum();
                BaseObjectScript.theObjectsControllerScript.HideObjects();
                BaseObjectScript.theCameraScript.ShowMonitor();
				BaseObjectScript.theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.MODEM);
                returnValue = true;
                break;

            // -------- DEBUG CHEATS -------
            case "button_Debug_Resume":
                menuScript.HideAndDisable("menu_hide_up_kill");
				if(BaseObjectScript.theMainScript.IsMainGameActive())
				{
					BaseObjectScript.theBoardScript.RevealBoard(false);
				}
                returnValue = true;
                break;
            case "button_Debug_Win":
                menuScript.HideAndDisable("menu_hide_up_kill");
                // Damage of 9999 is applied to end the match from the debug menu.
                BaseObjectScript.theOpponentScript.Damage(9999, (int)damageTypeEnum.NONE);
                BaseObjectScript.theBoardScript.FadeTilesIn();
                returnValue = true;
                break;
            case "button_Debug_Lose":
                menuScript.HideAndDisable("menu_hide_up_kill");
                BaseObjectScript.thePlayerScript.Damage(9999, (int)damageTypeEnum.NONE);
                BaseObjectScript.theBoardScript.FadeTilesIn();
                returnValue = true;
                break;
            case "button_Debug_ScanLines":
                ToggleScanLines();
                returnValue = true;
                break;
            case "button_Debug_UnlockLevels":
                UnlockLevelsCheat(false);
                AddFloatingText("Levels\nUnlocked", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
                returnValue = true;
                break;                
             case "button_Debug_Money":
                BaseObjectScript.thePlayerScript.GiveMoney(500);
                AddFloatingText("Money +500", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
                returnValue = true;
                break;
            case "button_Debug_Ram":
                BaseObjectScript.thePlayerScript.GiveRam(1000);
                AddFloatingText("Ram +1000", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
                returnValue = true;
                break;
            case "button_Debug_OppDef":
                BaseObjectScript.theOpponentScript.GiveRadarXp(100);
                AddFloatingText("Opp Radar +100", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
                returnValue = true;
                break;
            case "button_Debug_OppMoney":
                BaseObjectScript.theOpponentScript.GiveMoney(100);
                AddFloatingText("Opp Money +100", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
                returnValue = true;
                break;
            case "button_Debug_PlayerDef":
                BaseObjectScript.thePlayerScript.GiveRadarXp(100);
                AddFloatingText("Radar +100", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
                returnValue = true;
                break;
            case "button_Debug_RamDoubler":
                // Toggles ownership of the doubler together with no_ads. Clearing it also consumes
                // the product through GoogleIAB.
                if (P31Prefs.getInt("ram_doubler") >= 1)
                {
					P31Prefs.setInt("ram_doubler", 0);
					P31Prefs.setInt("no_ads", 0);
					AddFloatingText("Clear RAM Doubler", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.5f);
					GoogleIAB.consumeProduct(sRAM_DOUBLER);
                }
                else
                {
					P31Prefs.setInt("ram_doubler", 1);
					P31Prefs.setInt("no_ads", 1);
					AddFloatingText("RAM Doubler GIVEN", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.5f);
                }
                returnValue = true;
                break;
            default:
                // Buttons not named here fall back to the parent class, whose result decides the
                // sound.
                returnValue = base.ComputeClickableActivation(obj);
                break;
        }

        // One sound plays for every click that reached the switch.
        if (returnValue == true)
        {
            PlayButtonClickSound();
        }
        else
        {
            BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, true);
        }

        return returnValue;
    }

    public override void ActivateHover(GameObject obj, bool enabled)
    {
        // All hover handling is delegated to the parent class.
        switch (obj.name)
        {
            default:
                base.ActivateHover(obj, enabled);
                break;
        }
        return;
    }


    // ----- IN-APP -----
    private void ShowStoreNotActivatedText()
    {
        // Shown when a purchase button is pressed before billing support was reported.
        AddFloatingText("Store NOT\nInitialized", new Vector3(0.0f, -1.5f, 0.0f), -10, 0.65f);
        SetLastFloatingTextGradients(Color.red, Color.white);
        BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.0f);
        BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.5f));
    }


    public void SetDifficultyButtonText(Clickable button)
    {
        // The label combines the difficulty name from the main script with a fixed second line.
        String displayName = BaseObjectScript.theMainScript.GetDifficultyStringName() + "\nDIFFICULTY";
        button.associatedTextScript.InstantlySetAndShowText(displayName);
    }

    public void SetMusicButtonText(Clickable button)
    {
        String displayName;
        if (BaseObjectScript.theMainScript.GetMusicEnabled())
        {
            // The volume is shown as a rounded percentage, so 0.35 shows as "Music: 35%".
            int vol = Mathf.RoundToInt(100.0f * (BaseObjectScript.theMainScript.GetMusicVolume()));
            displayName = "Music: " + vol + "%";
        }
        else
        {
            displayName = "Music: Off";
        }
        button.associatedTextScript.InstantlySetAndShowText(displayName);
    }

    public void SetSoundButtonText(Clickable button)
    {
        String displayName;
        if (BaseObjectScript.theMainScript.GetSoundEnabled())
        {
            int vol = Mathf.RoundToInt(100.0f * (BaseObjectScript.theMainScript.GetSoundVolume()));
            displayName = "Sound: " + vol + "%";
        }
        else
        {
            displayName = "Sound: Off";
        }
        button.associatedTextScript.InstantlySetAndShowText(displayName);
    }

    // IAP
    public void QueryIABProducts()
    {
        // Asks the store for all six products known to this class, doubler first.
        string[] skus = { sRAM_DOUBLER,
                          sRAM_LEVEL_A,
                          sRAM_LEVEL_B,
                          sRAM_LEVEL_C,
                          sRAM_LEVEL_D,
                          sRAM_LEVEL_E };
        GoogleIAB.queryInventory(skus);
    }

    public void SetAndroidBillingSupported(bool isSupported)
    {
        // Set from outside this class; every purchase button checks it before calling GoogleIAB.
        isAndroiBillingSupported = isSupported;
    }

    public void RamPurchaseSuccessful(String productIdentifier)
    {
        GameObject popup = null;
        // The menu to update depends on where the purchase began: the doubler popup while
        // showRamDoublerPopup is set, otherwise the RAM store. Both are read through
        // MenuSetScript_RamStore_DR, and either can be absent.
        if (showRamDoublerPopup)
        {
            popup = GameObject.Find("MenuSet_IAPPopup");
        }
        else
        {
            popup = GameObject.Find("MenuSet_RamStore");
        }
        MenuSetScript_RamStore_DR ramStore = null;
        if (popup)
        {
            ramStore = popup.GetComponent<MenuSetScript_RamStore_DR>();
        }
        int ramVal = 0;

        // The doubler sets ram_doubler and no_ads, and ramVal is set to 1, so the block below
        // grants 1 RAM, saves, and shows the message without an amount.
        if (productIdentifier.Contains("ram_doubler"))
        {
            P31Prefs.setInt("ram_doubler", 1);
            P31Prefs.setInt("no_ads", 1);
            ramVal = 1;
            if (popup != null && ramStore != null)
            {
                if (showRamDoublerPopup)
                {
                    CloseRamDoublerPopup();
                    // A doubler bought from the popup closes the popup; one bought in the store
                    // refreshes the doubler text instead.
                    ramStore.HideAndDisable("menu_hide_up_kill");
                }
                else
                {
                    ramStore.SetRamDoublerText();
                }
            }
        }
        else if (productIdentifier.Contains("ram_level_a"))
        {
            ramVal = 2000;
            // Packs are consumed right after the purchase is recognised, so they can be bought
            // again; the doubler is never consumed.
            GoogleIAB.consumeProduct(sRAM_LEVEL_A);
        }
        else if (productIdentifier.Contains("ram_level_b"))
        {
            ramVal = 5000;
            GoogleIAB.consumeProduct(sRAM_LEVEL_B);
        }
        else if (productIdentifier.Contains("ram_level_c"))
        {
            ramVal = 15000;
            GoogleIAB.consumeProduct(sRAM_LEVEL_C);
        }
        else if (productIdentifier.Contains("ram_level_d"))
        {
            ramVal = 35000;
            GoogleIAB.consumeProduct(sRAM_LEVEL_D);
        }
        else if (productIdentifier.Contains("ram_level_e"))
        {
            ramVal = 160000;
            GoogleIAB.consumeProduct(sRAM_LEVEL_E);
        }

        // Packs above 3500 also remove ads: packs B to E, 5000 and up, do, while pack A, 2000,
        // does not. The free grant below is assigned after this check, so it does not remove ads.
        if (ramVal > 3500)
        {
            P31Prefs.setInt("no_ads", 1);
        }

        // The free grant is 7000 RAM, recorded so it is not given again, and its store button is
        // hidden when present.
        if (productIdentifier.Contains("free_xperia_ram"))
        {
            ramVal = 7000;
            P31Prefs.setInt("free_xperia_ram", 1);
            if (ramStore && ramStore.button_xperiaRam)
            {
                ramStore.button_xperiaRam.gameObject.SetActive(false);
            }
        }

        // RAM is granted, stats saved and prefs flushed, and the store's RAM text is refreshed
        // only when the purchase came from the store.
        if (ramVal > 0)
        {
            BaseObjectScript.thePlayerScript.GiveRam(ramVal);
            BaseObjectScript.thePlayerScript.SavePlayerStats();
            PlayerPrefs.Save();

            if (popup != null && !showRamDoublerPopup && ramStore != null)
            {
                ramStore.SetRamText();
            }

            // Packs show their amount, for example "Purchase Successful 5000kB"; the doubler's
            // marker value of 1 shows the message without one.
            if( ramVal == 1 ) // ram doubler
            {
                BaseObjectScript.theHudScript.AddFloatingText("Purchase\nSuccessful", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.85f);
            }
            else
            {
                BaseObjectScript.theHudScript.AddFloatingText("Purchase\nSuccessful\n" + ramVal + "kB", new Vector3(0.0f, -1.0f, 0.0f), 0, 0.8f);
            }
            BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
            BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 1.1f));
            BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(0.2f, 0.75f, 0.9f), Color.white);
        }
    }

    public void RestorePurchase(String productIdentifier)
    {
        // Restoring re-enables the doubler and removes ads. Owned packs are only consumed here and
        // grant no RAM.
        if (productIdentifier.Contains("ram_doubler"))
        {
            P31Prefs.setInt("ram_doubler", 1);
            P31Prefs.setInt("no_ads", 1);
            Debug.Log("Activate RAM Doubler & remove ads");
        }
        else if (productIdentifier.Contains("ram_level_a"))
        {
            GoogleIAB.consumeProduct(sRAM_LEVEL_A);
        }
        else if (productIdentifier.Contains("ram_level_b"))
        {
            GoogleIAB.consumeProduct(sRAM_LEVEL_B);
        }
        else if (productIdentifier.Contains("ram_level_c"))
        {
            GoogleIAB.consumeProduct(sRAM_LEVEL_C);
        }
        else if (productIdentifier.Contains("ram_level_d"))
        {
            GoogleIAB.consumeProduct(sRAM_LEVEL_D);
        }
        else if (productIdentifier.Contains("ram_level_e"))
        {
            GoogleIAB.consumeProduct(sRAM_LEVEL_E);
        }
    }

    public void LogFlurryEventForNonHUDEvents(int eventType, int intParam, float floatParam)
    {
    }
}
