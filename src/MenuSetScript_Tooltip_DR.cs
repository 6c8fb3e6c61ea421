/*
 * Shows one tutorial panel at a time in a menu set that slides in and out. tipType picks the
 * panel; SetWindowType sets it, and the next and previous buttons step it, hiding every panel
 * before revealing the chosen one. A panel appears only when the show animation finishes, so the
 * index must be set before then. When the hide animation ends, some panels chain a follow-on
 * tooltip through the HUD, and the rest fade the board tiles back in and restore the pause button.
 */
using UnityEngine;

public class MenuSetScript_Tooltip_DR : MenuSetScript_DR
{
	public GameObject toolTipContainer;
	
	public GameObject instructionsObj_howToPlayCards;//1
	public GameObject instructionsObj_howToPlayCards_tactics;//2
	public GameObject instructionsObj_howToDrag;//3
	public GameObject instructionsObj_missiles;//5
	public GameObject instructionsObj_enemyTilesA;//8
	public GameObject instructionsObj_enemyTilesB;//9
	public GameObject instructionsObj_enemyTiles_damaged;//10
	public GameObject instructionsObj_enemyTiles_health;//12
	public GameObject instructionsObj_enemyTiles_money;//13
	public GameObject instructionsObj_enemyTiles_radar;//14
	public GameObject instructionsObj_skillsA;//11
	public GameObject instructionsObj_skills_replay;//15
	public GameObject instructionsObj_tile_function_health;//4
	public GameObject instructionsObj_tile_function_money;//6
	public GameObject instructionsObj_tile_function_radar;//7

	public Clickable button_next;
	public Clickable button_prev;

	/// <summary>
	/// tooltipEnum value of the panel on display. Reveal and closing both read it, so the closing
	/// follow-up depends on the last panel shown.
	/// </summary>
	private int tipType;

	/// <summary>
	/// When false, the hide animation ends without chaining a follow-up or restoring the board.
	/// DoClosingTasks can still be called directly.
	/// </summary>
	[HideInInspector] public bool closingTasksAllowed = true;

	/// <summary>
	/// Steps back one panel, skipping SKILLS_A. Going to zero or below wraps round to
	/// SKILLS_REPLAY.
	/// </summary>
	public void ShowPrevTooltip()
	{
		tipType --;
		if (tipType == (int)tooltipEnum.SKILLS_A)
			tipType --;
		if (tipType <= 0)
			tipType = (int)tooltipEnum.SKILLS_REPLAY;
		
		HideAllTooltips();
		RevealCurrentTooltip();
	}

	/// <summary>
	/// Steps forward one panel, skipping SKILLS_A. Reaching 16 wraps to CARDS, so stepping never
	/// reaches any tooltipEnum value of 16 or more.
	/// </summary>
	public void ShowNextTooltip()
	{
		tipType ++;
		if (tipType == (int)tooltipEnum.SKILLS_A)
			tipType ++;
		if (tipType >= 16)
			tipType = (int)tooltipEnum.CARDS;
		
		HideAllTooltips();
		RevealCurrentTooltip();
	}

	/// <summary>
	/// Only stores the index. Nothing shows until ShowAnimFinished or a next/previous step calls
	/// RevealCurrentTooltip.
	/// </summary>
	public void SetWindowType(int newType)
	{
		tipType = newType;
	}

	protected override void Start()
	{
		base.Start();

		// Every panel starts parked off-screen, so none shows during the show animation.
		HideAllTooltips();
		animation.Play("menu_show_down");
	}

	public override void ShowAnimStarted()
	{
		base.ShowAnimStarted();
	}

	public override void ShowAnimFinished()
	{
		RevealCurrentTooltip();
	}

	public override void HideAnimFinished()
	{
		// The follow-up is chosen from the tipType of the panel being closed.
		if (closingTasksAllowed)
			DoClosingTasks();
		base.HideAnimFinished();
	}

	/// <summary>
	/// Hides panels by moving each to a local y of -999 rather than deactivating it.
	/// SetObjectsActive brings one back by resetting its position.
	/// </summary>
	private void HideAllTooltips()
	{
		Vector3 hiddenPos = new Vector3(0, -999, 0);
		instructionsObj_howToPlayCards.transform.localPosition = hiddenPos;
		instructionsObj_howToPlayCards_tactics.transform.localPosition = hiddenPos;
		instructionsObj_howToDrag.transform.localPosition = hiddenPos;
		instructionsObj_missiles.transform.localPosition = hiddenPos;
		instructionsObj_enemyTilesA.transform.localPosition = hiddenPos;
		instructionsObj_enemyTilesB.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_damaged.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_health.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_money.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_radar.transform.localPosition = hiddenPos;
		instructionsObj_skillsA.transform.localPosition = hiddenPos;
		instructionsObj_skills_replay.transform.localPosition = hiddenPos;
		instructionsObj_tile_function_health.transform.localPosition = hiddenPos;
		instructionsObj_tile_function_money.transform.localPosition = hiddenPos;
		instructionsObj_tile_function_radar.transform.localPosition = hiddenPos;
	}

	/// <summary>
	/// Brings the panel matching tipType to the origin and types out its text. An index with no
	/// case shows nothing, yet the board tiles are still faded out.
	/// </summary>
	private void RevealCurrentTooltip()
	{
		switch(tipType)
		{
			case (int)tooltipEnum.CARDS:	SetObjectsActive(instructionsObj_howToPlayCards);	break;
			case (int)tooltipEnum.CARDS_TACTICS:	SetObjectsActive(instructionsObj_howToPlayCards_tactics);	break;
			case (int)tooltipEnum.CONNECT_3:	SetObjectsActive(instructionsObj_howToDrag);	break;
			case (int)tooltipEnum.HEALTH:	SetObjectsActive(instructionsObj_tile_function_health);	break;
			case (int)tooltipEnum.MONEY:	SetObjectsActive(instructionsObj_tile_function_money);	break;
			case (int)tooltipEnum.RADAR:	SetObjectsActive(instructionsObj_tile_function_radar);	break;
			case (int)tooltipEnum.MISSILES:	SetObjectsActive(instructionsObj_missiles);	break;
			case (int)tooltipEnum.ENEMY_TILES_A:	SetObjectsActive(instructionsObj_enemyTilesA);	break;
			case (int)tooltipEnum.ENEMY_TILES_B:	SetObjectsActive(instructionsObj_enemyTilesB);	break;
			case (int)tooltipEnum.ENEMY_TILES_DAMAGED:	SetObjectsActive(instructionsObj_enemyTiles_damaged);	break;
			case (int)tooltipEnum.ENEMY_TILES_HEALTH:	SetObjectsActive(instructionsObj_enemyTiles_health);	break;
			case (int)tooltipEnum.ENEMY_TILES_MONEY:	SetObjectsActive(instructionsObj_enemyTiles_money);	break;
			case (int)tooltipEnum.ENEMY_TILES_RADAR:	SetObjectsActive(instructionsObj_enemyTiles_radar);	break;
			case (int)tooltipEnum.SKILLS_A:	SetObjectsActive(instructionsObj_skillsA);	break;
			case (int)tooltipEnum.SKILLS_REPLAY:	SetObjectsActive(instructionsObj_skills_replay);	break;
		}
		// Fades the board tiles out behind the tooltip after every reveal, including each next or
		// previous step.
		BaseObjectScript.theBoardScript.FadeTilesOut(0.1f, (int)tileTypeEnum.NONE, true, true);
	}

	public void SetNavigationButtonsVisible(bool enabled)
	{
		button_next.SetActiveAndVisible(enabled);
		button_prev.SetActiveAndVisible(enabled);
	}

	/// <summary>
	/// Three panels chain into a second page, each started as a coroutine on the HUD script:
	/// CONNECT_3 opens MISSILES, ENEMY_TILES_A opens ENEMY_TILES_B, and CARDS opens CARDS_TACTICS.
	/// Any other panel ends the sequence by fading the tiles back in and showing the pause button.
	/// </summary>
	public void DoClosingTasks()
	{
		switch(tipType)
		{
			case (int)tooltipEnum.CONNECT_3: BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip((int)tooltipEnum.MISSILES, false)); break;
			case (int)tooltipEnum.ENEMY_TILES_A: BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip((int)tooltipEnum.ENEMY_TILES_B, false)); break;
			case (int)tooltipEnum.CARDS: BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip((int)tooltipEnum.CARDS_TACTICS, false)); break;
			default:	BaseObjectScript.theBoardScript.FadeTilesIn();	BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);		break;
		}
	}

	/// <summary>
	/// Moves the panel to the origin, starts typing out all text under it, and restarts the accept
	/// button's typing reveal, which is started by coroutine name.
	/// </summary>
	private void SetObjectsActive(GameObject parentObj)
	{
		parentObj.transform.localPosition = new Vector3(0, 0, 0);
		StartCoroutine(RevealAllTextInParentObj(parentObj));
		acceptButton.textScript.StartCoroutine("RevealText_TypingStyle");
	}
}
