/*
 * Drives the level-select page for the current enemy. Start sets the opponent portrait and clears
 * the launch-code text. ShowAnimFinished then fills in the difficulty button, starts
 * SetupLevelButtons, reveals the globe and sets the flag that lets Update scramble the launch
 * code. SetupLevelButtons builds the eight level buttons through CreateLevelButtons on its first
 * run, then reuses and relabels them for each enemy page. Most of the setup runs as coroutines
 * with short waits, so the buttons appear one after another.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_LevelSelect_DR : MenuSetScript_DR {
	public tk2dSprite opponentSprite;
	public GlobeLevelSelectScript_DR globeLevelSelectObj;
	
	public GameObject marker_firstButton;
	public GameObject buttonContainer;
	public GameObject prefab_levelButton;
	
	public TextScript_DR textScript_launchCode;
	private string text_knownLaunchCode;
	
	/// <summary>
	/// Eight slots make two rows of four in CreateLevelButtons, and the page arithmetic in
	/// SetupLevelButtons uses the same value.
	/// </summary>
	private int NUM_LEVELS_PER_PAGE = 8;
	
	public Clickable button_difficulty;
	
	public Clickable button_prev;
	public Clickable button_next;
	
	/// <summary>
	/// Stays null until the first SetupLevelButtons run, and that null is what triggers
	/// CreateLevelButtons.
	/// </summary>
	private ClickableLevelSelect_DR[] levelSelectButtons;
	
	private bool isShowAnimFinished;
	/// <summary>
	/// Counts frames 1, 2, 3, 0, so Update refreshes the scrambled launch code on every fourth
	/// frame.
	/// </summary>
	private int updateCode;
	
	/* ----------------------------------------------------------
	 * 
	 * METHODS
	 * 
	 * ------------------------------------------------------- */
	
	// Use this for initialization
	protected override void Start() {
		base.Start();
		
		button_prev.SetActiveAndVisible(false);
		button_next.SetActiveAndVisible(false);
		button_next.specialSprite.renderer.enabled = false;
		
		opponentSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(
			BaseObjectScript.theHudScript.GetCurrentEnemyNum());
		
		BaseObjectScript.theHudScript.ComputeKnownLaunchCode();
		textScript_launchCode.ClearVisibleText(false);
	} //end Start
	
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		
		updateCode++;
		if(updateCode > 3) {
			updateCode = 0;
		}
		
		// After the known characters it appends 10 minus launchCodeSize random ones. For example,
		// a size of 4 gives 6 random characters, and a size of 10 or more appends none.
		if(updateCode == 0 && isShowAnimFinished && BaseObjectScript.theHudScript.launchCodeSize > 0) {
			string randomLaunchCode = BaseObjectScript.theHudScript.knownLaunchCodeChars;
			
			for(int i=0; i<10 - BaseObjectScript.theHudScript.launchCodeSize; i++) {
				randomLaunchCode += GetRandomChar();
			}
			
			textScript_launchCode.InstantlySetAndShowText(randomLaunchCode);
		}
	} //end Update
	
	
	/// <summary>
	/// Each branch covers a 0.05 slice of Random.value, so each of the 20 characters comes up about
	/// one time in twenty.
	/// </summary>
	private string GetRandomChar() {
		float ran = Random.value;
		
		if(ran > 0.95f) {
			return "Z";
		} else if(ran > 0.9f) {
			return "Y";
		} else if(ran > 0.85f) {
			return "X";
		} else if(ran > 0.8f) {
			return "V";
		} else if(ran > 0.75f) {
			return "T";
		} else if(ran > 0.7f) {
			return "R";
		} else if(ran > 0.65f) {
			return "Q";
		} else if(ran > 0.6f) {
			return "P";
		} else if(ran > 0.55f) {
			return "N";
		} else if(ran > 0.5f) {
			return "L";
		} else if(ran > 0.45f) {
			return "K";
		} else if(ran > 0.4f) {
			return "J";
		} else if(ran > 0.35f) {
			return "I";
		} else if(ran > 0.3f) {
			return "E";
		} else if(ran > 0.25f) {
			return "9";
		} else if(ran > 0.2f) {
			return "6";
		} else if(ran > 0.15f) {
			return "4";
		} else if(ran > 0.1f) {
			return "3";
		} else if(ran > 0.05f) {
			return "1";
		} else {
			return "0";
		}
	} //end GetRandomChar
	
	
	public override void ShowAnimFinished () {
		base.ShowAnimFinished();
		
		SetupDifficultyButton();
		StartCoroutine(SetupLevelButtons());
		globeLevelSelectObj.RevealGlobe();
		
		// Set last, so Update starts scrambling only after the buttons and globe have been
		// started.
		isShowAnimFinished = true;
	} //end ShowAnimFinished
	
	
	/// <summary>
	/// Lays the buttons out in a grid of four columns spaced 1.25 apart, with rows 1 unit apart,
	/// measured from marker_firstButton. For example, i = 5 gives column 1 and row 1, which is x +
	/// 1.25 and y − 1. It yields after each full row so the instantiation is spread over frames. A
	/// failed clone or missing component leaves its slot null.
	/// </summary>
	IEnumerator CreateLevelButtons() {
		GameObject clone = null;
		Vector3 newPos = prefab_levelButton.transform.position;
		ClickableLevelSelect_DR newButton = null;
		levelSelectButtons = new ClickableLevelSelect_DR[NUM_LEVELS_PER_PAGE];
		
		for(int i=0; i<NUM_LEVELS_PER_PAGE; i++) {
			clone = (GameObject)Instantiate(prefab_levelButton);
			
			if(clone != null) {
				newButton = clone.GetComponent<ClickableLevelSelect_DR>();
				
				if(newButton != null) {
					newPos = marker_firstButton.transform.position;
					newPos.x += (i % 4) * 1.25f;
					newPos.y -= (i / 4);
					
					newButton.transform.position = newPos;
					newButton.transform.parent = buttonContainer.transform;
					
					levelSelectButtons[i] = newButton;
					
					levelSelectButtons[i].SetActiveAndVisible(false);
					levelSelectButtons[i].specialTextMesh.gameObject.SetActive(false);
					levelSelectButtons[i].HideStarSprite();
					levelSelectButtons[i].lockSprite.renderer.enabled = false;
				}
			} //end if
			
			if(i % 4 == 3) {
				yield return new WaitForEndOfFrame();
			}
		} //end for i
	} //end CreateLevelButtons
	
	
	private void SetupDifficultyButton() {
		string visibleText = BaseObjectScript.theMainScript.GetDifficultyStringName();
		visibleText += "\nDIFFICULTY";
		
		button_difficulty.textScript.SetFullText(visibleText);
		StartCoroutine(button_difficulty.textScript.RevealText_TypingStyle());
	} //end SetupDifficultyButton
	
	
	/// <summary>
	/// The prev button appears only above the tutorial enemy and the next button only below enemy
	/// six. The next button's special sprite is turned on when the next enemy is still locked.
	/// </summary>
	public IEnumerator SetupLevelButtons() {
		float delay = 0.033f;
		
		int enemyNum = BaseObjectScript.theHudScript.GetCurrentEnemyNum();
		opponentSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(enemyNum);
		
		button_prev.SetActiveAndVisible(false);
		button_next.SetActiveAndVisible(false);
		
		button_next.specialSprite.renderer.enabled = false;
		
		if(enemyNum > (int)enemyEnum.TUTORIAL) {
			yield return new WaitForSeconds(delay);
			button_prev.SetActiveAndVisible(true);
		}
		if(enemyNum < (int)enemyEnum.SIX) {
			yield return new WaitForSeconds(delay);
			button_next.SetActiveAndVisible(true);
			
			if(!BaseObjectScript.theHudScript.IsEnemyUnlocked(enemyNum+1)) {
				button_next.specialSprite.renderer.enabled = true;
			}
		}
		
		if(levelSelectButtons == null) {
			yield return StartCoroutine(CreateLevelButtons());
			
			// Waits until slot 0 reports doneLoading before any button is labelled.
			while(!levelSelectButtons[0].doneLoading) {
				yield return new WaitForEndOfFrame();
			}
			
			yield return new WaitForSeconds(0.1f);
		} //end if
		
		// The tutorial and enemy-six pages hide every slot and show only slot 1, so a single
		// centred button stands alone.
		if(enemyNum == (int)enemyEnum.TUTORIAL) {
			for(int i=0; i<NUM_LEVELS_PER_PAGE; i++) {
				levelSelectButtons[i].HideStarSprite();
				levelSelectButtons[i].lockSprite.renderer.enabled = false;
				
				levelSelectButtons[i].SetActiveAndVisible(false);
				levelSelectButtons[i].specialTextMesh.gameObject.SetActive(false);
				yield return new WaitForSeconds(delay);
			}
			
			levelSelectButtons[1].name = "button_Level1";
			levelSelectButtons[1].SetButtonInfoAndMakeVisible((int)levelEnum.TUTORIAL_A, "0-1");
			levelSelectButtons[1].specialTextMesh.gameObject.SetActive(true);
			// One frame passes after SetActive before the text mesh is changed and committed.
			yield return new WaitForEndOfFrame();
			
			levelSelectButtons[1].specialTextMesh.scale = new Vector3(0.3f, 0.3f, 1f);
			levelSelectButtons[1].specialTextMesh.text = "Tutorial";
			levelSelectButtons[1].specialTextMesh.Commit();
		} else if(enemyNum == (int)enemyEnum.SIX) {
			for(int i=0; i<NUM_LEVELS_PER_PAGE; i++) {
				levelSelectButtons[i].HideStarSprite();
				levelSelectButtons[i].lockSprite.renderer.enabled = false;
				
				levelSelectButtons[i].SetActiveAndVisible(false);
				levelSelectButtons[i].specialTextMesh.gameObject.SetActive(false);
				yield return new WaitForSeconds(delay);
			}
			
			levelSelectButtons[1].name = "button_Level42";
			
			levelSelectButtons[1].SetButtonInfoAndMakeVisible((int)levelEnum.FINALE_A, "6-1");
			levelSelectButtons[1].specialTextMesh.gameObject.SetActive(false);
			yield return new WaitForEndOfFrame();
			if(levelSelectButtons[1].specialTextMesh != null && P31Prefs.getInt("level" + 42) == (int)levelStatusEnum.NEWLYUNLOCKED) {
				levelSelectButtons[1].specialTextMesh.gameObject.SetActive(true);
				yield return new WaitForEndOfFrame();
				
				levelSelectButtons[1].specialTextMesh.text = "New";
				levelSelectButtons[1].specialTextMesh.scale = new Vector3(0.45f, 0.45f, 1f);
				levelSelectButtons[1].specialTextMesh.Commit();
			}
		} else {
			int newButtonNum = 0;
			int slotNum = 0;
			// For example, enemyNum 2 gives startingLevelNum 10, so i runs from 8 to 15, the slots
			// run from 0 to 7, the levels from 10 to 17 and the labels from "2-1" to "2-8".
			// Because the start of i is always a multiple of eight, the slots fill in order.
			int startingLevelNum = 2 + (Mathf.Clamp(enemyNum-1, 0, 999) * NUM_LEVELS_PER_PAGE);
			
			string visibleText = string.Empty;
			
			for(int i=startingLevelNum-2; i<startingLevelNum+(NUM_LEVELS_PER_PAGE-2); i++) {
				slotNum = i % NUM_LEVELS_PER_PAGE;
				
				// Null slots left by a failed creation are skipped here.
				if(levelSelectButtons[slotNum] != null) {
					yield return new WaitForSeconds(delay);
					
					newButtonNum = i + 2;
					
					levelSelectButtons[slotNum].name = "button_Level" + newButtonNum;
					
					visibleText = enemyNum + "-" + (slotNum + 1);
					levelSelectButtons[slotNum].SetButtonInfoAndMakeVisible(newButtonNum, visibleText);
					
					if(levelSelectButtons[slotNum].specialTextMesh != null) {
						// The "New" tag shows only when the saved status for this level is
						// NEWLYUNLOCKED. Otherwise the tag is hidden, which clears any tag left
						// over from a previous page.
						if(P31Prefs.getInt("level" + newButtonNum) == (int)levelStatusEnum.NEWLYUNLOCKED) {
							levelSelectButtons[slotNum].specialTextMesh.gameObject.SetActive(true);
							yield return new WaitForEndOfFrame();
							
							levelSelectButtons[slotNum].specialTextMesh.text = "New";
							levelSelectButtons[slotNum].specialTextMesh.scale = new Vector3(0.45f, 0.45f, 1f);
							levelSelectButtons[slotNum].specialTextMesh.Commit();
						} else {
							levelSelectButtons[slotNum].specialTextMesh.gameObject.SetActive(false);
						}
					}
				}
			} //end for i
		} //end else
	} //end SetupLevelButtons
} //end of class
