/*
 * Runs the per-frame game loop and owns a fixed pool of effect objects that fly from a start point
 * to the player or opponent. Update steps the board, player and opponent only while the main game
 * is active and no menu is open. It runs the main script and the globe every frame. Each attack,
 * heal or gain takes the first inactive pooled effect and starts a coroutine that applies its
 * result after time plus delay. AdvanceTurn chains the board, opponent and player turn steps.
 * ResetAllObjects must reset player and opponent before the board, then resets this pool.
 */
using UnityEngine;
using System.Collections;

public class ObjectsController_DR : BaseObjectScript {

	/// <summary>
	/// Cloned NUM_FX_MAX times into the pool, and each clone must carry an FxScript_DR component.
	/// </summary>
	public GameObject fxPrefab;
	public GlobeScript_DR theGlobeObj;
	/// <summary>
	/// An entry counts as free when its GameObject is inactive in the hierarchy. The array stays
	/// null until CreateFxIfNeeded runs.
	/// </summary>
	protected FxScript_DR[] fx;

	/// <summary>
	/// When all 37 entries are active, SpawnFX returns false and no effect appears. The Attack and
	/// Heal methods ignore that result, so their damage or gain still applies.
	/// </summary>
	private int NUM_FX_MAX = 37;

	/// <summary>
	/// Counts entries that exist and are active, and returns 0 before the pool has been built.
	/// </summary>
	public int GetNumActiveFX() {
		int activeFx = 0;
		if (fx != null) {
			foreach (FxScript_DR fxScript in fx) {
				if ((fxScript) && (fxScript.gameObject.activeInHierarchy)) {
					++activeFx;
				}
			}
		}
		return activeFx;
	}

	/// <summary>
	/// Square in x and y from the board tile width, with z fixed at 1. A tile width of 1.2 gives
	/// (1.2, 1.2, 1) going to the end scale (0.5, 0.5, 1).
	/// </summary>
	private Vector3 defaultStartScale;
	private Vector3 defaultEndScale;
	/// <summary>
	/// Reads the tile width, so theBoardScript must already be assigned when this Start runs.
	/// </summary>
	protected override void Start() {
		defaultStartScale = new Vector3 (BaseObjectScript.theBoardScript.GetTileWidth (), BaseObjectScript.theBoardScript.GetTileWidth (), 1);
		defaultEndScale = new Vector3 (0.5f, 0.5f, 1);

		CreateFxIfNeeded();
	}

	public void Update() {

		// Main updates.
		if (BaseObjectScript.theMainScript.IsMainGameActive() && (!BaseObjectScript.theHudScript.IsAnyMenuActive())) {
			if (BaseObjectScript.theBoardScript != null) {
				BaseObjectScript.theBoardScript.BoardUpdate ();
			}

			if (BaseObjectScript.thePlayerScript != null) {
				BaseObjectScript.thePlayerScript.MyUpdate ();
			}

			if (BaseObjectScript.theOpponentScript != null) {
				BaseObjectScript.theOpponentScript.MyUpdate ();
			}
		} 

		else if (BaseObjectScript.theHudScript.IsStatScreenActive ()) {
		}

		BaseObjectScript.theMainScript.MyUpdate ();

		// Update Starting Scenes.
		if (theGlobeObj != null) {
			theGlobeObj.MyUpdate();
		}
	}

	private bool advanceTurnActive = false;
	public bool IsAdvanceTurnActive() {
		return advanceTurnActive;
	}

	/// <summary>
	/// Each step waits for the previous one: a 0.1 s pause, the board step, the opponent, the
	/// player, the post-player board step, and a 0.3 s pause. advanceTurnActive stays true through
	/// all of them so callers can poll IsAdvanceTurnActive. Tile text is scrubbed only after the
	/// flag clears.
	/// </summary>
	public IEnumerator AdvanceTurn() {
		advanceTurnActive = true;

		yield return new WaitForSeconds(0.1f);
		// The board step is started on the board's own MonoBehaviour by name. The opponent and
		// player steps below are started on this object, so StopAllCoroutines here stops them.
		yield return BaseObjectScript.theBoardScript.StartCoroutine("AdvanceTurn_Board");
		yield return StartCoroutine(BaseObjectScript.theOpponentScript.AdvanceTurn());
		yield return StartCoroutine(BaseObjectScript.thePlayerScript.AdvanceTurn());
		BaseObjectScript.theBoardScript.AdvanceTurn_Board_PostPlayer ();
		yield return new WaitForSeconds(0.3f);

		advanceTurnActive = false;

		BaseObjectScript.theBoardScript.ScrubTileText();
	}

	/// <summary>
	/// Damage always uses the EXPLODE type and lands after time plus delay. With time 0.5 and delay
	/// 0.2, the player is hit 0.7 s after the call.
	/// </summary>
	public void AttackPlayer(Vector3 startingPos, int type, int damage, float time, float delay) {
		Vector3 targetPos = BaseObjectScript.thePlayerScript.transform.position;
		SpawnFX (startingPos, targetPos, type, time, delay);
		StartCoroutine (DamagePlayer (damage, (int)damageTypeEnum.EXPLODE, time+delay));
	}
 
	/// <summary>
	/// No flying effect is spawned, but DamageOpponent still fades the tiles and shows the globe
	/// trail.
	/// </summary>
	public void AttackOpponent(int damage, float time, float delay) {
		StartCoroutine (DamageOpponent (damage, (int)damageTypeEnum.EXPLODE, time+delay));
	}

	public void AttackOpponent(Vector3 startingPos, int type, int damage, float time, float delay) {
		Vector3 targetPos = BaseObjectScript.theOpponentScript.marker_mainTargetPos.transform.position;
		SpawnFX (startingPos, targetPos, type, time, delay);
		StartCoroutine (DamageOpponent (damage, (int)damageTypeEnum.EXPLODE, time+delay));
	}

	public void HealOpponent(Vector3 startingPos, int type, int amount, float time, float delay) {
		Vector3 targetPos = BaseObjectScript.theOpponentScript.marker_mainTargetPos.transform.position;
		SpawnFX (startingPos, targetPos, type, time, delay);
		StartCoroutine (GiveOpponentHealth (amount, time+delay));
	}

	public void OpponentDefenseActivated(Vector3 startingPos, int amount, float time, float delay) {
		Vector3 targetPos = BaseObjectScript.theOpponentScript.marker_mainTargetPos.transform.position;
		SpawnFX (startingPos, targetPos, (int)tileTypeEnum.DEFENSE, time, delay);
		StartCoroutine (GiveOpponentDefense (amount, time+delay));
	}

	public void OpponentMoneyActivated(Vector3 startingPos, int amount, float time, float delay) {
		Vector3 targetPos = BaseObjectScript.theOpponentScript.marker_mainTargetPos.transform.position;
		SpawnFX (startingPos, targetPos, (int)tileTypeEnum.MONEY, time, delay);
		StartCoroutine (GiveOpponentMoney (amount, time+delay));
	}

	public bool SpawnFX(Vector3 startingPos, Vector3 targetPos, int type, float time, float delay) {
		return SpawnFX (startingPos, targetPos, defaultStartScale, defaultEndScale, type, time, delay);
	}

	/// <summary>
	/// Each float becomes a uniform x/y scale with z set to 1.
	/// </summary>
	public bool SpawnFX(Vector3 startingPos, Vector3 targetPos, float startScaleFloat, float endScaleFloat, int type, float time, float delay) {
		Vector3 startScale = new Vector3(startScaleFloat, startScaleFloat, 1.0f);
		Vector3 endScale = new Vector3(endScaleFloat, endScaleFloat, 1.0f);
		return (SpawnFX(startingPos, targetPos, startScale, endScale, type, time, delay));
	}

	/// <summary>
	/// The first free entry in array order is used. The method returns true only when an effect was
	/// launched.
	/// </summary>
	public bool SpawnFX(Vector3 startingPos, Vector3 targetPos, Vector3 startScale, Vector3 endScale, int type, float time, float delay) {
		if (fx != null) {
			foreach (FxScript_DR fxItem in fx) {
				if ((fxItem) && (!fxItem.gameObject.activeInHierarchy)) { 
					fxItem.ActivateFx_Attack(startingPos, targetPos, type, startScale, endScale, time, delay);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Pauses at the screen origin and uses a size of 2.75.
	/// </summary>
	public bool SpawnSkillActivationFX(Vector3 startingPos, Vector3 targetPos, int type, float inTime, float outTime, float centerScreenDelay) {
		Vector3 onScreenCenter = new Vector3 (0, 0, 0);
		return SpawnSkillActivationFX (startingPos, onScreenCenter, targetPos, type, 2.75f, inTime, outTime, centerScreenDelay);
	}

	/// <summary>
	/// Uses the same first-free-entry search as SpawnFX but launches the large skill effect.
	/// </summary>
	public bool SpawnSkillActivationFX(Vector3 startingPos, Vector3 centerDelayPos, Vector3 targetPos, int type, float size, float inTime, float outTime, float centerScreenDelay) {
		if (fx != null) {
			foreach (FxScript_DR fxItem in fx) {
				if ((fxItem) && (!fxItem.gameObject.activeInHierarchy)) { 
					fxItem.ActivateGiantSkillFx(startingPos, centerDelayPos, targetPos, type, size, inTime, outTime, centerScreenDelay);
					return true;
				}
			}
		}

		return false;
	}


	// Damage Player and Opponent
	IEnumerator DamageOpponent(int damage, int damageType, float delay) {

		BaseObjectScript.theBoardScript.FadeTilesOut (0f, 0, true, false);

		// Damage above 16 counts as large, so 16 is small and 17 is large. DamagePlayer uses the
		// same threshold with false as the first trail argument.
		bool largeExplosion = (damage > 16) ? true : false;
		theGlobeObj.StartCoroutine (theGlobeObj.ShowTrail(true, delay, largeExplosion));
		
		yield return new WaitForSeconds(delay);
		BaseObjectScript.theOpponentScript.Damage (damage, damageType);
		
		yield return new WaitForSeconds (0.1f);
	}	
	
	public IEnumerator DamagePlayer(int damage, int damageType, float delay) {

		bool largeExplosion = (damage > 16) ? true : false;
		theGlobeObj.StartCoroutine (theGlobeObj.ShowTrail(false, delay, largeExplosion));
		
		yield return new WaitForSeconds(delay);
		
		BaseObjectScript.thePlayerScript.Damage (damage, damageType);
		// The voice plays right after damage is applied and receives the damage amount.
		BaseObjectScript.theMainScript.PlayBadRobotVoice (damage, 0.6f);
		yield return null; 
	}

	/// <summary>
	/// Each Give coroutine waits out the delay, applies the gain to the opponent, then plays its
	/// pickup sound.
	/// </summary>
	IEnumerator GiveOpponentHealth(int amount, float delay) {
		yield return new WaitForSeconds(delay);
		BaseObjectScript.theOpponentScript.GiveHealth (amount);
		BaseObjectScript.theMainScript.PlayThisSound ((int)soundEnum.POTION_PICKUP, false);
	}

	IEnumerator GiveOpponentDefense(int amount, float delay) {
		yield return new WaitForSeconds(delay);
		// A defense tile grants radar XP.
		BaseObjectScript.theOpponentScript.GiveRadarXp (amount);
		BaseObjectScript.theMainScript.PlayThisSound ((int)soundEnum.COMP_INFO, false);
	}

	IEnumerator GiveOpponentMoney(int amount, float delay) {
		yield return new WaitForSeconds(delay);
		BaseObjectScript.theOpponentScript.GiveMoney (amount);
		BaseObjectScript.theMainScript.PlayThisSound ((int)soundEnum.MONEY_PICKUP, false);
	}

	/// <summary>
	/// Builds the pool only while fx is null. Clones are placed far off at (500, -500, -500), named
	/// by prefab name plus index, and parented under _FX when that object exists. An entry without
	/// FxScript_DR is logged and stays null, which the null checks in the other loops skip.
	/// </summary>
	void CreateFxIfNeeded() {
		if (fx == null) {
			Vector3 spawnPos = new Vector3 (500, -500, -500);
			fx = new FxScript_DR[NUM_FX_MAX];

			GameObject tempFxParent = GameObject.Find ("_FX");
			if (tempFxParent == null) {
				Debug.LogWarning ("FX could not be placed in _FX");
			}

			for (int i = 0; i < NUM_FX_MAX; i++) {
				GameObject obj = SpawnObject (fxPrefab, spawnPos);
				obj.name = fxPrefab.name + "_" + i;
				if (tempFxParent != null) {
					obj.transform.parent = tempFxParent.transform;
				}

				fx [i] = obj.GetComponent<FxScript_DR> ();
				if ((!fx [i]) || (!fx [i].gameObject)) {
					Debug.LogError ("Fx creation is broke like a joke");
				}
			}
		}
	}

	/// <summary>
	/// Builds the pool if needed, then deactivates every entry, logging a warning for each null
	/// one.
	/// </summary>
	public void ResetFX() {
		CreateFxIfNeeded ();

		for (int i=0; i<NUM_FX_MAX; i++) {
			if (fx[i] != null) {
				fx[i].DeactivateFx();
			}
			else {
				Debug.LogWarning("fx[i].DeactivateFx() is null");
			}
		}
	}

	/// <summary>
	/// Destroys the pooled objects but keeps the fx array. CreateFxIfNeeded therefore will not
	/// rebuild the pool, and destroyed entries then test as null.
	/// </summary>
	public void DestroyFx() {
		if (fx != null) {
			foreach (FxScript_DR fxItem in fx) {
				if (fxItem) {
					Destroy (fxItem.gameObject);
				}
			}
		}
	}



	public void DoLevelEndTasks() {
		
		// The turn's steps and the pending hits this object runs are started from an IEnumerator,
		// which a stop by name does not reach, so all of them are stopped. The globe runs the
		// trails itself.
		StopAllCoroutines();
		// Stopping AdvanceTurn skips the lines that clear this flag, so it is cleared here.
		advanceTurnActive = false;
		
		BaseObjectScript.theBoardScript.DoLevelEndTasks();

		KillActiveFX ();
	}

	/// <summary>
	/// Iterates fx without a null check, so the pool must already exist.
	/// </summary>
	void KillActiveFX() {
		foreach (FxScript_DR fxScript in fx) {
			if ((fxScript != null) && (fxScript.gameObject.activeInHierarchy)) {
				fxScript.DeactivateFx ();
			}
		}
	}

	public void StartNewGame() {
		
		RevealObjects();
	}


	/// <summary>
	/// Hides the board. RevealObjects does not reveal it again.
	/// </summary>
	public void HideObjects() {
		theGlobeObj.HideGlobe ();
		BaseObjectScript.theBoardScript.HideBoard(false, false);
		BaseObjectScript.theBoardScript.HideSkillContainer ();
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible (false);

		BaseObjectScript.thePlayerScript.Hide ();
		BaseObjectScript.theOpponentScript.Hide ();
	}

	public void RevealObjects() {
		theGlobeObj.RevealGlobe();
		BaseObjectScript.theBoardScript.RevealSkillContainer();
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
		
		BaseObjectScript.thePlayerScript.Reveal ();
		BaseObjectScript.theOpponentScript.Reveal ();
	}

	public IEnumerator ResetAllObjects() {
		// This order is necessary -- don't change it.
		// Players spawn skills onto the board in board.ResetObject, so they have to be reset first.
		// Board.ResetObject() may need the opponents to be ready.
		BaseObjectScript.thePlayerScript.ResetObject ();
		BaseObjectScript.theOpponentScript.ResetObject ();
		// The end-of-frame waits let each stage finish its frame before the next stage resets.
		yield return new WaitForEndOfFrame();

		BaseObjectScript.theBoardScript.ResetObject();
		yield return new WaitForEndOfFrame();

		// Resets this object last, which also deactivates every pooled effect.
		ResetObject ();
	}

	public override void ResetObject() {
		base.ResetObject ();
		ResetFX ();
	}

	public void DestroyObjects() {
	}

	/// <summary>
	/// obj must be a GameObject prefab. Otherwise the as-cast yields null and setting the position
	/// fails.
	/// </summary>
	public GameObject SpawnObject(Object obj, Vector3 pos){
		GameObject newObj = Instantiate(obj) as GameObject;
		newObj.transform.position = new Vector3(pos.x, pos.y, pos.z);
		return newObj;
	}
}
