/*
 * Runs a 6 × 6 tile board and its five skill slots for a chain-matching battle game. BoardUpdate
 * is not a Unity message, so input and pulsing only run when another script calls it: a press and
 * drag build a doubly linked chain of adjacent tiles of one type through each tile's prevTile and
 * nextTile, and a release of three or more starts AwardChain. AwardChain then runs
 * RemoveChainTiles, the player's awards, the objects controller's turn and the FillInBlankTiles
 * refill, in that order. Enemy tiles carry a lifetime and potency; AdvanceTurn_Board counts
 * lifetimes down and fires the tiles that reach zero. Skill and power-up coroutines damage,
 * convert or clear tiles, and each one holds tilesLocked while it runs.
 */
using System.Collections;
using UnityEngine;

public class BoardScript : BaseObjectScript {
	/// <summary>
	/// The board is a fixed 6 × 6 grid indexed row[i].col[j], where i counts rows from the top (row
	/// 0 is placed highest by GetTilePosition) and j counts columns from the left.
	/// </summary>
	private int MAX_NUM_ROWS = 6;
	private int MAX_NUM_COLS = 6;
	/// <summary>
	/// Number of skill slots. skill[] is created with this length and CreateNewBoardSkills sets
	/// slots 0 to 4 directly, so it must stay at least 5.
	/// </summary>
	[HideInInspector] public int MAX_NUM_SKILLS = 5;
	/// <summary>
	/// Wraps one array of tiles so row[i].col[j] reads as a jagged grid. Because row[] is an array
	/// of this struct, assigning row[i].col changes the element in place rather than a copy.
	/// </summary>
	protected struct Row {
		public TileScript[] col;
	}
	protected Row[] row;
	/// <summary>
	/// Running count of plain missile tiles. GetRandomRegularTileType adds one for each missile it
	/// hands out and ScrubTiles recounts it from the grid. Together with numMissilesOnBoardMax it
	/// caps how many missiles new regular tiles may add.
	/// </summary>
	private int numMissilesOnBoard = 0;
	[HideInInspector] public int numMissilesOnBoardMax = 999;
	/// <summary>
	/// Seconds left before another drop sound may play. PlayTileDropSound sets it to 0.08 and
	/// BoardUpdate counts it down, so many tiles landing together give a single sound.
	/// </summary>
	private float dropSoundDelay = 0f;
	public SkillScript[] skill;
	public ParticleSystem fx_center_screen;
	public ParticleSystem fx_chain_cleared;
	public tk2dTextMesh textMesh_chainLength;
	public tk2dTextMesh textMesh_chainValue;
	
	public GameObject marker_startingSkill;
	public GameObject marker_startingTile;
	public GameObject marker_boardCorner;
	
	public GameObject prefab_tile;
	public GameObject prefab_skill;
	
	public GameObject skillsContainer;
	public GameObject skillsContainer_spacer;
	private Vector3 originalSkillsContainerPos;

	public Clickable pauseButton;
	
	/// <summary>
	/// Head and tail of the player's current chain. startingTile is null whenever no chain is being
	/// drawn, and every walk over the chain starts from it and follows nextTile.
	/// </summary>
	private TileScript startingTile;
	private TileScript endTile;
	/// <summary>
	/// Tile type the chain accepts, or NONE while the chain holds only multiplier tiles.
	/// ComputeChainLength rewrites it from the links after every change.
	/// </summary>
	private int currentChainType;
	[HideInInspector] private float tileWidth = 0f;
	[HideInInspector] private float skillWidth = 0f;
	/// <summary>
	/// Chooses which random tile set refills use (regular, card or tic-tac-toe) and switches the
	/// pick sound, the skill set and the win check to card behaviour.
	/// </summary>
	private int tileMode = (int)tileModeEnum.REGULAR;
	
	/// <summary>
	/// While true, BoardUpdate ignores pointer input. Effect coroutines set it on entry and clear
	/// it at their end, so a chain cannot be started while tiles are moving.
	/// </summary>
	private bool tilesLocked = false;
	
	private int chainLength;
	/// <summary>
	/// Count of linked tiles that are not enemies. ComputeChainLength hides the chain value text
	/// when it is zero.
	/// </summary>
	private int chainLength_noEnemies;
	private int chainPotency;
	
	[HideInInspector] public int turnsSinceEnemyMissileSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyHealthSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyDefenseSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyMoneySpawn = 0;
	[HideInInspector] public int tilesSinceEnemySpawn = 0;
	[HideInInspector] public int numEnemiesActive = 0;
	[HideInInspector] public int numMissilesLaunchedThisRound = 0;
	[HideInInspector] public int longestChainCompletedThisRound = 0;
	[HideInInspector] public int numTurnsTaken = 0;
	
	/// <summary>
	/// Index of the single skill slot that BoardUpdate pulses; IncrementCurrentPulsingSkill
	/// advances it and wraps at MAX_NUM_SKILLS.
	/// </summary>
	private int currentPulsingSkill;
	
	/// <summary>
	/// Set at the end of RevealBoardTiles to whether the tiles were freshly generated rather than
	/// kept from before.
	/// </summary>
	[HideInInspector] public bool newBoard = true;
	
	/// <summary>
	/// Handshake between AwardChain and RemoveChainTiles: AwardChain sets it, starts
	/// RemoveChainTiles and polls until RemoveChainTiles clears it at its end.
	/// </summary>
	private bool removeTilesActive;
	/// <summary>
	/// Set by PromptToClear3x3 and PromptToClearRow. While true, the next tile touch chooses the
	/// target of the destroy skill instead of building a chain.
	/// </summary>
	private bool destroyTileChoiceActive;
	
	[HideInInspector] public float skill_y_worldOffset = 0f;
	
	/// <summary>
	/// Pointer input in BoardUpdate is only read while this is true. RevealBoardTiles sets it after
	/// the last row appears and HideBoardTiles clears it at once.
	/// </summary>
	private bool boardVisible = false;
	/// <summary>
	/// Each flag blocks repeated fade requests of the same kind for 0.06 seconds; starting the
	/// opposite fade clears it.
	/// </summary>
	private bool tileFadeOutBusy;
	private bool tileFadeInBusy;
	
	/// <summary>
	/// Last tooltip shown by DoTooltipsAtStartOfLevel, so the same start-of-level tooltip is not
	/// shown twice in a row; ResetObject sets it back to NONE.
	/// </summary>
	private int lastToolTipType = (int)tooltipEnum.NONE;
	private int tutorialStep = 0;
	[HideInInspector] public bool tutorialManagerActive = false;
	[HideInInspector] public bool needMissileForTutorial = false;
	
	private bool healthTutorialShown = false;
	private bool moneyTutorialShown = false;
	private bool radarTutorialShown = false;
	
	/// <summary>
	/// Set by RemoveChainTiles when a chain left an enemy tile alive whose lifetime is above 1.
	/// AwardChain shows the matching tooltip from it when no chain-type tooltip applies.
	/// </summary>
	private bool enemyTileNotFullyDestroyed = false;
	private bool enemyTileNotDeadTutorialShown = false;
	
	/// <summary>
	/// Seconds a tile takes to fall one row. Fall times are multiples of it, and spawn delays grow
	/// by it for each row.
	/// </summary>
	private float SINGLE_DROP_TIME = 0.09f;
	
	/// <summary>
	/// When false, FillInBlankTiles fills gaps without enemy tiles. ClearAllTiles clears it before
	/// its refill, and FillInBlankTiles sets it back to true when it ends.
	/// </summary>
	private bool canSpawnEnemies = true;
	
	public float GetTileWidth() { return tileWidth; }
	public float GetSkillWidth() { return skillWidth; }
	
	public void SetTileMode(int mode) { tileMode = mode; }
	public bool IsTileModeRegular() { return ((tileMode == (int)tileModeEnum.REGULAR)?true:false); }
	public bool IsTileModeCard() { return ((tileMode == (int)tileModeEnum.CARD)?true:false); }
	public bool IsTileModeTicTacToe() { return ((tileMode == (int)tileModeEnum.TIC_TAC_TOE)?true:false); }
	
	private void LockTiles() { tilesLocked = true; }
	private void UnLockTiles() { tilesLocked = false; }
	public bool GetTilesLocked() { return tilesLocked; }
	
	public int GetChainLength() { return chainLength; }
	public int GetChainLength_noEnemies() { return chainLength_noEnemies; }
	public int GetChainPotency() { return chainPotency; }
	
	/// <summary>
	/// Returns the origin when there is no chain, so callers always get a position.
	/// </summary>
	public Vector3 GetStartingTilePos() {
		if(startingTile != null) {
			return startingTile.transform.position;
		}
		return new Vector3(0,0,0);
	}
	
	public Vector3 GetEndTilePos() {
		if(endTile != null) {
			return endTile.transform.position;
		}
		return new Vector3(0,0,0);
	}
	
	/// <summary>
	/// The top-left cell sits 2.5 tile widths left of and above marker_startingTile, so the six
	/// cell centres run from -2.5 to +2.5 widths around the marker. With tileWidth 1.12, cell (0,0)
	/// is at the marker plus (-2.8, +2.8) and cell (5,5) at the marker plus (2.8, -2.8). Each row
	/// down also lowers z by 0.1, so every row has its own depth.
	/// </summary>
	public Vector3 GetTilePosition(float row, float col) {
		float tileOffsetPerNum = tileWidth * 2.5f;
		Vector3 boardPos = marker_startingTile.transform.position;
		boardPos.x -= tileOffsetPerNum;
		boardPos.y += tileOffsetPerNum;
		boardPos.z -= row * 0.1f;
		
		Vector3 newPos = new Vector3(0,0,0);
		newPos.x = boardPos.x + (col * tileWidth);
		newPos.y = boardPos.y - (row * tileWidth);
		newPos.z = boardPos.z;
		return newPos;
	}
	
	/// <summary>
	/// Places the five slots 1.2 units apart, centred on marker_startingSkill: slot 0 is 2.4 to its
	/// left, slot 2 on it and slot 4 2.4 to its right.
	/// </summary>
	private Vector3 GetSkillPosition(float num) {
		Vector3 newPos = new Vector3(0,0,0);
		newPos.x = (marker_startingSkill.transform.position.x - 2.40f) + (num * 1.20f);
		newPos.y = marker_startingSkill.transform.position.y;
		newPos.z = marker_startingSkill.transform.position.z;
		return newPos;
	}
	
	/// <summary>
	/// Any mode value outside the three known ones falls back to the regular tile set.
	/// </summary>
	private int GetRandomTileType() {
		if(tileMode == (int)tileModeEnum.REGULAR) {
			return GetRandomRegularTileType();
		}
		else if(tileMode == (int)tileModeEnum.CARD) {
			return GetRandomCardTileType();
		}
		else if(tileMode == (int)tileModeEnum.TIC_TAC_TOE) {
			return GetRandomTicTacToeTileType();
		}
		else {
			return GetRandomRegularTileType();
		}
	}
	
	/// <summary>
	/// Each of the four types gets a quarter of the range. Once numMissilesOnBoard has reached
	/// numMissilesOnBoardMax, a roll above 0.75 falls into the health branch, so health comes up
	/// half the time and no missiles are made. Each missile raises the count as soon as it is
	/// handed out, so one refill cannot pass the cap.
	/// </summary>
	private int GetRandomRegularTileType() {
		int randomType = (int)tileTypeEnum.MISSILE;
		float rand = Random.value;
		if(rand > 0.75f && numMissilesOnBoard < numMissilesOnBoardMax) {
			// missile
			randomType = (int)tileTypeEnum.MISSILE;
			numMissilesOnBoard++;
		}
		else if(rand > 0.50f) {
			// heart
			randomType = (int)tileTypeEnum.HEALTH;
		}
		else if(rand > 0.25f) {
			// radar image
			randomType = (int)tileTypeEnum.DEFENSE;
		}
		else {
			// coin
			randomType = (int)tileTypeEnum.MONEY;
		}
		return randomType;
	}
	
	/// <summary>
	/// Each suit gets a quarter of the range; card mode has no cap on any suit.
	/// </summary>
	private int GetRandomCardTileType() {
		int randomType = (int)tileTypeEnum.HEART;
		float rand = Random.value;
		if(rand > 0.75f) {
			// heart
			randomType = (int)tileTypeEnum.HEART;
		}
		else if(rand > 0.50f) {
			// spade
			randomType = (int)tileTypeEnum.SPADE;
		}
		else if(rand > 0.25f) {
			// diamond
			randomType = (int)tileTypeEnum.DIAMOND;
		}
		else {
			// club
			randomType = (int)tileTypeEnum.CLUB;
		}
		return randomType;
	}
	
	private int GetRandomTicTacToeTileType() {
		int randomType = (int)tileTypeEnum.X_TILE;
		float rand = Random.value;
		if(rand > 0.5f) {
			// X
			randomType = (int)tileTypeEnum.X_TILE;
		}
		else {
			// O
			randomType = (int)tileTypeEnum.O_TILE;
		}
		return randomType;
	}
	
	/// <summary>
	/// The range is split into bands of 0.20: above 0.80 DESTROY_3_X_3, above 0.60 PEACE, above
	/// 0.40 HEALTH, above 0.20 DAMAGE, otherwise MONEY. For example, a roll of 0.85 gives
	/// DESTROY_3_X_3 in regular mode.
	/// </summary>
	public int GetInstantUseItemType() {
		int randomType = (int)instantUseItemEnum.MONEY;
		float rand = Random.value;
		
		// Card mode never rolls DESTROY_3_X_3. Its 20% share falls through to PEACE.
		if(rand > 0.80f && tileMode != (int)tileModeEnum.CARD) {
			randomType = (int)instantUseItemEnum.DESTROY_3_X_3;
		}
		else if(rand > 0.60f) {
			randomType = (int)instantUseItemEnum.PEACE;
		}
		else if(rand > 0.40f) {
			randomType = (int)instantUseItemEnum.HEALTH;
		}
		else if(rand > 0.20f) {
			randomType = (int)instantUseItemEnum.DAMAGE;
		}
		else {
			randomType = (int)instantUseItemEnum.MONEY;
		}
		return randomType;
	}
	
	/// <summary>
	/// Only plain missile tiles count as attack tiles.
	/// </summary>
	public bool GetIsAttackType(int type) {
		if(type == (int)tileTypeEnum.MISSILE) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Moves to the next slot, wrapping to 0 after the last, and steps once more if the new slot's
	/// skill is not available. For example, from index 4 it wraps to 0, and if slot 0 is
	/// unavailable it lands on 1.
	/// </summary>
	public void IncrementCurrentPulsingSkill() {
		currentPulsingSkill++;
		
		if(currentPulsingSkill >= MAX_NUM_SKILLS) {
			currentPulsingSkill = 0;
		}
		
		if(!skill[currentPulsingSkill].IsSkillAvailable()) {
			currentPulsingSkill++;
			
			if(currentPulsingSkill >= MAX_NUM_SKILLS) {
				currentPulsingSkill = 0;
			}
		}
	}
	
	/// <summary>
	/// Writes each tile's lifetime, potency, type and enemy type, plus three round counters, to
	/// P31Prefs. Keys join the row and column digits, so row 2, column 3 gives boardstate23potency.
	/// With at most 6 rows and 6 columns, each pair is two single digits and no two cells share a
	/// key.
	/// </summary>
	public void SaveBoardState() {
		for(int i = 0; i < row.Length; i++) {
			for(int u = 0; u < row[i].col.Length; u++) {
				P31Prefs.setInt("boardstate" + i + u + "powerTokenLifetime", row[i].col[u].powerTokenLifetime);
				P31Prefs.setInt("boardstate" + i + u + "potency", row[i].col[u].potency);
				P31Prefs.setInt("boardstate" + i + u + "type", row[i].col[u].GetTileType());
				P31Prefs.setInt("boardstate" + i + u + "enemyType", row[i].col[u].enemyType);
			}
		}
		P31Prefs.setInt("boardstatenumTurnsTaken", numTurnsTaken);
		P31Prefs.setInt("boardstatenumMissilesLaunchedThisRound", numMissilesLaunchedThisRound);
		P31Prefs.setInt("boardstatelongestChainCompletedThisRound", longestChainCompletedThisRound);
	}
	
	/// <summary>
	/// Reads back what SaveBoardState wrote; it walks row[], so the tiles must already exist. Each
	/// tile is soft reset first and then given its saved values, and a stored lifetime of 0 or less
	/// becomes -1. The sprite is set straight from the saved type, and the potency text is shown
	/// only for a positive saved potency.
	/// </summary>
	private void RestoreBoardState() {
		for(int i = 0; i < row.Length; i++) {
			for(int u = 0; u < row[i].col.Length; u++) {
				row[i].col[u].SoftResetObject();
				if(P31Prefs.getInt("boardstate" + i + u + "powerTokenLifetime") > 0) {
					row[i].col[u].powerTokenLifetime = P31Prefs.getInt("boardstate" + i + u + "powerTokenLifetime");
				}
				else {
					row[i].col[u].powerTokenLifetime = -1;
				}
				row[i].col[u].potency = P31Prefs.getInt("boardstate" + i + u + "potency");
				row[i].col[u].SetTileType(P31Prefs.getInt("boardstate" + i + u + "type"));
				row[i].col[u].enemyType = P31Prefs.getInt("boardstate" + i + u + "enemyType");
				
				row[i].col[u].spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(row[i].col[u].GetTileType());
				
				if(row[i].col[u].potency > 0) {
					row[i].col[u].UpdatePotencyText();
				}
				else {
					row[i].col[u].HidePotencyText();
				}
			}
		}
		numTurnsTaken = P31Prefs.getInt("boardstatenumTurnsTaken");
		numMissilesLaunchedThisRound = P31Prefs.getInt("boardstatenumMissilesLaunchedThisRound");
		longestChainCompletedThisRound = P31Prefs.getInt("boardstatelongestChainCompletedThisRound");
	}
	
	/// <summary>
	/// Only endless levels save the board; ResetObject restores it when challenge_in_progress is
	/// set.
	/// </summary>
	private void OnApplicationQuit() {
		if(theHudScript.IsEndlessLevel()) {
			SaveBoardState();
		}
	}
	
	/// <summary>
	/// Losing focus or pausing drops any chain in progress, so the app does not come back with a
	/// half-drawn chain.
	/// </summary>
	void OnApplicationFocus(bool focus) {
		DismantleChain();
	}
	
	void OnApplicationPause(bool pause) {
		DismantleChain();
	}
	
	/// <summary>
	/// Builds the tiles and skills, saves the skill container's position and only then moves the
	/// container to y = -6. RevealSkillContainer later slides it back to the saved position, so the
	/// save must come before the move.
	/// </summary>
	protected override void Start() {
		base.Start();
		
		float screenAspectRatio = (float)Screen.width/Screen.height;
		if(screenAspectRatio >= 0.740f && screenAspectRatio <= 0.760f) {
			// iPad
			tileWidth = 1.12f;
		}
		else {
			// everything else
			tileWidth = 1.12f;
		}
		skillWidth = 1f;
		
		CreateNewBoardTiles();
		CreateNewBoardSkills();
		
		originalSkillsContainerPos = skillsContainer.transform.position;
		skillsContainer.transform.position = new Vector3(0, -6.0f, 0);
		
		pauseButton.SetActiveAndVisible(false);
		
		thePlayerScript.defenseXpAnimSprite.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.DEFENSE);
		thePlayerScript.moneySprite.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.MONEY);
		
		theOpponentScript.defenseXpAnimSprite.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.DEFENSE);
		theOpponentScript.moneySprite.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.MONEY);

		if(textMesh_chainLength != null) {
			textMesh_chainLength.renderer.enabled = false;
		}
		if(textMesh_chainValue != null) {
			textMesh_chainValue.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Counts down the drop sound timer, reads pointer input while the board is visible and
	/// unlocked, then updates power token and skill pulsing and the chain value text every call.
	/// </summary>
	public void BoardUpdate() {
		if(dropSoundDelay > 0) {
			dropSoundDelay -= Time.deltaTime;
		}
		
		if(boardVisible && !tilesLocked) {
			// The two layer masks let each raycast hit only tiles or only skills.
			int tileLayer = LayerMask.NameToLayer("Tile");
			int tileMask = 1 << tileLayer;
			
			int skillLayer = LayerMask.NameToLayer("Skill");
			int skillMask = 1 << skillLayer;
			
			Ray ray;
			RaycastHit hit;
			hit = new RaycastHit();

			// On press, a tile under the pointer is handed to UserTouchedTile, which starts a
			// chain or fires a power-up. A skill under the pointer is only marked as pressed,
			// because skills fire on release.
			if(Input.GetMouseButtonDown(0)) {
				ray = theCameraScript.camera.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray, out hit, float.PositiveInfinity, tileMask)) {
					if(hit.transform != null && hit.transform.tag == "Tile" && hit.collider && hit.collider.gameObject) {
						TileScript temp = hit.collider.gameObject.GetComponent<TileScript>();
						UserTouchedTile(temp, true);
					}
				}
				
				if(Physics.Raycast(ray, out hit, float.PositiveInfinity, skillMask)) {
					if(hit.transform != null && hit.transform && hit.transform.tag == "Skill") {
						SkillScript temp = hit.collider.gameObject.GetComponent<SkillScript>();
						temp.isPressedDown = true;
					}
				}
			}
			else if(Input.GetMouseButtonUp(0)) {
				// On release, a chain of three or more is awarded, and anything shorter is dropped
				// while the board fades back in. A skill fires only if the pointer is released
				// over a skill marked as pressed. All pressed marks are then cleared, so pressing
				// one skill and releasing elsewhere does nothing.
				if(chainLength >= 3) {
					StartCoroutine(AwardChain());
				}
				else {
					DismantleChain();
					FadeTilesIn();
				}
				
				ray = theCameraScript.camera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, float.PositiveInfinity, skillMask)) {
					if(hit.transform != null && hit.transform && hit.transform.tag == "Skill") {
						SkillScript temp = hit.collider.gameObject.GetComponent<SkillScript>();
						if(temp.isPressedDown) {
							temp.Activate();
						}
					}
				}
				
				for(int i = 0; i < MAX_NUM_SKILLS; i++) {
					if(skill[i] != null) {
						skill[i].isPressedDown = false;
					}
				}
			}
			else if(Input.GetMouseButton(0)) {
				// While held, the tile under the pointer is passed to UserTouchedTile each frame,
				// which extends the chain or cuts it back. A ChainKiller object under the pointer
				// drops the whole chain.
				ray = theCameraScript.camera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, float.PositiveInfinity, tileMask)) {
					if(hit.transform && (hit.transform.tag == "Tile")) {
						if(hit.collider && hit.collider.gameObject) {
							TileScript temp = hit.collider.gameObject.GetComponent<TileScript>();
							UserTouchedTile(temp, false);
						}
					}
					else if(hit.transform && (hit.transform.tag == "ChainKiller")) {
						if(hit.collider && hit.collider.gameObject) {
							if(startingTile != null) {
								// sever link via special object
								
								theMainScript.PlayThisSound((int)soundEnum.CHAIN_SEVERED, false);
								
								FadeTilesIn();
								
								DismantleChain();
							}
						}
					}
				}
				
				// A fast drag can pass over tiles between frames. A second ray is cast from the
				// chain's tail toward the pointer, no longer than the gap, and the first unlinked
				// tile it hits is offered to the chain. AddToChain still rejects that tile unless
				// it is adjacent and of the right type.
				if(endTile != null) {
					ray.origin = endTile.transform.position;
					
					Vector3 mp = theCameraScript.camera.ScreenToWorldPoint(Input.mousePosition);
					mp.z = ray.origin.z;
					Vector3 dir = mp - ray.origin;
					
					ray.direction = dir;
					
					if(Physics.Raycast(ray, out hit, dir.magnitude, tileMask)) {
						if(hit.transform && (hit.transform.tag == "Tile")) {
							if(hit.collider && hit.collider.gameObject) {
								TileScript temp = hit.collider.gameObject.GetComponent<TileScript>();
								
								if(!temp.IsInCurrentChain()) {
									UserTouchedTile(temp, false);
								}
							}
						}
					}
				}
			}
		}
		
		// Do power token pulsing and animation
		float lifetimePowerTokenColorPulsing = 0f;
		// Three pulse rates come from the HUD's half-, one- and two-second timers. For a curve
		// value v the scales are 0.9 + 0.2v, 0.94 + 0.12v and 0.96 + 0.08v, so the faster pulses
		// also swing wider.
		float[] pulseValues = new float[3];
		Vector3[] lifetimePowerTokenScalePulsing = new Vector3[3];
		lifetimePowerTokenScalePulsing[0] = new Vector3(1f, 1f, 1f);
		lifetimePowerTokenScalePulsing[1] = new Vector3(1f, 1f, 1f);
		lifetimePowerTokenScalePulsing[2] = new Vector3(1f, 1f, 1f);
		Color lifetimeTempColor = Color.white;
		
		pulseValues[0] = theHudScript.curve_zeroOneZero.Evaluate(theHudScript.halfSecondCurveTimer);
		pulseValues[1] = theHudScript.curve_zeroOneZero.Evaluate(theHudScript.oneSecondCurveTimer);
		pulseValues[2] = theHudScript.curve_zeroOneZero.Evaluate(theHudScript.twoSecondCurveTimer);
		
		lifetimePowerTokenColorPulsing = 0.9f + 0.20f * pulseValues[0];
		lifetimePowerTokenScalePulsing[0] = new Vector3(lifetimePowerTokenColorPulsing, lifetimePowerTokenColorPulsing, 1f);
		lifetimePowerTokenScalePulsing[0].z = 1f;
		lifetimePowerTokenColorPulsing = 0.94f + 0.12f * pulseValues[1];
		lifetimePowerTokenScalePulsing[1] = new Vector3(lifetimePowerTokenColorPulsing, lifetimePowerTokenColorPulsing, 1f);
		lifetimePowerTokenScalePulsing[1].z = 1f;
		lifetimePowerTokenColorPulsing = 0.96f + 0.08f * pulseValues[2];
		lifetimePowerTokenScalePulsing[2] = new Vector3(lifetimePowerTokenColorPulsing, lifetimePowerTokenColorPulsing, 1f);
		lifetimePowerTokenScalePulsing[2].z = 1f;
		
		int pulseIndex = 0;
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j] != null && row[i].col[j].IsEnemy() && !row[i].col[j].tileIsSpawning) {
					// The tile's lifetime picks the rate: a lifetime of 2 or less uses index 0
					// (the half-second timer), 3 uses index 1, and 4 or more uses index 2, so a
					// lifetime of 5 gives 5 - 2 = 3, clamped to 2. Brightness is 0.5 + 0.5v times
					// the power token colour. Alpha is copied from the tile sprite so a running
					// fade is kept.
					pulseIndex = Mathf.Clamp(row[i].col[j].powerTokenLifetime - 2, 0, 2);
					lifetimePowerTokenColorPulsing = 0.5f + 0.5f*pulseValues[pulseIndex];
					
					row[i].col[j].spritePowerTokenObj.scale = lifetimePowerTokenScalePulsing[pulseIndex];
					lifetimeTempColor = lifetimePowerTokenColorPulsing * miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
					lifetimeTempColor.a = row[i].col[j].spriteAnimObj.color.a;
					row[i].col[j].spritePowerTokenObj.color = lifetimeTempColor;
				}
			}
		}
		
		// Skill pulsing
		Color tempColor = Color.white;
		float pulsingColor = 0f;
		
		// Only one slot pulses at a time. Each colour channel c moves toward 0.9 by the curve
		// value p as c + (0.9 - c)p, so p = 0 keeps the skill's colour and p = 1 gives 0.9 on
		// every channel.
		int spi = currentPulsingSkill;
		pulsingColor = theHudScript.curve_oneZeroPause.Evaluate(theHudScript.halfSecondCurveTimer);
		if(skill[spi] != null) {
			if(thePlayerScript.IsSkillActive(skill[spi].GetSkillType()) && skill[spi].IsSkillAvailable() && !skill[spi].GetColorLocked()) {
				Color pulsingColorA = miscFuncs.GetColorForSkillType(skill[spi].GetSkillType());
				tempColor.r = 0.9f - pulsingColorA.r;
				tempColor.g = 0.9f - pulsingColorA.g;
				tempColor.b = 0.9f - pulsingColorA.b;
				
				pulsingColorA += tempColor * pulsingColor;
				
				skill[spi].meshObj.color = pulsingColorA;
			}
		}
		
		// While a chain exists and the value text is on, the text is placed at x = -100 and 2
		// units below the board's z. Once the chain is gone, the text is hidden.
		if(chainLength > 0 && textMesh_chainValue.renderer.enabled) {
			Vector3 chainValueDisplayPos = new Vector3(-100, 0, 0);
			chainValueDisplayPos.z = theBoardScript.transform.position.z - 2.0f;
			textMesh_chainValue.transform.position = chainValueDisplayPos;
		}
		else if(textMesh_chainValue.renderer.enabled) {
			textMesh_chainValue.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Runs the enemy half of a turn. The first pass lowers each enemy tile's lifetime by one,
	/// except on the turn the tile spawned (isNewPowerToken), and counts the tiles that reached 0
	/// by kind. Those tiles then fire in a fixed order, health, defense, money, then missiles, with
	/// tactics also holding missiles back, and each kind waits for the kinds before it.
	/// </summary>
	public IEnumerator AdvanceTurn_Board() {
		bool delayForAttack = false;
		
		int numHealth = 0;
		int numDefense = 0;
		int numMoney = 0;
		int numMissiles = 0;
		int numTactics = 0;
		
		float extraHealthDelay = 0f;
		float extraDefenseDelay = 0f;
		float extraMoneyDelay = 0f;
		float extraMissileDelay = 0f;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j] != null && row[i].col[j].IsEnemy()) {
					if(!row[i].col[j].isNewPowerToken) {
						row[i].col[j].powerTokenLifetime--;
						row[i].col[j].UpdateLifetimeText();
					}
					row[i].col[j].isNewPowerToken = false;
					
					if(row[i].col[j].powerTokenLifetime == 0) {
						delayForAttack = true;
						if(row[i].col[j].enemyType == (int)tileTypeEnum.HEALTH) {
							numHealth++;
						}
						else if(row[i].col[j].enemyType == (int)tileTypeEnum.DEFENSE) {
							numDefense++;
						}
						else if(row[i].col[j].enemyType == (int)tileTypeEnum.MONEY) {
							numMoney++;
						}
						else if(row[i].col[j].enemyType == (int)tileTypeEnum.MISSILE) {
							numMissiles++;
						}
						else if(row[i].col[j].IsEnemyTactic()) {
							numTactics++;
						}
					}
				}
			}
		}
		// When any tile fires, all tiles fade to alpha 0 after 0.1 seconds, before the launches
		// start.
		if(delayForAttack) {
			yield return new WaitForSeconds(0.1f);
			theBoardScript.FadeTilesOut(0f, (int)tileTypeEnum.NONE, true, false);
		}
		
		// Each kind present pushes every later kind back by 0.4 seconds plus 0.15 for each of its
		// tiles. For example, with 2 health tiles and 1 missile tile, missiles start 0.4 + 2 ×
		// 0.15 = 0.7 seconds after health. Tactics only delay missiles and fire without an offset
		// of their own.
		float tempExtraDelay = 0f;
		if(numHealth > 0) {
			tempExtraDelay = 0.4f + (numHealth * 0.15f);
			if(numDefense > 0) extraDefenseDelay += tempExtraDelay;
			if(numMoney > 0) extraMoneyDelay += tempExtraDelay;
			if(numMissiles > 0) extraMissileDelay += tempExtraDelay;
		}
		if(numDefense > 0) {
			tempExtraDelay = 0.4f + (numDefense * 0.15f);
			if(numMoney > 0) extraMoneyDelay += tempExtraDelay;
			if(numMissiles > 0) extraMissileDelay += tempExtraDelay;
		}
		if(numMoney > 0) {
			tempExtraDelay = 0.4f + (numMoney * 0.15f);
			if(numMissiles > 0) extraMissileDelay += tempExtraDelay;
		}
		if(numTactics > 0) {
			tempExtraDelay = 0.4f + (numTactics * 0.15f);
			if(numMissiles > 0) extraMissileDelay += tempExtraDelay;
		}
		
		// Within a kind, each tile fires 0.15 seconds after the one before, and its ResetObject is
		// invoked by name at the same moment it fires. Bomber and biohazard tactics act and reset
		// at once.
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j] != null && row[i].col[j].IsEnemy() && row[i].col[j].powerTokenLifetime == 0) {
					if(row[i].col[j].enemyType == (int)tileTypeEnum.HEALTH) {
						theObjectsControllerScript.HealOpponent(row[i].col[j].transform.position, row[i].col[j].GetTileType_EnemyCheck(), row[i].col[j].potency, 0.4f, 0.2f + extraHealthDelay);
						row[i].col[j].Invoke("ResetObject", 0.2f + extraHealthDelay);
						extraHealthDelay += 0.15f;
					}
					else if(row[i].col[j].enemyType == (int)tileTypeEnum.DEFENSE) {
						theObjectsControllerScript.OpponentDefenseActivated(row[i].col[j].transform.position, row[i].col[j].potency, 0.4f, 0.2f + extraDefenseDelay);
						row[i].col[j].Invoke("ResetObject", 0.2f + extraDefenseDelay);
						extraDefenseDelay += 0.15f;
					}
					else if(row[i].col[j].enemyType == (int)tileTypeEnum.MONEY) {
						theObjectsControllerScript.OpponentMoneyActivated(row[i].col[j].transform.position, row[i].col[j].potency, 0.4f, 0.2f + extraMoneyDelay);
						row[i].col[j].Invoke("ResetObject", 0.2f + extraMoneyDelay);
						extraMoneyDelay += 0.15f;
					}
					else if(row[i].col[j].enemyType == (int)tileTypeEnum.MISSILE) {
						theObjectsControllerScript.AttackPlayer(row[i].col[j].transform.position, row[i].col[j].GetTileType_EnemyCheck(), row[i].col[j].potency,
							0.4f, 0.2f + extraMissileDelay);
						row[i].col[j].Invoke("ResetObject", 0.2f + extraMissileDelay);
						theMainScript.PlayThisSound((int)soundEnum.LAUNCH_ENEMY_MISSILE, true, 0.2f + extraMissileDelay);
						extraMissileDelay += 0.15f;
					}
					else if(row[i].col[j].enemyType == (int)tileTypeEnum.POWERUP_BOMBER) {	//tactic
						StartCoroutine(LaunchDirectDamageTactic(true, row[i].col[j].potency, row[i].col[j].transform.position));
						theMainScript.PlayThisSound((int)soundEnum.LAUNCH_ENEMY_MISSILE, true);
						row[i].col[j].ResetObject();
					}
					else if(row[i].col[j].enemyType == (int)tileTypeEnum.POWERUP_BIOHAZARD) {	//tactic
						thePlayerScript.ActivateBiohazard(row[i].col[j].transform.position);
						theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN_B);
						row[i].col[j].ResetObject();
					}
				}
			}
		}
		
		// The wait covers the last launch: 0.6 seconds plus every kind's accumulated offset. When
		// no tile fires, the turn only pauses 0.15 seconds.
		if(delayForAttack) {
			yield return new WaitForSeconds(0.6f + extraHealthDelay + extraDefenseDelay + extraMoneyDelay + extraMissileDelay);
		}
		else {
			yield return new WaitForSeconds(0.15f);
		}
		
		// These spawn counters rise once per enemy turn and go back to 0 in ResetObject.
		turnsSinceEnemyMissileSpawn++;
		turnsSinceEnemyHealthSpawn++;
		turnsSinceEnemyDefenseSpawn++;
		turnsSinceEnemyMoneySpawn++;
		
		yield return null;
	}
	
	/// <summary>
	/// Passes the turn to every skill slot; it reads all MAX_NUM_SKILLS entries, so
	/// CreateNewBoardSkills must have filled every slot.
	/// </summary>
	public void AdvanceTurn_Board_PostPlayer() {
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			skill[i].AdvanceTurn();
		}
	}
	
	/// <summary>
	/// Card mode is won when theOpponentScript.numEnemyCardTiles is 0 or less and the board holds
	/// no enemy tiles. The enemy count is refreshed first so that tiles cleared just before are
	/// included.
	/// </summary>
	private void CheckIfCardModeWon() {
		if(IsTileModeCard()) {
			ComputeNumEnemies();
			if(theOpponentScript.numEnemyCardTiles <= 0 && numEnemiesActive <= 0) {
				thePlayerScript.LevelWon();
			}
		}
	}
	
	public void DoLevelEndTasks() {
		StopCoroutine("AdvanceTurn_Board");
	}
	
	/// <summary>
	/// Returns the board to a fresh round: drops the chain, zeros the counters, stops the tutorial
	/// and reassigns the skills. An endless level with a challenge in progress restores the saved
	/// board and reveals it without regenerating tiles; any other level reveals a new board. The
	/// in-memory tutorial flags are only cleared on the tutorial level, so on other levels they
	/// carry over between rounds.
	/// </summary>
	public override void ResetObject() {
		base.ResetObject();
		
		DismantleChain();
		chainLength = 0;
		chainLength_noEnemies = 0;
		chainPotency = 0;
		
		numEnemiesActive = 0;
		numMissilesOnBoard = 0;
		turnsSinceEnemyMissileSpawn = 0;
		turnsSinceEnemyHealthSpawn = 0;
		turnsSinceEnemyDefenseSpawn = 0;
		turnsSinceEnemyMoneySpawn = 0;
		
		numMissilesLaunchedThisRound = 0;
		longestChainCompletedThisRound = 0;
		numTurnsTaken = 0;
		
		startingTile = null;
		endTile = null;
		
		tutorialManagerActive = false;
		
		// Stopping by name works here because DoTooltipsAtStartOfLevel starts TutorialManager by
		// name.
		StopCoroutine("TutorialManager");
		lastToolTipType = (int)tooltipEnum.NONE;
		
		ResetSkills();
		
		// RestoreBoardState has to run before RevealBoardTiles(false): with false, only empty
		// cells are regenerated, so the restored tiles are kept.
		if(theHudScript.IsEndlessLevel() && P31Prefs.getInt("challenge_in_progress") > 0) {
			RestoreBoardState();
			
			StartCoroutine(RevealBoardTiles(false));
			
			thePlayerScript.RestoreSkillRechargeTimes();
		}
		else {
			StartCoroutine(RevealBoardTiles(true));
		}
		
		destroyTileChoiceActive = false;
		
		if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A) {
			healthTutorialShown = false;
			moneyTutorialShown = false;
			radarTutorialShown = false;
			enemyTileNotDeadTutorialShown = false;
		}
		
		needMissileForTutorial = false;
		
		tilesLocked = false;
	}

	/// <summary>
	/// Plays one of two drop sounds at random, with pitch between 1 and 1.2, at most once every
	/// 0.08 seconds.
	/// </summary>
	public void PlayTileDropSound() {
		if(theMainScript.GetSoundEnabled() && dropSoundDelay <= 0) {
			dropSoundDelay = 0.08f;
			int type = (int)soundEnum.TILE_DROP_D;
			float rand = Random.value;
			if(rand > 0.50f) {
				// drop D
				type = (int)soundEnum.TILE_DROP_D;
			}
			else {
				// drop B
				type = (int)soundEnum.TILE_DROP_B;
			}
			
			theMainScript.PlayThisSound(type, Random.Range(1f, 1.2f));
		}
	}
	
	/// <summary>
	/// Card mode plays a card pickup sound and the other modes play a tick, both pitched between 1
	/// and 1.2.
	/// </summary>
	private void PlayTileSelectedSound(int tileType, bool isPowerToken) {
		if(IsTileModeCard()) {
			theMainScript.PlayThisSound((int)soundEnum.CARD_PICKUP, Random.Range(1f, 1.2f));
		}
		else {
			theMainScript.PlayThisSound((int)soundEnum.TILE_AWARD_TICK, Random.Range(1f, 1.2f));
		}
	}
	
	/// <summary>
	/// The sound is chosen from currentChainType, so this must run before the chain is dismantled.
	/// Types without a case play CHA_CHING at a pitch between 0.95 and 1.05.
	/// </summary>
	private void PlayChainAwardedSound(int tileType) {
		switch(currentChainType) {
			case (int)tileTypeEnum.MISSILE:
				theMainScript.PlayThisSound((int)soundEnum.MISSILE_LAUNCH, true);
				break;
			case (int)tileTypeEnum.HEALTH:
				theMainScript.PlayThisSound((int)soundEnum.POTION_PICKUP, true);
				break;
			case (int)tileTypeEnum.MONEY:
				theMainScript.PlayThisSound((int)soundEnum.MONEY_PICKUP, true);
				break;
			case (int)tileTypeEnum.DEFENSE:
				theMainScript.PlayThisSound((int)soundEnum.RADAR_PICKUP, true);
				break;
			default:
				theMainScript.PlayThisSound((int)soundEnum.CHA_CHING, Random.Range(0.95f, 1.05f));
				break;
		}
	}
	
	/// <summary>
	/// Entry point for every touched tile. During a destroy-skill choice, the tile becomes that
	/// skill's target. Otherwise, a tile already in the chain cuts the chain back to it and any
	/// other tile is offered to AddToChain. The pick sound only plays when a tile was added; a cut
	/// plays its own sound inside SeverChainToTile.
	/// </summary>
	public void UserTouchedTile(TileScript newTile, bool onMouseDown) {
		if(newTile == null) {
			Debug.LogError("UserTouchedTile tile is null");
			return;
		}
		if(destroyTileChoiceActive) {
			StartCoroutine("TriggerDestroyTileChoice", newTile);
			return;
		}
		
		bool chainStateChanged = false;
		
		if(newTile.IsInCurrentChain()) {
			if(SeverChainToTile(newTile)) {
				ComputeConnectorLines();
			}
		}
		else {
			chainStateChanged = AddToChain(newTile);
		}
		
		if(chainStateChanged) {
			PlayTileSelectedSound(newTile.GetTileType_EnemyCheck(), newTile.IsEnemy());
			ComputeConnectorLines();
		}
	}
	
	/// <summary>
	/// Adds a tile to the tail of the chain and returns whether the chain changed; enemy tactic
	/// tiles never join.
	/// </summary>
	private bool AddToChain(TileScript newTile) {
		if(newTile == null || newTile.IsEnemyTactic()) {
			return false;
		}
		
		bool chainStateChanged = false;

		// For the first tile, a power-up fires at once through UsePowerUp and starts no chain. Any
		// other tile becomes both head and tail, and every tile not of the chain's type fades to
		// 0.35 alpha. A multiplier as first tile leaves currentChainType as it was, which is NONE
		// after a dismantle.
		if(startingTile == null) {
			// No tiles yet in the chain.
			if(newTile.IsPowerUp()) {
				StartCoroutine(UsePowerUp(newTile));
				return false;
			}
			
			startingTile = newTile;
			startingTile.nextTile = null;
			startingTile.prevTile = null;
			startingTile.SetIsInCurrentChain(true, true);
			
			endTile = newTile;
			
			chainStateChanged = true;
			
			if(!startingTile.IsMultiplierTile()) {
				currentChainType = newTile.GetTileType();
			}
			FadeTilesOut(0.35f, currentChainType, false, false);
		}
		else {
			// A chain that so far holds only multiplier tiles has type NONE and accepts any type.
			// The first non-multiplier tile fixes the chain's type.
			if(currentChainType == (int)tileTypeEnum.NONE || newTile.GetTileType() == currentChainType || newTile.IsMultiplierTile()) {
				// Check for any adjacent tiles, only matters when the endTile != startingTile
				if(Mathf.Abs(newTile.GetTileRow() - endTile.GetTileRow()) <= 1 && Mathf.Abs(newTile.GetTileCol() - endTile.GetTileCol()) <= 1) {
					// Adjacent includes diagonals: the row and the column may each differ from the
					// tail's by at most 1. For example, a tail at (2,2) accepts (1,1) or (3,2) but
					// not (2,4). The old tail and the new tile are linked both ways, and the new
					// tile becomes the tail.
					TileScript tempTile = endTile;
					endTile.nextTile = newTile;
					endTile = newTile;
					endTile.prevTile = tempTile;
					endTile.SetIsInCurrentChain(true, true);
					chainStateChanged = true;
					
					if(currentChainType == (int)tileTypeEnum.NONE && !endTile.IsMultiplierTile()) {
						currentChainType = endTile.GetTileType();
					}
				}
			}
		}
		
		// Potency and the chain texts depend on every link, so they are rebuilt after each change.
		if(chainStateChanged) {
			ComputeChainLength();
			UpdateTilePotencyTexts(chainPotency);
		}
		return chainStateChanged;
	}
	
	/// <summary>
	/// Pops tiles off the tail until thisTile is the tail again. For example, in chain A-B-C-D,
	/// touching B unlinks D, then C, and stops with B as the tail. Touching the tail itself changes
	/// nothing, and if thisTile is never reached the loop stops at the head.
	/// </summary>
	private bool SeverChainToTile(TileScript thisTile) {
		if(thisTile == null || endTile == null) {
			return false;
		}
		if(thisTile == endTile) {
			return false;
		}
		
		bool chainStateChanged = false;
		TileScript tempTile = null;
		
		while(endTile.prevTile != null) {
			tempTile = endTile;
			endTile = endTile.prevTile;
			endTile.nextTile = null;
			tempTile.SetIsInCurrentChain(false, true);
			tempTile.prevTile = null;
			
			chainStateChanged = true;
			if(endTile == thisTile) {
				break;
			}
		}
		if(chainStateChanged) {
			ComputeChainLength();
			UpdateTilePotencyTexts(chainPotency);
			
			theMainScript.PlayThisSound((int)soundEnum.CHAIN_SEVERED, false);
		}

		return chainStateChanged;
	}
	
	/// <summary>
	/// Unlinks the whole chain. Potency texts are reset while startingTile still points at the
	/// chain, because UpdateTilePotencyTexts walks from it. The clearing pass scans the whole grid
	/// rather than the links and skips power-up tiles. The null check covers calls that arrive
	/// before CreateNewBoardTiles has built row[].
	/// </summary>
	private void DismantleChain() {
		if(row == null) {
			return;
		}
		UpdateTilePotencyTexts(0);
		startingTile = null;
		endTile = null;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j] != null && row[i].col[j].IsInCurrentChain() && !row[i].col[j].IsPowerUp()) {
					row[i].col[j].SetIsInCurrentChain(false, false);
				}
			}
		}
		ComputeChainLength();
		ComputeConnectorLines();
	}
	
	/// <summary>
	/// Recounts enemy tiles over the whole grid; it reads every cell, so the grid must be built and
	/// every cell filled.
	/// </summary>
	public void ComputeNumEnemies() {
		numEnemiesActive = 0;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j].IsEnemy()) {
					numEnemiesActive++;
				}
			}
		}
	}
	
	/// <summary>
	/// Walks the links from startingTile to total the length, the non-enemy length and the potency.
	/// The length text is hidden when no enemy is linked, the value text when only enemies are, and
	/// both when the chain is empty.
	/// </summary>
	private void ComputeChainLength() {
		chainLength = 0;
		chainLength_noEnemies = 0;
		chainPotency = 0;
		int chainType = (int)tileTypeEnum.NONE;
		bool hasEnemies = false;
		TileScript tempTile;
		
		// Each tile adds 3 potency, plus any BASE_TILE_DAMAGE mod power. For example, a 5-tile chain
		// with a +1 bonus gives 5 × 4 = 20 potency against every enemy in the chain.
		int tilePower = 3;
		if(thePlayerScript.IsModActive((int)modTypeEnum.BASE_TILE_DAMAGE)) {
			tilePower += miscFuncs.GetModPower((int)modTypeEnum.BASE_TILE_DAMAGE);
		}
		
		for(tempTile = startingTile; tempTile != null; tempTile = tempTile.nextTile) {
			chainLength++;
			if(chainType == (int)tileTypeEnum.NONE && !tempTile.IsMultiplierTile()) {
				chainType = tempTile.GetTileType();
			}
			if(tempTile.IsEnemy()) {
				hasEnemies = true;
			}
			else {
				chainLength_noEnemies++;
			}
			chainPotency += tilePower;
		}
		
		if(chainLength > 0) {
			if(!hasEnemies) {
				textMesh_chainLength.renderer.enabled = false;
			}
			
			if(chainLength_noEnemies <= 0) {
				textMesh_chainValue.renderer.enabled = false;
			}
		}
		else {
			textMesh_chainLength.renderer.enabled = false;
			textMesh_chainValue.renderer.enabled = false;
		}
		
		// The chain type is recomputed from the links, so a sever that removes the only typed tile
		// returns the chain to NONE.
		currentChainType = chainType;
	}
	
	private bool CheckIfDefenseChainValid() {
		if(currentChainType == (int)tileTypeEnum.DEFENSE) {
			for(TileScript tileTemp = startingTile; tileTemp != null; tileTemp = tileTemp.nextTile) {
				if(tileTemp.GetTileType() == (int)tileTypeEnum.DEFENSE) {
					return true;
				}
			}
			theHudScript.AddFloatingText("No Radar\nIn Chain!", new Vector3(0f, 0f, 0f), 0, 0.65f);
			theHudScript.SetLastFloatingTextLifetime(2f);
			theHudScript.SetLastFloatingTextGradients(Color.red, Color.white);
			theHudScript.SetLastFloatingTextSpeed(new Vector2(0f, 0.2f));
			theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, true);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Gives the same value to every linked tile's potency text; callers pass chainPotency while a
	/// chain is drawn and 0 when it is dropped.
	/// </summary>
	private void UpdateTilePotencyTexts(int valueDeduction) {
		for(TileScript tileTemp = startingTile; tileTemp != null; tileTemp = tileTemp.nextTile) {
			tileTemp.UpdatePotencyText(valueDeduction);
		}
	}
	
	/// <summary>
	/// Awards a released chain of three or more. Tiles stay locked through the whole sequence:
	/// count, remove, award, the objects controller's turn, refill and the upgrade check. The chain
	/// type is copied first because RemoveChainTiles ends with DismantleChain, which sets
	/// currentChainType to NONE before the tooltips at the end read it.
	/// </summary>
	private IEnumerator AwardChain() {
		LockTiles();
		TileScript tempTile = startingTile;
		int tempChainType = currentChainType;
		int numMissiles = 0;
		int numHealth = 0;
		int numCoins = 0;
		int numBombers = 0;
		int numDefense = 0;
		int numCardSuits = 0;
		int numX = 0;
		int numO = 0;
		int numEnemies = 0;
		int totalNumCleared = 0;
		int numDoublers = 0;
		int bonus = 0;
		bool countTile = true;
		
		float time = 0.4f;
		float delay = 0.066f;
		
		numTurnsTaken++;
		
		while(tempTile != null) {
			bonus = 0;
			countTile = true;
			
			// Every linked enemy loses the full chain potency. For example, a 4-tile chain at 3
			// potency per tile deals 12: an enemy with 10 is destroyed and counted by its type,
			// while one with 15 keeps 3, is counted in numEnemies and gives no award.
			if(tempTile.IsEnemy()) {
				tempTile.potency -= chainPotency;
				if(tempTile.potency > 0) {
					numEnemies++;
					countTile = false;
					tempTile.EmitParticles();
					theMainScript.PlayDamageEnemyTileSound();
				}
				else {
					theMainScript.PlayThisSound((int)soundEnum.DESTROY_ENEMY_TILE, false);
				}
			}
			
			if(countTile) {
				switch(tempTile.GetTileType_EnemyCheck()) {
					case (int)tileTypeEnum.MISSILE:
						numMissiles += 1 + bonus;
						break;
					case (int)tileTypeEnum.HEALTH:
						numHealth += 1 + bonus;
						break;
					case (int)tileTypeEnum.MONEY:
						numCoins += 1 + bonus;
						break;
					case (int)tileTypeEnum.DEFENSE:
						numDefense += 1 + bonus;
						break;
					case (int)tileTypeEnum.DOUBLER:
						numDoublers += 1 + bonus;
						break;
					case (int)tileTypeEnum.HEART:
					case (int)tileTypeEnum.DIAMOND:
					case (int)tileTypeEnum.CLUB:
					case (int)tileTypeEnum.SPADE:
						numCardSuits += 1 + bonus;
						break;
					case (int)tileTypeEnum.X_TILE:
						numX += 1 + bonus;
						break;
					case (int)tileTypeEnum.O_TILE:
						numO += 1 + bonus;
						break;
				}
			}
			tempTile = tempTile.nextTile;
		}
		// The total includes surviving enemies, so it counts links rather than removed tiles. It
		// drives the voice line above 8, the longest-chain record and the power-up rule in
		// RemoveChainTiles.
		totalNumCleared = numBombers + numMissiles + numHealth + numDefense + numCoins + numDoublers + numCardSuits + numX + numO + numEnemies;
		
		// The sound and the particle colour read currentChainType before RemoveChainTiles clears
		// it.
		PlayChainAwardedSound(currentChainType);
		
		if(fx_chain_cleared != null) {
			fx_chain_cleared.transform.position = GetEndTilePos();
			fx_chain_cleared.startColor = miscFuncs.GetColorForTileType(currentChainType);
			fx_chain_cleared.Play();
		}
		removeTilesActive = true;
		StartCoroutine(RemoveChainTiles(totalNumCleared, time, delay));
		
		// Polled each frame until RemoveChainTiles clears the flag at its end.
		while(removeTilesActive) {
			yield return new WaitForSeconds(0f);
		}
		
		if(totalNumCleared > 8) {
			theMainScript.PlayGoodRobotVoice(totalNumCleared, 0.1f);
		}
		
		if(totalNumCleared > longestChainCompletedThisRound) {
			longestChainCompletedThisRound = totalNumCleared;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		// Each non-empty count is passed to the player; missiles also reach GiveTileAwards here,
		// besides the attack that RemoveChainTiles already launched.
		if(numMissiles > 0) {
			thePlayerScript.GiveTileAwards((int)tileTypeEnum.MISSILE, numMissiles, time, delay);
		}
		if(numHealth > 0) {
			thePlayerScript.GiveTileAwards((int)tileTypeEnum.HEALTH, numHealth, time, delay);
		}
		if(numCoins > 0) {
			thePlayerScript.GiveTileAwards((int)tileTypeEnum.MONEY, numCoins, time, delay);
		}
		if(numDefense > 0) {
			thePlayerScript.GiveTileAwards((int)tileTypeEnum.DEFENSE, numDefense, time, delay);
		}
		if(numCardSuits > 0) {
			thePlayerScript.GiveCardMoney(numCardSuits, time, delay);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		// If the level ended during the award, the board is neither refilled nor advanced. Card
		// mode refills and fades in before the enemy turn as well as after it.
		if(!thePlayerScript.IsLevelOver()) {
			if(IsTileModeCard()) {
				yield return StartCoroutine(FillInBlankTiles(false));
				FadeTilesIn();
			}
			StartCoroutine(theObjectsControllerScript.AdvanceTurn());
			
			// AdvanceTurn is polled rather than awaited, so the refill waits until
			// IsAdvanceTurnActive turns false.
			while(theObjectsControllerScript.IsAdvanceTurnActive()) {
				yield return new WaitForEndOfFrame();
			}
			
			yield return StartCoroutine(FillInBlankTiles(false));
			yield return new WaitForEndOfFrame();
			FadeTilesIn();
			yield return StartCoroutine(theHudScript.ComputeUpgrades());
		}
		UnLockTiles();
		
		// The local flag shows each tooltip at most once per session. Outside the tutorial level,
		// the stored pref also stops it once it has been set.
		if(tempChainType == (int)tileTypeEnum.HEALTH) {
			if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A || P31Prefs.getInt("healthTutorialShown") != 1) {
				if(!healthTutorialShown) {
					P31Prefs.setInt("healthTutorialShown", 1);
					healthTutorialShown = true;
					StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.HEALTH, false));
				}
			}
		}
		else if(tempChainType == (int)tileTypeEnum.MONEY) {
			if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A || P31Prefs.getInt("moneyTutorialShown") != 1) {
				if(!moneyTutorialShown) {
					P31Prefs.setInt("moneyTutorialShown", 1);
					moneyTutorialShown = true;
					StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.MONEY, false));
				}
			}
		}
		else if(tempChainType == (int)tileTypeEnum.DEFENSE) {
			if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A || P31Prefs.getInt("radarTutorialShown") != 1) {
				if(!radarTutorialShown) {
					P31Prefs.setInt("radarTutorialShown", 1);
					radarTutorialShown = true;
					StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.RADAR, false));
				}
			}
		}
		else if(enemyTileNotFullyDestroyed) {
			ShowEnemyTileNotDeadTutorial();
		}
	}
	
	/// <summary>
	/// Clears the chain's removed tiles, sends each one's effect toward its target and launches the
	/// missile attack. Surviving enemy tiles stay in place with their new potency.
	/// </summary>
	private IEnumerator RemoveChainTiles(int numCleared, float time, float delay) {
		TileScript tempTile = null;
		
		// With the SPAWN_POWERUP mod and 12 or more counted tiles, one removed tile becomes a
		// power-up. The target index starts at numCleared and drops by one for each surviving
		// enemy at the tail. For example, 13 counted tiles whose last two are surviving enemies
		// give 11, so the 11th link becomes the power-up. -99 means no tile is chosen.
		int powerTokenNumA = -99;
		if(thePlayerScript.IsModActive((int)modTypeEnum.SPAWN_POWERUP) && numCleared >= 12) {
			powerTokenNumA = numCleared;
			tempTile = endTile;
			while(tempTile != null && tempTile.IsEnemy() && tempTile.potency > 0) {
				tempTile = tempTile.prevTile;
				powerTokenNumA--;
			}
		}
		
		int clearedCounter = 0;
		int numMissiles = 0;
		bool removeTile = true;
		Vector3 tempPos = marker_boardCorner.transform.position;
		enemyTileNotFullyDestroyed = false;
		
		tempTile = startingTile;
		while(tempTile != null) {
			removeTile = true;
			if(tempTile.IsEnemy()) {
				if(tempTile.potency <= 0) {
					tempTile.EmitPowerTokenParticles();
				}
				else {
					removeTile = false;
					tempTile.UpdatePotencyText();
					if(tempTile.powerTokenLifetime > 1) {
						enemyTileNotFullyDestroyed = true;
					}
				}
			}
			
			// Each removed tile sends an effect to its target: missiles to the opponent's target
			// with ±0.25 jitter, health to the health marker, defense to the defense sprite
			// (raising the shield after the effect time), money to the money text, and anything
			// else to the player's target with ±0.5 jitter.
			if(removeTile) {
				if(tempTile.GetTileType() == (int)tileTypeEnum.MISSILE) {
					tempPos = theOpponentScript.marker_mainTargetPos.transform.position;
					tempPos.x += Random.Range(-0.25f, 0.25f);
					tempPos.y += Random.Range(-0.25f, 0.25f);
					theObjectsControllerScript.SpawnFX(tempTile.transform.position, tempPos, tempTile.GetTileType_EnemyCheck(), time, delay);
					numMissiles++;
				}
				else if(tempTile.GetTileType() == (int)tileTypeEnum.HEALTH) {
					tempPos = thePlayerScript.marker_health.transform.position;
					tempPos.x += Random.Range(-0.1f, 0.1f);
					tempPos.y += Random.Range(-0.1f, 0.1f);
					theObjectsControllerScript.SpawnFX(tempTile.transform.position, tempPos, tempTile.GetTileType_EnemyCheck(), time, delay);
				}
				else if(tempTile.GetTileType() == (int)tileTypeEnum.DEFENSE) {
					thePlayerScript.Invoke("ActivateShield", time);
					tempPos = thePlayerScript.defenseXpAnimSprite.transform.position;
					tempPos.x += Random.Range(-0.1f, 0.1f);
					tempPos.y += Random.Range(-0.1f, 0.1f);
					theObjectsControllerScript.SpawnFX(tempTile.transform.position, tempPos, tempTile.GetTileType_EnemyCheck(), time, delay);
				}
				else if(tempTile.GetTileType() == (int)tileTypeEnum.MONEY) {
					tempPos = thePlayerScript.textMesh_money.transform.position;
					tempPos.x += Random.Range(-0.1f, 0.1f);
					tempPos.y += Random.Range(-0.1f, 0.1f);
					theObjectsControllerScript.SpawnFX(tempTile.transform.position, tempPos, tempTile.GetTileType_EnemyCheck(), time, delay);
				}
				else {
					tempPos = thePlayerScript.marker_mainTargetPos.transform.position;
					tempPos.x += Random.Range(-0.5f, 0.5f);
					tempPos.y += Random.Range(-0.5f, 0.5f);
					theObjectsControllerScript.SpawnFX(tempTile.transform.position, tempPos, tempTile.GetTileType_EnemyCheck(), time, delay);
				}
			}
			
			clearedCounter++;
			if(removeTile) {
				// The chosen tile is fully reset and becomes a 3x3 power-up on a roll above 0.49
				// and a row power-up otherwise, with potency from the SPAWN_POWERUP mod level.
				// Setting powerTokenNumA back to -99 makes sure only one tile converts.
				if(clearedCounter == powerTokenNumA) {
					// replace it with a power token
					tempTile.ResetObject();
					float rand = Random.value;
					if(rand > 0.49f) {
						tempTile.SetTileType((int)tileTypeEnum.POWERUP_DESTROY_3_X_3);
					}
					else {
						tempTile.SetTileType((int)tileTypeEnum.POWERUP_DESTROY_ROW);
					}
					tempTile.spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(tempTile.GetTileType());
					tempTile.spriteAnimObj.renderer.enabled = true;
					tempTile.DoPowerUpSpawnMovement(0.5f, 0f);
					
					if(tempTile.GetTileType() == (int)tileTypeEnum.POWERUP_DESTROY_3_X_3) {
						tempTile.potency = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_3_X_3, thePlayerScript.GetModLevel((int)modTypeEnum.SPAWN_POWERUP));
					}
					else if(tempTile.GetTileType() == (int)tileTypeEnum.POWERUP_DESTROY_ROW) {
						tempTile.potency = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_ROW, thePlayerScript.GetModLevel((int)modTypeEnum.SPAWN_POWERUP));
					}
					
					theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SPAWN_POWERUP);
					
					powerTokenNumA = -99;
				}
				else {
					tempTile.SoftResetObject();
				}
			}
			
			tempTile = tempTile.nextTile;
			if(clearedCounter%5 == 0) {	// so the CPU time doesn't matter tooooo much
				yield return new WaitForEndOfFrame();
			}
		}
		
		// Runs after the walk, because DismantleChain clears startingTile, endTile and
		// currentChainType.
		DismantleChain();
		
		// The attack count is the removed missiles, plus what LaunchBonusTile returns, plus the
		// BASE_CHAIN_VALUE mod power. For example, 4 missiles, a bonus of 1 and a mod power of 2
		// launch 7.
		if(numMissiles > 0) {
			numMissiles += thePlayerScript.LaunchBonusTile((int)tileTypeEnum.MISSILE, numMissiles, time, delay);
			if(thePlayerScript.IsModActive((int)modTypeEnum.BASE_CHAIN_VALUE)) {
				numMissiles += miscFuncs.GetModPower((int)modTypeEnum.BASE_CHAIN_VALUE);
			}
			theObjectsControllerScript.AttackOpponent(numMissiles, time, delay);
			
			numMissilesLaunchedThisRound += numMissiles;
			
			yield return new WaitForSeconds(0.2f);
		}
		
		yield return new WaitForSeconds(0.3f);
		// Clearing the flag releases AwardChain; numNukesLaunched is raised after that.
		removeTilesActive = false;
		
		if(numMissiles > 0) {
			thePlayerScript.numNukesLaunched += numMissiles;
		}
	}
	
	/// <summary>
	/// Delayed form: waits, then refills only if the level is still running.
	/// </summary>
	private IEnumerator FillInBlankTiles(bool unlockTilesWhenDone, float delay) {
		yield return new WaitForSeconds(delay);
		if(!thePlayerScript.IsLevelOver()) {
			yield return StartCoroutine(FillInBlankTiles(unlockTilesWhenDone));
		}
	}
	
	/// <summary>
	/// Refills the board in two passes. The first lets tiles fall, so each empty cell takes the
	/// nearest filled tile above it in the same column. The second gives every empty cell a new
	/// tile, possibly an enemy, and schedules its spawn animation after the falls. Card and
	/// tic-tac-toe modes then clear enemies that reached the bottom row and refill again.
	/// </summary>
	private IEnumerator FillInBlankTiles(bool unlockTilesWhenDone) {
		bool colDropped = false;
		TileScript tileA = null;
		TileScript tileB = null;
		float dropTime = 0f;
		float dropTimeMax = 0f;
		float dropDelay = 0f;
		
		ComputeNumEnemies();
		
		// Move tiles
		for(int i = MAX_NUM_ROWS-1; i >= 0; i--) {
			for(int j = 0; j < row[i].col.Length; j++) {
				// Because rows are handled from the bottom, an empty cell is filled before the
				// cells above it are looked at, so each gap moves up until it reaches the top. The
				// empty object is reset and moved into the vacated slot, and row[] and both tiles'
				// own row and column are kept in step.
				if(row[i].col[j].GetTileType() == (int)tileTypeEnum.NONE) {
					int iTemp = i;
					// This is an EMPTY tile.  Search up.
					while(iTemp > 0) {
						iTemp--;
						if(row[iTemp].col[j].GetTileType() > (int)tileTypeEnum.NONE) {
							tileA = row[iTemp].col[j];
							tileB = row[i].col[j];

							tileA.SetTileRow(i);
							tileA.SetTileCol(j);
							tileB.SetTileRow(iTemp);
							tileB.SetTileCol(j);
							
							tileB.ResetObject();
							
							tileA.name = "tile" + tileA.GetTileRow() + tileA.GetTileCol();
							tileB.name = "tile" + tileB.GetTileRow() + tileB.GetTileCol();
							
							// Fall time is 0.09 seconds per row, clamped to between 0.09 and 2.
							// For example, a tile three rows above the gap falls for 0.27 seconds.
							// dropTimeMax keeps the longest fall for the spawn pass.
							dropTime = (i - iTemp) * SINGLE_DROP_TIME;
							dropTime = Mathf.Clamp(dropTime, SINGLE_DROP_TIME, 2f);
							
							if(dropTime > dropTimeMax) {
								dropTimeMax = dropTime;
							}
							
							// Move the non-empty tile
							tileA.ActivateTileDrop_MoveTo(GetTilePosition(tileA.GetTileRow(), tileA.GetTileCol()), dropTime, dropDelay);
							tileB.transform.position = GetTilePosition(tileB.GetTileRow(), tileB.GetTileCol());
							
							// Sync the tile positions in row[]
							row[i].col[j] = tileA;
							row[iTemp].col[j] = tileB;
							break;
						}
					}
				}
			}
		}
		
		// New tiles appear from the top row down. extraDelay starts at one drop step and grows by
		// another step after each row that received a tile. For example, after a longest fall of
		// 0.27, a new tile in row 0 pops at 0.27 + 0.09 - 0.09 = 0.27 and one in row 1 at 0.36.
		float extraDelay = SINGLE_DROP_TIME;
		float tempDelay = 0;
		colDropped = false;
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			if(colDropped) {
				extraDelay += SINGLE_DROP_TIME;
			}
			colDropped = false;
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j].GetTileType() == (int)tileTypeEnum.NONE && !thePlayerScript.IsLevelOver()) {
					colDropped = true;
					// The opponent chooses each new cell's enemy type. With canSpawnEnemies false,
					// the cell gets NONE and a random tile of the current mode.
					row[i].col[j].enemyType = (canSpawnEnemies ? theOpponentScript.GetEnemyTileType() : (int)tileTypeEnum.NONE);
					if(row[i].col[j].IsEnemy()) {
						row[i].col[j].SetTileType(row[i].col[j].enemyType);
					}
					else {
						row[i].col[j].SetTileType(GetRandomTileType());
					}
					
					Vector3 tilePos = row[0].col[j].transform.position;
					tilePos.y += tileWidth;
					dropTime = SINGLE_DROP_TIME;
					if(dropTime > dropTimeMax) {
						dropTimeMax = dropTime;
					}
					tempDelay = dropDelay + dropTimeMax + extraDelay - dropTime;
					row[i].col[j].ActivateTileSpawnPop(dropTime*2f, tempDelay);
					
					row[i].col[j].PlayIdleAnimation();
					
					// A new enemy starts with the opponent's lifetime for its type and is marked
					// new, so AdvanceTurn_Board skips its first countdown. A lifetime of 0 or less
					// turns it back into an ordinary tile of the same type.
					if(row[i].col[j].IsEnemy()) {
						numEnemiesActive++;
						bool upgradeTile = false;
						row[i].col[j].powerTokenLifetime = theOpponentScript.GetTileLifetime(row[i].col[j].enemyType);
						row[i].col[j].isNewPowerToken = true;
						if(row[i].col[j].powerTokenLifetime > 0) {
							
							// Check for money upgrades
							if(row[i].col[j].GetTileType() == (int)tileTypeEnum.MISSILE) {
								if(theOpponentScript.IsMoneyUpgradeAvailable()) {
									upgradeTile = true;
									theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN);
									theOpponentScript.SpendMoney(100);
									theHudScript.ShowEnemyOffensivePowerupBanner();
									theObjectsControllerScript.SpawnSkillActivationFX(theOpponentScript.marker_mainTargetPos.transform.position, new Vector3(1.5f, 4f, 0f),
									                                                  row[i].col[j].transform.position, (int)skillTypeEnum.COLLECT_MONEY_TILES,
																					  2f, 0.500f, 0.300f, 0.300f);
								}
							}
							
							// Tactics //
							if(row[i].col[j].IsEnemyTactic()) {
								// Bomber potency is 50 + level × 3 / 2 in integer maths, so level
								// 7 gives 50 + 21 / 2 = 60; hard difficulty and above scale it
								// again. Other tactics get 9999. Each tactic costs the opponent
								// 100 radar XP.
								if(row[i].col[j].GetTileType() == (int)tileTypeEnum.POWERUP_BOMBER) {
									row[i].col[j].potency = 50 + theHudScript.GetCurrentLevelNum() * 3/2;
									if(theMainScript.difficulty >= (int)difficultyEnum.HARD) {
										row[i].col[j].potency = (int)((row[i].col[j].potency)*theMainScript.GetDifficultyModifier());
									}
									
								}
								else {
									row[i].col[j].potency = 9999;
								}
								theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN);
								theOpponentScript.SpendRadarXp(100);
								theHudScript.ShowEnemyDefensivePowerupBanner();
							}
							else {
								row[i].col[j].potency = theOpponentScript.GetModifiedPotencyForEnemyType(row[i].col[j].enemyType, row[i].col[j].powerTokenLifetime);
							}
							
							if(upgradeTile) {
								row[i].col[j].powerTokenLifetime *= 2;
								row[i].col[j].powerTokenLifetime = Mathf.Clamp(row[i].col[j].powerTokenLifetime, 8, 9999);
								row[i].col[j].potency *= 2;
							}
							
							row[i].col[j].spritePowerTokenObj.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
							row[i].col[j].SetupPotencyTextColor();
							
							if(upgradeTile) {
								row[i].col[j].DoPowerTokenSpawnMovement(1f, 1f);
							}
							else {
								row[i].col[j].DoPowerTokenSpawnMovement(0.66f, tempDelay);
							}
						}
						else {
							row[i].col[j].enemyType = (int)tileTypeEnum.NONE;
							row[i].col[j].powerTokenLifetime = -1;
						}
					}
				}
			}
		}
		
		bool needToFillTilesInAgain = false;
		// In card and tic-tac-toe modes, enemies in the bottom row are cleared once the falls
		// finish. If any were cleared, the board refills again one second later, and that refill
		// can repeat the check.
		if(tileMode == (int)tileModeEnum.CARD || tileMode == (int)tileModeEnum.TIC_TAC_TOE) {
			if(DestroyEnemyTilesOnBottomRow(false)) {
				yield return new WaitForSeconds(dropTimeMax);
				needToFillTilesInAgain = DestroyEnemyTilesOnBottomRow(true);
				if(needToFillTilesInAgain) {
					yield return new WaitForSeconds(1f);
					yield return StartCoroutine(FillInBlankTiles(false));
					ComputeNumEnemies();
				}
			}
		}
		
		// Brings every sprite, colour and the missile count back in line with the final grid.
		ScrubTiles();
		yield return new WaitForSeconds(0f);
		
		if(unlockTilesWhenDone) {
			UnLockTiles();
		}
		
		// Turns enemy spawning back on for later refills after ClearAllTiles turned it off.
		canSpawnEnemies = true;
		CheckIfCardModeWon();
	}
	
	/// <summary>
	/// Sets each filled tile's sprite from its enemy-aware type and its colour from its tile type,
	/// keeping the current alpha so a running fade is not reset. It also recounts plain missile
	/// tiles for the missile cap.
	/// </summary>
	private void ScrubTiles() {
		Color tempColor = Color.white;
		numMissilesOnBoard = 0;
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j].GetTileType() != (int)tileTypeEnum.NONE) {
					row[i].col[j].spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(row[i].col[j].GetTileType_EnemyCheck());
					row[i].col[j].spriteAnimObj.renderer.enabled = true;
					if(row[i].col[j].IsEnemy()) {
						row[i].col[j].spritePowerTokenObj.renderer.enabled = true;
					}
					
					tempColor = miscFuncs.GetColorForTileType(row[i].col[j].GetTileType());
					tempColor.a = row[i].col[j].spriteAnimObj.color.a;
					row[i].col[j].spriteAnimObj.color = tempColor;
					
					if(row[i].col[j].GetTileType() == (int)tileTypeEnum.MISSILE) {
						numMissilesOnBoard++;
					}
				}
			}
		}
		ComputeConnectorLines();
	}
	
	/// <summary>
	/// Refreshes the lifetime and potency text on every enemy tile.
	/// </summary>
	public void ScrubTileText() {
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j].GetTileType() != (int)tileTypeEnum.NONE && row[i].col[j].IsEnemy()) {
					row[i].col[j].UpdateLifetimeText();
					row[i].col[j].UpdatePotencyText();
				}
			}
		}
	}
	
	/// <summary>
	/// Slots holding a skill get its sprite and colour and are enabled; empty slots are disabled.
	/// </summary>
	public void ScrubSkills() {
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			if(skill[i].GetSkillType() > (int)skillTypeEnum.NONE) {
				skill[i].meshObj.spriteId = miscFuncs.GetSpriteIDForSkillType(skill[i].GetSkillType());
				skill[i].meshObj.color = miscFuncs.GetColorForSkillType(skill[i].GetSkillType());
				skill[i].SetEnabled();
			}
			else {
				skill[i].SetDisabled();
			}
		}
	}
	
	private void ComputeConnectorLines() {
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				row[i].col[j].SetConnectorLinesEnabled();
			}
		}
	}
	
	public IEnumerator PlayCenterScreenFX(int skillType, float delay) {
		if(delay > 0f) {
			yield return new WaitForSeconds(delay);
		}
		if(fx_center_screen != null) {
			fx_center_screen.startColor = miscFuncs.GetColorForSkillType(skillType);
			fx_center_screen.Play();
		}
		yield return null;
	}
	
	/// <summary>
	/// The player's damage is applied after both legs of the effect, 2 × 0.5 seconds, and tiles
	/// unlock 0.5 seconds after that, unless a caller had locked them already: that caller
	/// unlocks them when it is done.
	/// </summary>
	public IEnumerator LaunchDirectDamageTactic(bool attackPlayer, int power, Vector3 startPos) {
		bool tilesWereLocked = GetTilesLocked();
		LockTiles();

		float time = 0.5f;
		float delayAtCenterScreen = 0f;
		Vector3 targetPos;

		if(attackPlayer) {
			targetPos = thePlayerScript.marker_mainTargetPos.transform.position;
			theObjectsControllerScript.StartCoroutine(theObjectsControllerScript.DamagePlayer(power, (int)damageTypeEnum.EXPLODE, time + time + delayAtCenterScreen));
		}
		else {
			targetPos = theOpponentScript.marker_mainTargetPos.transform.position;
			theObjectsControllerScript.AttackOpponent(power, time, time + delayAtCenterScreen);
		}
		theObjectsControllerScript.SpawnSkillActivationFX(startPos, targetPos, (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER, time, time, delayAtCenterScreen);
		yield return new WaitForSeconds(time + time + delayAtCenterScreen + 0.5f);
		
		theBoardScript.FadeTilesIn();
		if(!tilesWereLocked) {
			UnLockTiles();
		}
	}
	
	/// <summary>
	/// Fires a power-up tile touched as the first tile of a chain. A bomber hits the opponent for 5
	/// and its tile clears at once, a 3x3 waits 0.35 seconds for its effect to travel, and a row
	/// waits for DestroyRowTiles. An activated power-up refills the board after 0.75 seconds; any
	/// other type only plays the error sound before the tiles unlock.
	/// </summary>
	private IEnumerator UsePowerUp(TileScript theTile) {
		LockTiles();
		bool activated = false;
		int soundNum = (int)soundEnum.COMP_ERR;
		
		switch(theTile.GetTileType()) {
			case (int)tileTypeEnum.POWERUP_BOMBER:
				int power = 5;
				theBoardScript.StartCoroutine(LaunchDirectDamageTactic(false, power, theTile.transform.position));
				
				theTile.SoftResetObject();
				soundNum = (int)soundEnum.MISSILE_LAUNCH;
				activated = true;
				break;
			case (int)tileTypeEnum.POWERUP_DESTROY_3_X_3:
				float time = 0.35f;
				float delay = 0f;
				theObjectsControllerScript.SpawnFX(thePlayerScript.marker_mainTargetPos.transform.position, theTile.transform.position, 0.3f, 2.25f, (int)FX_TYPE.DESTROY_3_X_3, time, delay);
				yield return new WaitForSeconds(time + delay);
				
				Destroy3x3Tiles(theTile);
				soundNum = (int)soundEnum.MISSILE_LAUNCH;
				activated = true;
				break;
			case (int)tileTypeEnum.POWERUP_DESTROY_ROW:
				yield return StartCoroutine(DestroyRowTiles(theTile));
				soundNum = (int)soundEnum.MISSILE_LAUNCH;
				activated = true;
				break;
		}
		theMainScript.PlayThisSound(soundNum, true);
		
		if(activated) {
			yield return new WaitForSeconds(0.75f);
			yield return StartCoroutine(FillInBlankTiles(false));
		}
		
		UnLockTiles();
	}
	
	public int GetNumberOfTilesOfType(int type) {
		int counter = 0;
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null && row[i].col[j].GetTileType() == type) {
					counter++;
				}
			}
		}
		return counter;
	}
	
	/// <summary>
	/// Clears the board row by row from the top, 0.15 seconds apart, keeping tiles with a potency
	/// of 1500 or more. The refill runs with enemy spawning off, so no new enemy tiles appear.
	/// </summary>
	public IEnumerator ClearAllTiles() {
		LockTiles();
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			yield return new WaitForSeconds(0.15f);
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null) {
					if(row[i].col[j].potency < 1500) {	// don't destroy super missiles
						row[i].col[j].EmitParticles();
						row[i].col[j].ResetObject();
					}
				}
			}
			theMainScript.PlayThisSound((int)soundEnum.EXPLODE_B, UnityEngine.Random.Range(0.9f, 1.1f));
		}
		canSpawnEnemies = false;
		yield return StartCoroutine(FillInBlankTiles(false));
		UnLockTiles();
	}
	
	/// <summary>
	/// Collects every tile of one type for a collect skill. Each tile gets a random travel time of
	/// 0.2 to 0.35 seconds and a delay of 0.1 to 0.4; maxDelay keeps the largest sum so the
	/// player's reward arrives after the last tile. Enemy tiles of the type take the skill's power
	/// as damage and stay if they survive. When no tile matches, it unlocks at once and returns
	/// false.
	/// </summary>
	public bool PickUpAllTilesOfType(int type, Vector3 startPos) {
		LockTiles();
		
		bool isEnemyTileDead = true;
		float time = 0.35f;
		float delay = 0f;
		float maxDelay = 0f;
		int counter = 0;
		bool playOnce = false;
		bool playOnceB = false;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null && row[i].col[j].GetTileType() == type) {
					isEnemyTileDead = true;
					time = Random.Range(0.2f, 0.35f);
					delay = Random.Range(0.1f, 0.4f);
					if(maxDelay < time + delay) {
						maxDelay = time + delay;
					}
					if(row[i].col[j].IsEnemy()) {
						int dmg = 0;
						switch(row[i].col[j].GetTileType()) {
							case (int)tileTypeEnum.MISSILE:
								dmg = miscFuncs.GetSkillPower((int)skillTypeEnum.COLLECT_MISSILE_TILES);
								break;
							case (int)tileTypeEnum.HEALTH:
								dmg = miscFuncs.GetSkillPower((int)skillTypeEnum.COLLECT_HEALTH_TILES);
								break;
							case (int)tileTypeEnum.DEFENSE:
								dmg = miscFuncs.GetSkillPower((int)skillTypeEnum.COLLECT_DEFENSE_TILES);
								break;
							case (int)tileTypeEnum.MONEY:
								dmg = miscFuncs.GetSkillPower((int)skillTypeEnum.COLLECT_MONEY_TILES);
								break;
						}
						row[i].col[j].potency -= dmg;
						row[i].col[j].UpdatePotencyText();
						if(row[i].col[j].potency > 0) {
							isEnemyTileDead = false;
							playOnce = false;
							if(!playOnce) {
								playOnce = true;
								theMainScript.PlayThisSound((int)soundEnum.DAMAGE_ENEMY_TILE, true, delay);
							}
						}
						if(isEnemyTileDead && !playOnceB) {
							playOnceB = true;
							theMainScript.PlayThisSound((int)soundEnum.DESTROY_ENEMY_TILE, true, delay);
						}
					}
					theObjectsControllerScript.SpawnFX(row[i].col[j].transform.position, new Vector3(0,0,0), type, time, delay);
					
					// counter counts every matched tile, surviving enemies included, and sets the
					// size of the reward.
					counter++;
					if(isEnemyTileDead) {
						StartCoroutine(row[i].col[j].SoftResetObject_Delayed(delay));
					}
				}
			}
		}
		
		if(counter > 0) {
			switch(type) {
				case (int)tileTypeEnum.MISSILE:
					FadeTilesOut(0f, (int)tileTypeEnum.MISSILE, true, true);
					theObjectsControllerScript.SpawnSkillActivationFX(startPos, theOpponentScript.transform.position, (int)skillTypeEnum.COLLECT_MISSILE_TILES, 0.300f, 0.500f, maxDelay - 0.3f);
					theObjectsControllerScript.AttackOpponent(counter, 0.50f + maxDelay, 0.0f);
					numMissilesLaunchedThisRound += counter;
					break;
				case (int)tileTypeEnum.HEALTH:
					FadeTilesOut(0f, (int)tileTypeEnum.HEALTH, true, true);
					theObjectsControllerScript.SpawnSkillActivationFX(startPos, thePlayerScript.marker_health.transform.position, (int)skillTypeEnum.COLLECT_HEALTH_TILES, 0.300f, 0.500f, maxDelay - 0.3f);
					thePlayerScript.StartCoroutine(thePlayerScript.GiveHealth(counter, 0.50f + maxDelay));
					break;
				case (int)tileTypeEnum.DEFENSE:
					FadeTilesOut(0f, (int)tileTypeEnum.DEFENSE, true, true);
					theObjectsControllerScript.SpawnSkillActivationFX(startPos, thePlayerScript.defenseXpAnimSprite.transform.position, (int)skillTypeEnum.COLLECT_DEFENSE_TILES, 0.300f, 0.500f, maxDelay - 0.3f);
					thePlayerScript.StartCoroutine(thePlayerScript.GiveModifiedRadarXp(counter, 0.50f + maxDelay));
					break;
				case (int)tileTypeEnum.MONEY:
					FadeTilesOut(0f, (int)tileTypeEnum.MONEY, true, true);
					theObjectsControllerScript.SpawnSkillActivationFX(startPos, thePlayerScript.textMesh_money.transform.position, (int)skillTypeEnum.COLLECT_MONEY_TILES, 0.300f, 0.500f, maxDelay - 0.3f);
					thePlayerScript.StartCoroutine(thePlayerScript.GiveMoney(counter, 0.50f + maxDelay));
					break;
			}
			// The refill and fade-in use the last tile's time and delay rather than maxDelay; the
			// refill unlocks the tiles when it is done.
			float refillDelay = 1.0f + time + delay;
			StartCoroutine(FillInBlankTiles(true, refillDelay));
			StartCoroutine(FadeTilesIn(refillDelay));
			return true;
		}
		else {
			UnLockTiles();
			return false;
		}
	}
	
	public bool CheckIfTileTypeIsOnBoard(int type) {
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null && row[i].col[j].GetTileType() == type) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Hits every enemy tile with damage. Enemies after the first get an effect from the origin,
	/// 0.15 seconds apart; the first gets the skill's effect from startPos and is hit last. For
	/// example, with three enemies the second is hit at 1.2 seconds, the third at 1.35 and the
	/// first at 1.5, when the tiles unlock.
	/// </summary>
	public IEnumerator DamageEnemyTiles(Vector3 startPos, int damage) {
		LockTiles();
		
		bool enemyTileDamaged = false;
		float time = 0.6f;
		float delayAtCenterScreen = 0.0f;
		TileScript firstTargetedTile = null;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null && row[i].col[j].IsEnemy()) {
					if(!enemyTileDamaged) {
						enemyTileDamaged = true;
						firstTargetedTile = row[i].col[j];
					}
					else {
						StartCoroutine(DamageEnemyTile_Delayed(row[i].col[j], damage, time + time + delayAtCenterScreen));
						theObjectsControllerScript.SpawnFX(new Vector3(0,0,0), row[i].col[j].transform.position, 2.75f, GetTileWidth(), (int)FX_TYPE.PEACE, time, time + delayAtCenterScreen);
						delayAtCenterScreen += 0.15f;
					}
				}
			}
		}
		if(enemyTileDamaged) {
			StartCoroutine(DamageEnemyTile_Delayed(firstTargetedTile, damage, time + time + delayAtCenterScreen));
			theObjectsControllerScript.SpawnSkillActivationFX(startPos, firstTargetedTile.transform.position, (int)skillTypeEnum.PEACE, time, time, delayAtCenterScreen);
		}
		yield return new WaitForSeconds(time + time + delayAtCenterScreen);
		
		UnLockTiles();
	}
	
	/// <summary>
	/// A destroyed tile loses its enemy type and lifetime but keeps its tile type. A surviving tile
	/// spins and shows its new potency.
	/// </summary>
	public IEnumerator DamageEnemyTile_Delayed(TileScript theTile, int damage, float delay) {
		yield return new WaitForSeconds(delay);
		theTile.potency -= damage;
		theMainScript.PlayThisSound((int)soundEnum.DAMAGE_ENEMY_TILE, true);
		
		if(theTile.potency <= 0) {
			if(theTile.IsEnemy()) {
				theTile.EmitPowerTokenParticles();
			}
			else {
				theTile.EmitParticles();
			}
			
			theTile.enemyType = (int)tileTypeEnum.NONE;
			theTile.powerTokenLifetime = -1;
		}
		else {
			theTile.PlaySpinAnimation(false);
			theTile.UpdatePotencyText();
			theTile.EmitParticles();
		}
	}
	
	/// <summary>
	/// Turns every defense tile into health, with the same timing as DamageEnemyTiles. Tiles after
	/// the first are marked lockedForTileChange once scheduled, so another conversion scanning in
	/// the meantime passes them by.
	/// </summary>
	public IEnumerator ConvertRadarsToHealth(Vector3 startPos) {
		LockTiles();
		
		bool tileConverted = false;
		float time = 0.6f;
		float delayAtCenterScreen = 0.0f;
		TileScript firstTargetedTile = null;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null && row[i].col[j].GetTileType() == (int)tileTypeEnum.DEFENSE && !row[i].col[j].lockedForTileChange) {
					if(!tileConverted) {
						tileConverted = true;
						firstTargetedTile = row[i].col[j];
					}
					else {
						row[i].col[j].lockedForTileChange = true;
						StartCoroutine(ChangeTileToNewType_Delayed(row[i].col[j], (int)tileTypeEnum.HEALTH, time + time + delayAtCenterScreen, true, true));
						theObjectsControllerScript.SpawnFX(new Vector3(0,0,0), row[i].col[j].transform.position, 2.75f, GetTileWidth(), (int)FX_TYPE.RADAR_TO_HEALTH, time, time + delayAtCenterScreen);
						delayAtCenterScreen += 0.15f;
					}
				}
			}
		}
		if(tileConverted) {
			StartCoroutine(ChangeTileToNewType_Delayed(firstTargetedTile, (int)tileTypeEnum.HEALTH, time + time + delayAtCenterScreen, true, true));
			theObjectsControllerScript.SpawnSkillActivationFX(startPos, firstTargetedTile.transform.position, (int)skillTypeEnum.RADAR_TO_HEALTH, time, time, delayAtCenterScreen);
		}
		yield return new WaitForSeconds(time + time + delayAtCenterScreen);
		
		UnLockTiles();
	}
	
	/// <summary>
	/// Works like ConvertRadarsToHealth, turning money tiles into missiles.
	/// </summary>
	public IEnumerator ConvertMoneyToMissiles(Vector3 startPos) {
		LockTiles();
		
		bool tileConverted = false;
		float time = 0.6f;
		float delayAtCenterScreen = 0.0f;
		TileScript firstTargetedTile = null;
		
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < row[i].col.Length; j++) {
				if(row[i].col[j] != null && row[i].col[j].GetTileType() == (int)tileTypeEnum.MONEY && !row[i].col[j].lockedForTileChange) {
					if(!tileConverted) {
						tileConverted = true;
						firstTargetedTile = row[i].col[j];
					}
					else {
						row[i].col[j].lockedForTileChange = true;
						StartCoroutine(ChangeTileToNewType_Delayed(row[i].col[j], (int)tileTypeEnum.MISSILE, time + time + delayAtCenterScreen, true, true));
						theObjectsControllerScript.SpawnFX(new Vector3(0,0,0), row[i].col[j].transform.position, 2.75f, GetTileWidth(), (int)FX_TYPE.MONEY_TO_MISSILE, time, time + delayAtCenterScreen);
						delayAtCenterScreen += 0.15f;
					}
				}
			}
		}
		if(tileConverted) {
			StartCoroutine(ChangeTileToNewType_Delayed(firstTargetedTile, (int)tileTypeEnum.MISSILE, time + time + delayAtCenterScreen, true, true));
			theObjectsControllerScript.SpawnSkillActivationFX(startPos, firstTargetedTile.transform.position, (int)skillTypeEnum.MONEY_TO_MISSILE, time, time, delayAtCenterScreen);
		}
		yield return new WaitForSeconds(time + time + delayAtCenterScreen);
		
		UnLockTiles();
	}
	
	/// <summary>
	/// Converts up to six random non-missile tiles into missiles. Cells are drawn at random
	/// (Random.Range with int bounds returns 0 to 5) until enough are found, and each pick is
	/// locked at once so the same cell cannot be chosen twice. With no candidates the loop does not
	/// run and the tiles unlock after 1.2 seconds.
	/// </summary>
	public IEnumerator ConvertRandomTilesToMissiles(Vector3 startPos) {
		LockTiles();
		
		bool tileConverted = false;
		float time = 0.6f;
		float delayAtCenterScreen = 0.0f;
		TileScript firstTargetedTile = null;
		int numTilesAvailable = 0;
		int numTilesConverted = 0;
		int i = 0;
		int j = 0;
		
		for(i = 0; i < MAX_NUM_ROWS; i++) {
			for(j = 0; j < MAX_NUM_COLS; j++) {
				if(row[i].col[j] != null && row[i].col[j].GetTileType() != (int)tileTypeEnum.MISSILE) {
					numTilesAvailable++;
				}
			}
		}
		
		if(numTilesAvailable <= 0) {
			yield return null;
			Debug.LogWarning("ConvertRandomTilesToMissiles has ZERO numTilesAvailable");
		}
		
		if(numTilesAvailable > 6) {
			numTilesAvailable = 6;
		}
		
		while(numTilesConverted < numTilesAvailable) {
			i = UnityEngine.Random.Range(0, 6);
			j = UnityEngine.Random.Range(0, 6);
			if(row[i].col[j] != null && row[i].col[j].GetTileType() != (int)tileTypeEnum.MISSILE && !row[i].col[j].lockedForTileChange) {
				if(!tileConverted) {
					tileConverted = true;
					firstTargetedTile = row[i].col[j];
					row[i].col[j].lockedForTileChange = true;
				}
				else {
					row[i].col[j].lockedForTileChange = true;
					StartCoroutine(ChangeTileToNewType_Delayed(row[i].col[j], (int)tileTypeEnum.MISSILE, time + time + delayAtCenterScreen, true, true));
					theObjectsControllerScript.SpawnFX(new Vector3(0,0,0), row[i].col[j].transform.position, 2.75f, GetTileWidth(), (int)FX_TYPE.RANDOM_MISSILES, time, time + delayAtCenterScreen);
					delayAtCenterScreen += 0.15f;
				}
				numTilesConverted++;
			}
		}
		if(tileConverted) {
			StartCoroutine(ChangeTileToNewType_Delayed(firstTargetedTile, (int)tileTypeEnum.MISSILE, time + time + delayAtCenterScreen, true, true));
			theObjectsControllerScript.SpawnSkillActivationFX(startPos, firstTargetedTile.transform.position, (int)skillTypeEnum.RANDOM_MISSILES, time, time, delayAtCenterScreen);
		}
		yield return new WaitForSeconds(time + time + delayAtCenterScreen);
		
		UnLockTiles();
	}
	
	/// <summary>
	/// With doTheDestroy false, it only reports whether the bottom row holds an enemy or tactic
	/// tile; with true, it also clears those tiles 0.3 seconds later.
	/// </summary>
	private bool DestroyEnemyTilesOnBottomRow(bool doTheDestroy) {
		bool enemyTileDamaged = false;
		float time = 0.35f;
		int bottomRow = MAX_NUM_ROWS - 1;
		
		for(int j = 0; j < MAX_NUM_COLS; j++) {
			if((row[bottomRow].col[j] != null && row[bottomRow].col[j].IsEnemy()) || row[bottomRow].col[j].IsEnemyTactic()) {
				if(doTheDestroy) {
					theObjectsControllerScript.SpawnFX(thePlayerScript.marker_mainTargetPos.transform.position, row[bottomRow].col[j].transform.position, 0.3f, 1f, (int)FX_TYPE.PEACE, time, 0f);
					row[bottomRow].col[j].lockedForTileChange = true;
					StartCoroutine(ChangeTileToNewType_Delayed(row[bottomRow].col[j], (int)tileTypeEnum.NONE, 0.300f, true, true));
				}
				enemyTileDamaged = true;
			}
		}
		return enemyTileDamaged;
	}
	
	/// <summary>
	/// The loop steps two columns per pass (the body adds 1 and the for adds 1), so columns 0 and 2
	/// are converted in the loop and column 4 after it, each 0.15 seconds after the one before. All
	/// three become 3x3 power-ups.
	/// </summary>
	public IEnumerator ChangeTopRowToGrenades(Vector3 startPos) {
		LockTiles();
		
		float time = 0.6f;
		float delayAtCenterScreen = 0.0f;
		int topRow = 0;
		int col = 0;
		
		for(col = 0; col < 3; col++) {
			if(row[topRow].col[col] != null) {
				row[topRow].col[col].lockedForTileChange = true;
				StartCoroutine(ChangeTileToNewType_Delayed(row[topRow].col[col], (int)tileTypeEnum.POWERUP_DESTROY_3_X_3, time + time + delayAtCenterScreen, true, true));
				theObjectsControllerScript.SpawnFX(new Vector3(0,0,0), row[topRow].col[col].transform.position, 2.75f, GetTileWidth(), (int)FX_TYPE.DESTROY_3_X_3, time, time + delayAtCenterScreen);
				delayAtCenterScreen += 0.15f;
			}
			col += 1;
		}
		col = 4;
		StartCoroutine(ChangeTileToNewType_Delayed(row[topRow].col[col], (int)tileTypeEnum.POWERUP_DESTROY_3_X_3, time + time + delayAtCenterScreen, true, true));
		theObjectsControllerScript.SpawnSkillActivationFX(startPos, row[topRow].col[col].transform.position, (int)skillTypeEnum.DESTROY_3_X_3, time, time, delayAtCenterScreen);
		yield return new WaitForSeconds(time + time + delayAtCenterScreen);
		
		UnLockTiles();
	}
	
	/// <summary>
	/// Applies a delayed type change. An enemy loses its enemy type, potency and lifetime, and a
	/// power-up gets its potency from the spawn mod level. NONE soft-resets the tile, while any
	/// other type gets its sprite and colour and spins. lockedForTileChange is cleared at the end
	/// so the tile can be targeted again.
	/// </summary>
	private IEnumerator ChangeTileToNewType_Delayed(TileScript theTile, int theType, float delay, bool playSound, bool emitParticles) {
		yield return new WaitForSeconds(delay);
		
		theTile.SetTileType(theType);
		if(theTile.IsEnemy()) {
			theTile.enemyType = (int)tileTypeEnum.NONE;
			theTile.potency = -1;
			theTile.powerTokenLifetime = -1;
			if(emitParticles) {
				theTile.EmitPowerTokenParticles();
			}
		}
		else if(emitParticles) {
			theTile.EmitParticles();
		}
		
		if(theTile.IsPowerUp()) {
			// reset potencyText
			if(theType == (int)tileTypeEnum.POWERUP_DESTROY_3_X_3) {
				theTile.potency = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_3_X_3, thePlayerScript.GetModLevel((int)modTypeEnum.SPAWN_POWERUP));
			}
			else if(theType == (int)tileTypeEnum.POWERUP_DESTROY_ROW) {
				theTile.potency = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_ROW, thePlayerScript.GetModLevel((int)modTypeEnum.SPAWN_POWERUP));
			}
			
			if(theTile.potency > 0) {
				theTile.SetupPotencyTextColor();
				theTile.UpdatePotencyText();
			}
		}
		
		if(theType == (int)tileTypeEnum.NONE) {
			theTile.SoftResetObject();
		}
		else {
			theTile.spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(theType);
			theTile.spriteAnimObj.color = miscFuncs.GetColorForTileType(theType);
			theTile.PlaySpinAnimation(false);
		}
		theTile.lockedForTileChange = false;
		
		if(playSound) {
			theMainScript.PlayThisSound((int)soundEnum.SHIELD_ACTIVATED, true);
		}
	}
	
	/// <summary>
	/// Opens the 3x3 target window and hides the skills; the next tile touch goes to
	/// TriggerDestroyTileChoice. Calls made while a choice is already open are ignored.
	/// </summary>
	public void PromptToClear3x3() {
		if(!destroyTileChoiceActive) {
			destroyTileChoiceActive = true;
			theHudScript.TriggerDestroy3x3Window();
			HideSkillContainer(0.650f);
		}
	}
	
	public void PromptToClearRow() {
		if(!destroyTileChoiceActive) {
			destroyTileChoiceActive = true;
			theHudScript.TriggerDestroyRowWindow();
			HideSkillContainer(0.650f);
		}
	}
	
	/// <summary>
	/// Finds the slot holding the skill whose window is open, spends its cost and runs the destroy
	/// on the touched tile. The refill is started without being awaited. The choice flag and the
	/// lock are cleared in every case, including when no slot matched.
	/// </summary>
	private IEnumerator TriggerDestroyTileChoice(TileScript theTile) {
		LockTiles();
		
		int slot = -1;
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			if(theHudScript.destroy3x3WindowActive && skill[i].GetSkillType() == (int)skillTypeEnum.DESTROY_3_X_3) {
				slot = i;
				break;
			}
			if(theHudScript.destroyRowWindowActive && skill[i].GetSkillType() == (int)skillTypeEnum.DESTROY_ROW) {
				slot = i;
				break;
			}
		}
		
		if(slot >= 0 && slot < MAX_NUM_SKILLS) {
			if(theHudScript.destroy3x3WindowActive) {
				float time = 0.35f;
				float delay = 0f;
				
				skill[slot].SpendMoneyAndDeactivate();
				theObjectsControllerScript.SpawnFX(thePlayerScript.marker_mainTargetPos.transform.position, theTile.transform.position, 0.3f, 2.25f, (int)FX_TYPE.DESTROY_3_X_3, time, delay);
				theHudScript.CloseDestroyWindow();
				yield return new WaitForSeconds(time + delay);
				Destroy3x3Tiles(theTile);
			}
			else if(theHudScript.destroyRowWindowActive) {
				skill[slot].SpendMoneyAndDeactivate();
				theHudScript.CloseDestroyWindow();
				yield return StartCoroutine(DestroyRowTiles(theTile));
			}
			yield return new WaitForSeconds(0.75f);
			StartCoroutine(FillInBlankTiles(false));
		}
		
		destroyTileChoiceActive = false;
		UnLockTiles();
		yield return null;
	}
	
	private IEnumerator Destroy3x3Tiles(TileScript theTile, float delay) {
		yield return new WaitForSeconds(delay);
		Destroy3x3Tiles(theTile);
	}
	
	/// <summary>
	/// Damages or clears the 3x3 block around theTile, clipped at the board edges. For example, a
	/// tile at row 0, column 5 covers rows 0 and 1 and columns 4 and 5, four cells. Non-bomber
	/// tactics lose 99999 and are always cleared, other enemies lose power and stay if they
	/// survive, and ordinary tiles are cleared.
	/// </summary>
	private void Destroy3x3Tiles(TileScript theTile) {
		bool removeTile = true;
		
		int power = 0;
		// A power-up tile uses power scaled by the SPAWN_POWERUP mod level; a skill target uses
		// the skill's base power.
		if(theTile.IsPowerUp() && !theTile.IsEnemy()) {
			power = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_3_X_3, thePlayerScript.GetModLevel((int)modTypeEnum.SPAWN_POWERUP));
		}
		else {
			power = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_3_X_3);
		}
		
		int fromRow = theTile.GetTileRow()-1;
		int fromCol = theTile.GetTileCol()-1;
		int toRow = theTile.GetTileRow()+1;
		int toCol = theTile.GetTileCol()+1;
		if(fromRow < 0) {
			fromRow = 0;
		}
		if(fromCol < 0) {
			fromCol = 0;
		}
		if(toRow > MAX_NUM_ROWS-1) {
			toRow = MAX_NUM_ROWS-1;
		}
		if(toCol > MAX_NUM_ROWS-1) {
			toCol = MAX_NUM_ROWS-1;
		}
		
		for(int i = fromRow; i <= toRow; i++) {
			for(int j = fromCol; j <= toCol; j++) {
				removeTile = true;
				if(row[i].col[j].IsEnemyTactic() && row[i].col[j].GetTileType() != (int)tileTypeEnum.POWERUP_BOMBER) {
					row[i].col[j].potency -= 99999;
					row[i].col[j].UpdatePotencyText();
				}
				else if(row[i].col[j].IsEnemy()) {
					row[i].col[j].potency -= power;
					row[i].col[j].UpdatePotencyText();
					if(row[i].col[j].potency > 0) {
						removeTile = false;
					}
				}
				
				if(removeTile) {
					if(row[i].col[j].IsEnemy()) {
						row[i].col[j].EmitPowerTokenParticles();
					}
					else {
						row[i].col[j].EmitParticles();
					}
					row[i].col[j].SoftResetObject();
				}
				else {
					row[i].col[j].PlaySpinAnimation(false);
				}
			}
		}
		theMainScript.PlayThisSound((int)soundEnum.EXPLODE, true);
	}
	
	/// <summary>
	/// Sends one effect per column, 0.1 seconds apart. After 0.3 seconds it handles the row from
	/// left to right in 0.1-second steps, with the same damage rules as Destroy3x3Tiles. A caller
	/// that yields on it waits about 0.3 + 6 × 0.1 = 0.9 seconds.
	/// </summary>
	private IEnumerator DestroyRowTiles(TileScript theTile) {
		bool removeTile = true;
		float time = 0.3f;
		float baseDelay = 0.1f;
		float delay = 0f;
		
		int power = 0;
		if(theTile.IsPowerUp() && !theTile.IsEnemy()) {
			power = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_ROW, thePlayerScript.GetModLevel((int)modTypeEnum.SPAWN_POWERUP));
		}
		else {
			power = miscFuncs.GetSkillPower((int)skillTypeEnum.DESTROY_ROW);
		}
		
		int tileRow = theTile.GetTileRow();
		
		for(int i = 0; i < MAX_NUM_COLS; i++) {
			delay = baseDelay * i;
			theObjectsControllerScript.SpawnFX(thePlayerScript.marker_mainTargetPos.transform.position, row[tileRow].col[i].transform.position, 0.1f, GetTileWidth(), (int)FX_TYPE.DESTROY_ROW, time, delay);
		}
		yield return new WaitForSeconds(time);
		
		for(int i = 0; i < MAX_NUM_COLS; i++) {
			removeTile = true;
			if(row[tileRow].col[i].IsEnemyTactic() && row[tileRow].col[i].GetTileType() != (int)tileTypeEnum.POWERUP_BOMBER) {
				row[tileRow].col[i].potency -= 99999;
				row[tileRow].col[i].UpdatePotencyText();
			}
			else if(row[tileRow].col[i].IsEnemy()) {
				row[tileRow].col[i].potency -= power;
				row[tileRow].col[i].UpdatePotencyText();
				if(row[tileRow].col[i].potency > 0) {
					removeTile = false;
					theMainScript.PlayThisSound((int)soundEnum.DAMAGE_ENEMY_TILE, true);
				}
			}
			
			if(removeTile) {
				if(row[tileRow].col[i].IsEnemy()) {
					row[tileRow].col[i].EmitPowerTokenParticles();
				}
				else {
					row[tileRow].col[i].EmitParticles();
				}
				row[tileRow].col[i].SoftResetObject();
				theMainScript.PlayThisSound((int)soundEnum.EXPLODE, false);
			}
			else {
				row[tileRow].col[i].PlaySpinAnimation(false);
			}
			yield return new WaitForSeconds(baseDelay);
		}
		yield return null;
	}
	
	public void CancelDestroyAction() {
		destroyTileChoiceActive = false;
	}
	
	/// <summary>
	/// Card mode gets fixed skills, DESTROY_ROW in slot 0 and DESTROY_3_X_3 in slot 1, with the
	/// other slots empty; other modes take each slot from the player's active skills.
	/// </summary>
	public void ResetSkills() {
		if(theBoardScript.IsTileModeCard()) {
			for(int i = 0; i < MAX_NUM_SKILLS; i++) {
				if(skill[i] != null) {
					skill[i].SetSkillType((int)skillTypeEnum.NONE);
					skill[i].ResetObject();
				}
			}
			
			if(skill[0] != null) {
				skill[0].SetSkillType((int)skillTypeEnum.DESTROY_ROW);
				skill[0].ResetObject();
			}
			if(skill[1] != null) {
				skill[1].SetSkillType((int)skillTypeEnum.DESTROY_3_X_3);
				skill[1].ResetObject();
			}
		}
		else {
			for(int i = 0; i < MAX_NUM_SKILLS; i++) {
				if(skill[i] != null) {
					skill[i].SetSkillType(thePlayerScript.GetActiveSkill(i));
					skill[i].ResetObject();
				}
			}
		}
		ScrubSkills();
	}
	
	public void SetAllSkillVisuals() {
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			if(skill[i] != null) {
				skill[i].SetVisuals();
			}
		}
	}
	
	/// <summary>
	/// Instantiates the 6 × 6 tiles under _TILES when that object exists, names them tile followed
	/// by their row and column digits, and sets their grid coordinates. FillInBlankTiles renames
	/// swapped tiles the same way.
	/// </summary>
	private void CreateNewBoardTiles() {
		GameObject objTilesRoot = GameObject.Find("_TILES");
		if(objTilesRoot == null) {
			Debug.LogWarning("Tiles could not be placed in _TILES");
		}
		
		GameObject objTemp = null;
		row = new Row[MAX_NUM_ROWS];
		for(int i = 0; i < row.Length; i++) {
			row[i].col = new TileScript[MAX_NUM_COLS];
			for(int j = 0; j < row[i].col.Length; j++) {
				objTemp = (GameObject)Instantiate(prefab_tile);
				if(objTemp != null) {
					objTemp.transform.position = GetTilePosition(i, j);
					objTemp.name = "tile" + i + j;
					row[i].col[j] = objTemp.GetComponent<TileScript>();
					if(objTilesRoot != null) {
						row[i].col[j].transform.parent = objTilesRoot.transform;
					}
					row[i].col[j].prevTile = null;
					row[i].col[j].nextTile = null;
					row[i].col[j].SetTileRow(i);
					row[i].col[j].SetTileCol(j);
					row[i].col[j].ResetObject();
				}
				else {
					Debug.LogError("BoardScript, error creating the tiles");
				}
			}
		}
		ScrubTiles();
	}
	
	/// <summary>
	/// On screens narrower than 2:3, the skill row is moved by an offset taken from the extra
	/// height. For example, 640 × 1136 gives (1136 - 960) × 0.25 = 44 pixels, which is converted to
	/// world y and added to 5.12.
	/// </summary>
	public void SetSkillPosition() {
		float screenAspectRatio = (float)Screen.width/Screen.height;
		
		if(screenAspectRatio < 0.66f) {
			// We need to move it since it's offscreen a bit
			float startingScreenYRatio = (Screen.height - (Screen.width*1.5f))*0.25f;
			
			Vector3 tempPos = new Vector3(0f, startingScreenYRatio, 0f);
			skill_y_worldOffset = 5.12f + theCameraScript.camera.ScreenToWorldPoint(tempPos).y;
			tempPos = skillsContainer_spacer.transform.localPosition;
			tempPos.y += skill_y_worldOffset;
			skillsContainer_spacer.transform.localPosition = tempPos;
		}
	}
	
	/// <summary>
	/// Creates the five skill objects. Slot 0 starts as COLLECT_MISSILE_TILES and the others empty
	/// until ResetSkills assigns the player's skills; visuals are set up and then hidden.
	/// </summary>
	private void CreateNewBoardSkills() {
		GameObject objTemp = null;
		skill = new SkillScript[MAX_NUM_SKILLS];
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			objTemp = (GameObject)Instantiate(prefab_skill);
			if(objTemp != null) {
				objTemp.transform.position = GetSkillPosition(i);
				objTemp.name = "skill" + i;
				skill[i] = objTemp.GetComponent<SkillScript>();
				if(skillsContainer != null) {
					skill[i].transform.parent = skillsContainer_spacer.transform;
				}
				skill[i].meshObj.scale = new Vector3(GetSkillWidth(), GetSkillWidth(), 1);
			}
			else {
				Debug.LogError("BoardScript, error creating the skills");
			}
		}
		
		skill[0].SetSkillType((int)skillTypeEnum.COLLECT_MISSILE_TILES);
		skill[1].SetSkillType((int)skillTypeEnum.NONE);
		skill[2].SetSkillType((int)skillTypeEnum.NONE);
		skill[3].SetSkillType((int)skillTypeEnum.NONE);
		skill[4].SetSkillType((int)skillTypeEnum.NONE);
		
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			if(skill[i] != null) {
				skill[i].SetVisuals();
				skill[i].HideVisuals();
			}
		}
		ScrubSkills();
	}
	
	public void LevelFinished() {
		StartCoroutine(HideBoardTiles(true, true));
		tutorialManagerActive = false;
	}
	
	public void RevealSkillContainer() {
		iTween.MoveTo(skillsContainer, iTween.Hash("x", originalSkillsContainerPos.x, "y", originalSkillsContainerPos.y, "z", originalSkillsContainerPos.z, 
			"easeType", "easeInOutQuart", "time", 2.0f));
	}
	
	public void HideSkillContainer() {
		HideSkillContainer(2.0f);
	}
	
	/// <summary>
	/// Slides the skill container to y = -7, keeping its saved x and z.
	/// </summary>
	public void HideSkillContainer(float time) {
		iTween.MoveTo(skillsContainer, iTween.Hash("x", originalSkillsContainerPos.x, "y", -7, "z", originalSkillsContainerPos.z, 
			"easeType", "easeInOutQuart", "time", time));
	}
	
	public void RevealBoard(bool destroyTiles) {
		StartCoroutine(RevealBoardTiles(destroyTiles));
	}
	
	/// <summary>
	/// Shows the tiles row by row from the bottom, 0.2 seconds apart, setting each power token
	/// sprite for the mode (an arrow turned 180 degrees in card mode, crosshairs otherwise). With
	/// destroyTiles every cell is regenerated; without it only empty cells are, which keeps a
	/// restored board. Input is only enabled after the last row.
	/// </summary>
	private IEnumerator RevealBoardTiles(bool destroyTiles) {
		yield return new WaitForSeconds(0.25f);
		
		bool createSuperMissile = false;
		for(int i = MAX_NUM_ROWS-1; i >= 0; i--) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row != null && row[i].col[j] != null) {
					if(IsTileModeCard()) {
						row[i].col[j].spritePowerTokenObj.spriteId = row[i].col[j].spritePowerTokenObj.GetSpriteIdByName("arrow");
						row[i].col[j].spritePowerTokenObj.animation.Play("poker_arrow_up_down");
						row[i].col[j].spritePowerTokenObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
						row[i].col[j].spritePowerTokenObj.transform.Rotate(Vector3.forward, 180f, Space.Self);
					}
					else {
						row[i].col[j].spritePowerTokenObj.spriteId = row[i].col[j].spritePowerTokenObj.GetSpriteIdByName("crosshairs");
						row[i].col[j].spritePowerTokenObj.animation.Play("powerTokenFx_rotate");
					}
					
					if(destroyTiles || row[i].col[j].GetTileType() == (int)tileTypeEnum.NONE) {
						row[i].col[j].ResetObject();
						
						// On the opponent's final level, the bottom-right cell becomes a super
						// missile with potency 9999 and the opponent's super missile lifetime. In
						// card mode the bottom row gets no enemies.
						if(theHudScript.IsFinalLevelForEnemy() && i == MAX_NUM_ROWS-1 && j == MAX_NUM_COLS-1) {
							createSuperMissile = true;
							row[i].col[j].enemyType = (int)tileTypeEnum.MISSILE;
						}
						else if(IsTileModeCard() && i == MAX_NUM_ROWS-1) {
							row[i].col[j].enemyType = (int)tileTypeEnum.NONE;
						}
						else {
							createSuperMissile = false;
							row[i].col[j].enemyType = theOpponentScript.GetEnemyTileType();
						}
						
						if(row[i].col[j].IsEnemy()) {
							numEnemiesActive++;
							row[i].col[j].SetTileType(row[i].col[j].enemyType);
							if(createSuperMissile) {
								row[i].col[j].powerTokenLifetime = theOpponentScript.GetSuperMissileLifetime();
							}
							else {
								row[i].col[j].powerTokenLifetime = theOpponentScript.GetTileLifetime(row[i].col[j].enemyType);
							}
							
							if(row[i].col[j].powerTokenLifetime > 0) {
								if(createSuperMissile) {
									row[i].col[j].potency = 9999;
									theHudScript.Invoke("ShowMegaMissileBanner", 1f);
									theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN);
								}
								else {
									row[i].col[j].potency = theOpponentScript.GetModifiedPotencyForEnemyType(row[i].col[j].enemyType, row[i].col[j].powerTokenLifetime);
								}
								
								row[i].col[j].spritePowerTokenObj.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
								
								row[i].col[j].SetupPotencyTextColor();
								row[i].col[j].DoPowerTokenSpawnMovement(0.66f, 0.25f);
							}
							else {
								row[i].col[j].enemyType = (int)tileTypeEnum.NONE;
								row[i].col[j].powerTokenLifetime = -1;
							}
						}
						else {
							row[i].col[j].SetTileType(GetRandomTileType());
						}
					}
					
					row[i].col[j].spriteAnimObj.renderer.enabled = true;
					row[i].col[j].spriteAnimObj.color = miscFuncs.GetColorForTileType(row[i].col[j].GetTileType());
					
					row[i].col[j].PlayIdleAnimation();
					row[i].col[j].HideConnectorLines();
					row[i].col[j].UpdatePotencyText();
					row[i].col[j].UpdateLifetimeText();
					row[i].col[j].ActivateTileSpawnPop(0.3f, 0f);
				}
			}
			
			theMainScript.PlayThisSound((int)soundEnum.TILE_DROP_A, true);
			yield return new WaitForSeconds(0.2f);
		}
		
		// Start-of-level tooltips only follow a freshly generated board.
		newBoard = destroyTiles;
		boardVisible = true;
		
		if(destroyTiles) {
			yield return new WaitForSeconds(0.2f);
			DoTooltipsAtStartOfLevel();
		}
	}
	
	public void HideBoard(bool destroyTiles, bool emitParticles) {
		StartCoroutine(HideBoardTiles(destroyTiles, emitParticles));
	}
	
	/// <summary>
	/// Input stops at once, then tiles disappear row by row from the bottom. With destroyTiles they
	/// are soft reset; otherwise only their renderers, texts and connector lines are turned off.
	/// </summary>
	private IEnumerator HideBoardTiles(bool destroyTiles, bool emitParticles) {
		pauseButton.SetActiveAndVisible(false);
		boardVisible = false;
		for(int i = MAX_NUM_ROWS-1; i >= 0; i--) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row != null && row[i].col[j] != null) {
					if(emitParticles) {
						row[i].col[j].EmitParticles();
					}
					if(row[i].col[j].spriteAnimObj.renderer.enabled) {
						if(destroyTiles) {
							row[i].col[j].SoftResetObject();
						}
						else {
							row[i].col[j].spriteAnimObj.renderer.enabled = false;
							row[i].col[j].spritePowerTokenObj.renderer.enabled = false;
							row[i].col[j].HideAllText();
							row[i].col[j].HideConnectorLines();
						}
					}
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	public IEnumerator FadeTilesIn(float delay) {
		yield return new WaitForSeconds(delay);
		FadeTilesIn();
	}
	
	/// <summary>
	/// Skipped while the objects controller runs its turn or the level is over. Starting a fade-in
	/// clears the fade-out block, so an opposite fade is never held back, while a second fade-in
	/// within 0.06 seconds is ignored. The reset coroutines are started by name so that
	/// StopCoroutine by name can cancel them.
	/// </summary>
	public void FadeTilesIn() {
		if(theObjectsControllerScript.IsAdvanceTurnActive()) {
			Debug.Log("FadeTilesIn() due to IsAdvanceTurnActive()");
			return;
		}
		
		if(thePlayerScript.IsLevelOver()) {
			return;
		}
		
		if(!tileFadeInBusy) {
			tileFadeOutBusy = false;
			tileFadeInBusy = true;
			StopCoroutine("ResetTileFadeOutBusy");
			
			for(int i = 0; i < MAX_NUM_ROWS; i++) {
				for(int j = 0; j < MAX_NUM_COLS; j++) {
					if(row != null && row[i].col[j] != null) {
						row[i].col[j].TriggerFadeIn();
					}
				}
			}
			StartCoroutine("ResetTileFadeInBusy");
		}
	}
	
	/// <summary>
	/// Mirror of FadeTilesIn: clears the fade-in block and ignores further fade-outs for 0.06
	/// seconds.
	/// </summary>
	public void FadeTilesOut(float targetAlpha, int typeException, bool fadeText, bool forceFadeEverything) {
		if(!tileFadeOutBusy) {
			tileFadeInBusy = false;
			tileFadeOutBusy = true;
			StopCoroutine("ResetTileFadeInBusy");
			
			for(int i = 0; i < MAX_NUM_ROWS; i++) {
				for(int j = 0; j < MAX_NUM_COLS; j++) {
					if(row != null && row[i].col[j] != null) {
						// Tiles of the exception type stay fully opaque while everything else
						// fades to targetAlpha. Passing NONE fades all tiles that have a type.
						if(row[i].col[j].GetTileType() == typeException) {
							row[i].col[j].TriggerFadeOut(1f, fadeText, forceFadeEverything);
						}
						else {
							row[i].col[j].TriggerFadeOut(targetAlpha, fadeText, forceFadeEverything);
						}
					}
				}
			}
			
			StartCoroutine("ResetTileFadeOutBusy");
		}
	}
	
	private IEnumerator ResetTileFadeOutBusy() {
		yield return new WaitForSeconds(0.06f);
		tileFadeOutBusy = false;
	}
	
	private IEnumerator ResetTileFadeInBusy() {
		yield return new WaitForSeconds(0.06f);
		tileFadeInBusy = false;
	}
	
	public void DestroyBoardTiles() {
		for(int i = 0; i < MAX_NUM_ROWS; i++) {
			for(int j = 0; j < MAX_NUM_COLS; j++) {
				if(row != null && row[i].col[j] != null) {
					Destroy(row[i].col[j].gameObject);
				}
			}
		}
	}
	
	public void DestroyBoardSkills() {
		for(int i = 0; i < MAX_NUM_SKILLS; i++) {
			if(skill[i] != null) {
				Destroy(skill[i].gameObject);
			}
		}
	}
	
	/// <summary>
	/// Puts a tutorial enemy missile in row 0, column 4 with potency 9 and lifetime 4, and plain
	/// missiles beside it in columns 2 and 3. A chain of all three at the base 3 potency per tile
	/// deals exactly 9.
	/// </summary>
	private void AddTutorialEnemyMissile() {
		row[0].col[4].SetTileType((int)tileTypeEnum.MISSILE);
		row[0].col[4].enemyType = row[0].col[4].GetTileType();
		row[0].col[4].potency = 9;
		row[0].col[4].powerTokenLifetime = 4;
		row[0].col[4].DoPowerTokenSpawnMovement(0.3f, 0f);
		row[0].col[4].spritePowerTokenObj.color = miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
		
		row[0].col[4].spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(row[0].col[4].GetTileType());
		row[0].col[4].spriteAnimObj.color = miscFuncs.GetColorForTileType(row[0].col[4].GetTileType());
		row[0].col[4].PlayIdleAnimation();
		row[0].col[4].SetupPotencyTextColor();

		row[0].col[4].UpdatePotencyText();
		row[0].col[4].UpdateLifetimeText();
		
		row[0].col[3].SetTileType((int)tileTypeEnum.MISSILE);
		row[0].col[3].enemyType = (int)tileTypeEnum.NONE;
		row[0].col[3].potency = -1;
		row[0].col[3].powerTokenLifetime = -1;
		row[0].col[3].spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(row[0].col[3].GetTileType());
		row[0].col[3].spriteAnimObj.color = miscFuncs.GetColorForTileType(row[0].col[3].GetTileType());
		row[0].col[3].PlayIdleAnimation();
		
		row[0].col[2].SetTileType((int)tileTypeEnum.MISSILE);
		row[0].col[2].enemyType = (int)tileTypeEnum.NONE;
		row[0].col[2].potency = -1;
		row[0].col[2].powerTokenLifetime = -1;
		row[0].col[2].spriteAnimObj.spriteId = miscFuncs.GetSpriteIDForTileType(row[0].col[2].GetTileType());
		row[0].col[2].spriteAnimObj.color = miscFuncs.GetColorForTileType(row[0].col[2].GetTileType());
		row[0].col[2].PlayIdleAnimation();
	}
	
	/// <summary>
	/// Turns nine random non-missile cells into missiles, repeating a pass by decrementing i
	/// whenever the drawn cell does not qualify. The lock is set at once, before the zero-second
	/// change runs, so the same cell is not picked twice.
	/// </summary>
	private void FillTutorialBoardWithMissiles() {
		int randRow = 0;
		int randCol = 0;
		for(int i = 0; i < 9; i++) {
			randRow = UnityEngine.Random.Range(0, 6);
			randCol = UnityEngine.Random.Range(0, 6);
			if(row[randRow].col[randCol] != null && row[randRow].col[randCol].GetTileType() != (int)tileTypeEnum.MISSILE && !row[randRow].col[randCol].lockedForTileChange) {
				row[randRow].col[randCol].lockedForTileChange = true;
				StartCoroutine(ChangeTileToNewType_Delayed(row[randRow].col[randCol], (int)tileTypeEnum.MISSILE, 0f, false, false));
			}
			else {
				i--;
			}
		}
	}
	
	/// <summary>
	/// Shown at most once overall through the pref, and only when no MenuSet_Tooltip window is
	/// present.
	/// </summary>
	private void ShowEnemyTileNotDeadTutorial() {
		if(P31Prefs.getInt("enemyTileNotDeadTutorialShown") != 1) {
			GameObject objMessageWindow = GameObject.Find("MenuSet_Tooltip");
			if(objMessageWindow == null && !enemyTileNotDeadTutorialShown) {
				P31Prefs.setInt("enemyTileNotDeadTutorialShown", 1);
				enemyTileNotDeadTutorialShown = true;
				StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.ENEMY_TILES_DAMAGED, false));
			}
		}
	}
	
	/// <summary>
	/// On the tutorial level it can show each time; elsewhere only until the pref is set. A tooltip
	/// window that is already open blocks it.
	/// </summary>
	private void ShowEnemyHealthTileTutorial() {
		if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A || P31Prefs.getInt("enemyHealthTileTutorialShown") != 1) {
			GameObject objMessageWindow = GameObject.Find("MenuSet_Tooltip");
			if(objMessageWindow == null) {
				P31Prefs.setInt("enemyHealthTileTutorialShown", 1);
				StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.ENEMY_TILES_HEALTH, false));
			}
		}
	}

	private void ShowEnemyMoneyTileTutorial() {
		if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A || P31Prefs.getInt("enemyMoneyTileTutorialShown") != 1) {
			GameObject objMessageWindow = GameObject.Find("MenuSet_Tooltip");
			if(objMessageWindow == null) {
				P31Prefs.setInt("enemyMoneyTileTutorialShown", 1);
				StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.ENEMY_TILES_MONEY, false));
			}
		}
	}

	private void ShowEnemyRadarTileTutorial() {
		if(theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A || P31Prefs.getInt("enemyRadarTileTutorialShown") != 1) {
			GameObject objMessageWindow = GameObject.Find("MenuSet_Tooltip");
			if(objMessageWindow == null) {
				P31Prefs.setInt("enemyRadarTileTutorialShown", 1);
				StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.ENEMY_TILES_RADAR, false));
			}
		}
	}
	
	/// <summary>
	/// Picks the start-of-level tooltip by level number. The tutorial level also starts
	/// TutorialManager by name so ResetObject can stop it.
	/// </summary>
	private void DoTooltipsAtStartOfLevel() {
		int tooltipType = (int)tooltipEnum.NONE;
		switch(theHudScript.GetCurrentLevelNum()) {
			case (int)levelEnum.TUTORIAL_A:
				tooltipType = (int)tooltipEnum.CONNECT_3;
				StartCoroutine("TutorialManager", (int)levelEnum.TUTORIAL_A);
				break;
			case (int)levelEnum.ONE_CARDS:
				tooltipType = (int)tooltipEnum.SKILLS_A;
				break;
			case (int)levelEnum.ONE_END:
				break;
			case (int)levelEnum.TWO_A:
				ShowEnemyHealthTileTutorial();
				break;
			case (int)levelEnum.THREE_A:
				ShowEnemyRadarTileTutorial();
				break;
			case (int)levelEnum.FOUR_A:
				ShowEnemyMoneyTileTutorial();
				break;
		}
		if(tooltipType != (int)tooltipEnum.NONE && lastToolTipType != tooltipType) {
			StartCoroutine(theHudScript.ShowTooltip(tooltipType, false));
			lastToolTipType = tooltipType;
		}
	}
	
	/// <summary>
	/// Checks tutorial progress every frame while tutorialManagerActive is set, waiting while tiles
	/// are locked. Step 0 fires when the opponent's health drops below 20 and adds the tutorial
	/// enemy missile with its tooltip. Step 1 fires below 10, grants the missile collect skill if
	/// slot 0 is empty, and scatters nine missiles over the board.
	/// </summary>
	private IEnumerator TutorialManager(int levelNum) {
		tutorialManagerActive = true;
		tutorialStep = 0;
		while(tutorialManagerActive) {
			if(!tilesLocked && levelNum == (int)levelEnum.TUTORIAL_A) {
				switch(tutorialStep) {
					case 0:
						if(theOpponentScript.GetHealth() < 20) {
							yield return new WaitForSeconds(0.25f);
							AddTutorialEnemyMissile();
							FadeTilesOut(0f, (int)tileTypeEnum.NONE, true, true);
							yield return new WaitForSeconds(0.25f);
							StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.ENEMY_TILES_A, false));
							theOpponentScript.SetupMissilesForLevelOne();
							
							tutorialStep++;
						}
						break;
					case 1:
						if(theOpponentScript.GetHealth() < 10) {
							// Need missiles now
							if(!thePlayerScript.IsSkillActive((int)skillTypeEnum.COLLECT_MISSILE_TILES) && thePlayerScript.GetActiveSkill(0) == (int)skillTypeEnum.NONE) {
								yield return new WaitForSeconds(0.5f);
								StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.SKILLS_A, false));
								
								// Raises the skill's level by one only when it is below 2, then
								// puts it in slot 0 and reassigns the skill slots.
								if(thePlayerScript.GetSkillLevel((int)skillTypeEnum.COLLECT_MISSILE_TILES) < 2) {
									thePlayerScript.IncrementSkillLevel((int)skillTypeEnum.COLLECT_MISSILE_TILES);
								}
								thePlayerScript.SetSkillActive((int)skillTypeEnum.COLLECT_MISSILE_TILES, 0);
								ResetSkills();
								needMissileForTutorial = true;
							}
							else {
								yield return new WaitForSeconds(1.0f);
								StartCoroutine(theHudScript.ShowTooltip((int)tooltipEnum.MISSILES, false));
								needMissileForTutorial = true;
							}
							
							// Launch enough missiles to blast the player regardless of skill level
							tutorialStep++;
							yield return new WaitForSeconds(0.5f);
							
							FillTutorialBoardWithMissiles();
							FadeTilesOut(0f, (int)tileTypeEnum.NONE, true, true);
						}
						break;
					default:
						break;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
}
