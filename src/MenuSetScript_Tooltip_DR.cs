using UnityEngine;

/// <summary>
/// Pages through fifteen numbered instruction panels; tipType picks the one shown, and the number
/// after each field below is its tipType.
/// </summary>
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

	private int tipType;

	[HideInInspector] public bool closingTasksAllowed = true;

	public void ShowPrevTooltip()
	{
		// Stepping back skips 11, so the skills panel is never reached by paging; below 1 wraps to
		// 15, e.g. 12 goes to 10 and 1 goes to 15.
		tipType --;
		if (tipType == 11)
			tipType --;
		if (tipType <= 0)
			tipType = 15;
		
		HideAllTooltips();
		RevealCurrentTooltip();
	}

	public void ShowNextTooltip()
	{
		// Stepping forward also skips 11 and wraps past 15 to 1, e.g. 10 goes to 12 and 15 goes to
		// 1.
		tipType ++;
		if (tipType == 11)
			tipType ++;
		if (tipType >= 16)
			tipType = 1;
		
		HideAllTooltips();
		RevealCurrentTooltip();
	}

	/// <summary>
	/// Only stores the number; the panel appears when the show animation finishes.
	/// </summary>
	public void SetWindowType(int newType)
	{
		tipType = newType;
	}

	protected override void Start()
	{
		base.Start();

		// Every panel starts parked off screen so none shows before ShowAnimFinished reveals the
		// chosen one.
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
		// When closingTasksAllowed is false the follow-up tip and board restore are skipped.
		if (closingTasksAllowed)
			DoClosingTasks();
		base.HideAnimFinished();
	}

	private void HideAllTooltips()
	{
		// Panels are hidden by moving them far below the window, not by deactivating them.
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

	private void RevealCurrentTooltip()
	{
		// A tipType with no case reveals no panel, yet the tiles below are still faded out.
		switch(tipType)
		{
			case 1:	SetObjectsActive(instructionsObj_howToPlayCards);	break;
			case 2:	SetObjectsActive(instructionsObj_howToPlayCards_tactics);	break;
			case 3:	SetObjectsActive(instructionsObj_howToDrag);	break;
			case 4:	SetObjectsActive(instructionsObj_tile_function_health);	break;
			case 6:	SetObjectsActive(instructionsObj_tile_function_money);	break;
			case 7:	SetObjectsActive(instructionsObj_tile_function_radar);	break;
			case 5:	SetObjectsActive(instructionsObj_missiles);	break;
			case 8:	SetObjectsActive(instructionsObj_enemyTilesA);	break;
			case 9:	SetObjectsActive(instructionsObj_enemyTilesB);	break;
			case 10:	SetObjectsActive(instructionsObj_enemyTiles_damaged);	break;
			case 12:	SetObjectsActive(instructionsObj_enemyTiles_health);	break;
			case 13:	SetObjectsActive(instructionsObj_enemyTiles_money);	break;
			case 14:	SetObjectsActive(instructionsObj_enemyTiles_radar);	break;
			case 11:	SetObjectsActive(instructionsObj_skillsA);	break;
			case 15:	SetObjectsActive(instructionsObj_skills_replay);	break;
		}
		BaseObjectScript.theBoardScript.FadeTilesOut(0.1f, 0, true, true);
	}

	public void SetNavigationButtonsVisible(bool enabled)
	{
		button_next.SetActiveAndVisible(enabled);
		button_prev.SetActiveAndVisible(enabled);
	}

	public void DoClosingTasks()
	{
		// Panels 3, 8 and 1 chain to 5, 9 and 2; any other panel ends the chain by fading the
		// tiles back in and showing the pause button again.
		switch(tipType)
		{
			case 3: BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip(5, false)); break;
			case 8: BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip(9, false)); break;
			case 1: BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip(2, false)); break;
			default:	BaseObjectScript.theBoardScript.FadeTilesIn();	BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);		break;
		}
	}

	private void SetObjectsActive(GameObject parentObj)
	{
		// Moving the panel to the window origin is what makes it visible again.
		parentObj.transform.localPosition = new Vector3(0, 0, 0);
		StartCoroutine(RevealAllTextInParentObj(parentObj));
		acceptButton.textScript.StartCoroutine("RevealText_TypingStyle");
	}
}
