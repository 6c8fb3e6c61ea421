/*
 * Runs the computer opponent of a turn-based tile board game. For each level it fills tables of
 * base value, per-turn power, lifetime range and spawn chance for the opponent's missile, health,
 * defense and money tiles. The board then asks it which enemy tile to spawn, how long the tile
 * lasts and how strong it is. Level setup runs ResetObject, then SetLevelStats, then
 * ActivateTileMode, SetDefaultTileStats and SetMaxHealth. In endless levels, killing the opponent
 * raises currentChallengeLevel and brings in a new enemy through SetupNextEndlessEnemy, and
 * P31Prefs saves the state on quit so ResetObject can restore it. A multiplier that grows every
 * turn scales each tile's potency.
 */
using System.Collections;
using UnityEngine;

public class OpponentScript_DR : CompetitorScript
{
	/// <summary>
	/// Shown only in card tile mode, where UpdateCardText swaps this counter in for the health
	/// meter.
	/// </summary>
	public tk2dSprite cardCounterSprite;

	public tk2dTextMesh cardCounterText;

	/// <summary>
	/// These tables are indexed by tileTypeEnum value; SetMinMaxValues writes only the MISSILE,
	/// HEALTH, DEFENSE and MONEY entries.
	/// </summary>
	private int[] base_min;

	private int[] base_max;

	private int[] power_min;

	private int[] power_max;

	private int[] lifetime_min;

	private int[] lifetime_max;

	/// <summary>
	/// A chance of 0 keeps a type out of GetEnemyTileType; otherwise its roll must beat 1 minus
	/// this chance.
	/// </summary>
	private float[] spawnChance;

	/// <summary>
	/// Stays 0 outside endless play. In endless it is 1 for the first enemy and rises by one per
	/// enemy. It becomes healthMax and picks the effective level in SetDefaultTileStats.
	/// </summary>
	private int currentChallengeLevel;

	[HideInInspector]
	public int numEnemyCardTiles = 99;

	[HideInInspector]
	public int maxStartingEnemyTiles = 2;

	[HideInInspector]
	public int maxEnemyTiles = 4;

	/// <summary>
	/// Reset to 1 by ResetObject and raised by AdvanceTurn each turn. For example, 100 turns in a
	/// normal level give 1 + 100 × 0.0075 = 1.75, so potencies are 75% higher.
	/// </summary>
	private float increasingDifficultyForTurnsModifier = 1f;

	public int GetCurrentChallengeLevel()
	{
		return currentChallengeLevel;
	}

	public int GetChallengeLevelScore()
	{
		// The first endless enemy is level 1 and scores 0, and each later enemy adds one. The
		// clamp keeps the score at 0 outside endless play, where the level stays 0.
		return Mathf.Clamp(currentChallengeLevel - 1, 0, 999999);
	}

	public void SaveOpponentState()
	{
		// The keys match RestoreOpponentState one for one. The portrait, challenge level and turn
		// multiplier are saved too, so a resumed endless run keeps its difficulty.
		P31Prefs.setInt("boardstateopponent_money", money);
		P31Prefs.setInt("boardstateopponent_health", health);
		P31Prefs.setInt("boardstateopponent_healthMax", healthMax);
		P31Prefs.setInt("boardstateopponent_xp_radars", xp_radars);
		P31Prefs.setInt("boardstateopponent_biohazardTurns", biohazardTurns);
		P31Prefs.setInt("boardstateopponent_spriteId", portraitSprite.spriteId);
		P31Prefs.setInt("boardstateopponent_currentChallengeLevel", currentChallengeLevel);
		P31Prefs.setFloat("boardstateopponent_increasingDifficultyForTurnsModifier", increasingDifficultyForTurnsModifier);
	}

	private void RestoreOpponentState()
	{
		money = P31Prefs.getInt("boardstateopponent_money");
		health = P31Prefs.getInt("boardstateopponent_health");
		healthMax = P31Prefs.getInt("boardstateopponent_healthMax");
		xp_radars = P31Prefs.getInt("boardstateopponent_xp_radars");
		// ActivateBiohazard sets biohazardTurns from the skill level, so the saved count has to be
		// written after that call or it would be lost.
		int savedBiohazardTurns = P31Prefs.getInt("boardstateopponent_biohazardTurns");
		if (savedBiohazardTurns > 0)
		{
			ActivateBiohazard();
			biohazardTurns = savedBiohazardTurns;
		}
		portraitSprite.spriteId = P31Prefs.getInt("boardstateopponent_spriteId");
		currentChallengeLevel = P31Prefs.getInt("boardstateopponent_currentChallengeLevel");
		increasingDifficultyForTurnsModifier = P31Prefs.getFloat("boardstateopponent_increasingDifficultyForTurnsModifier");
	}

	private void OnApplicationQuit()
	{
		// Only endless runs are saved.
		if (BaseObjectScript.theHudScript.IsEndlessLevel())
		{
			SaveOpponentState();
		}
	}

	private void Awake()
	{
		// Each table must be long enough for the largest tile type index that is read from it.
		base_min = new int[17];
		base_max = new int[17];
		power_min = new int[17];
		power_max = new int[17];
		lifetime_min = new int[17];
		lifetime_max = new int[17];
		spawnChance = new float[17];
	}

	protected override void Start()
	{
		base.Start();
		// Fills the tables for whatever level the HUD reports at start; ResetObject fills them
		// again for the actual level.
		SetDefaultTileStats();
		borderSprite.color = BaseObjectScript.miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
		// The counter is coloured like the power token tile and then hidden. From then on
		// UpdateCardText alone decides whether it shows.
		cardCounterSprite.gameObject.SetActive(true);
		cardCounterText.gameObject.SetActive(true);
		cardCounterSprite.color = BaseObjectScript.miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
		cardCounterText.color = Color.white;
		cardCounterText.color2 = Color.white;
		cardCounterSprite.gameObject.SetActive(false);
		cardCounterText.gameObject.SetActive(false);
	}

	public override void MyUpdate()
	{
		base.MyUpdate();
		// The defeat check only runs during the main game state.
		if (BaseObjectScript.theMainScript.gameState != (int)GAMESTATE.MAIN_GAME)
		{
			return;
		}
		// Outside endless play, opponent health at or below zero means the player has won the
		// level. In endless, Kill starts a new enemy instead.
		if (health <= 0 && !BaseObjectScript.theHudScript.IsEndlessLevel())
		{
			BaseObjectScript.thePlayerScript.LevelWon();
		}
	}

	public override IEnumerator AdvanceTurn()
	{
		// The base turn finishes first, then the potency multiplier grows. It grows more slowly in
		// endless, which can run for many enemies.
		yield return StartCoroutine(base.AdvanceTurn());
		if (BaseObjectScript.theHudScript.IsEndlessLevel())
		{
			increasingDifficultyForTurnsModifier += 0.0025f;
		}
		else
		{
			increasingDifficultyForTurnsModifier += 0.0075f;
		}
		yield return null;
	}

	public override bool Damage(int damage, int damageType = 0)
	{
		bool result = base.Damage(damage, damageType);
		// The globe effects play only when the base class reports that damage was applied;
		// explosions also make the globe punch in scale.
		if (result)
		{
			BaseObjectScript.theObjectsControllerScript.theGlobeObj.ActivateWhiteFx(damage);
			if (damageType == (int)damageTypeEnum.EXPLODE)
			{
				BaseObjectScript.theObjectsControllerScript.theGlobeObj.PunchScale(damage);
			}
		}
		return result;
	}

	protected override void Kill(int damageType = 0)
	{
		base.Kill(damageType);
		// Endless play never marks the opponent dead. It starts the next enemy with a launch
		// sound, and otherwise isDead is set.
		if (!isDead)
		{
			if (BaseObjectScript.theHudScript.IsEndlessLevel())
			{
				StartCoroutine("SetupNextEndlessEnemy");
				BaseObjectScript.theMainScript.PlayThisSound((int)soundEnum.QUICK_LAUNCH, 1f);
			}
			else
			{
				isDead = true;
			}
		}
	}

	public override void ResetObject()
	{
		base.ResetObject();
		// SetLevelStats runs here before the challenge level goes back to 0. Both endless branches
		// below work the stats out again from the right level.
		SetLevelStats();
		health = healthMax;
		numEnemyCardTiles = GetNumEnemyCardTilesForThisLevel();
		portraitSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(BaseObjectScript.theHudScript.GetCurrentEnemyNum());
		// Outside a saved run this reset level is what SetupNextEndlessEnemy raises to 1.
		currentChallengeLevel = 0;
		increasingDifficultyForTurnsModifier = 1f;
		// A saved endless run takes its tile tables from its saved challenge level, then restores
		// its state over the fresh defaults. Otherwise the first endless enemy is set up, with
		// challenge level 0 becoming 1.
		if (BaseObjectScript.theHudScript.IsEndlessLevel() && P31Prefs.getInt("challenge_in_progress") > 0)
		{
			// RestoreOpponentState then overwrites the money, radars and healthMax that
			// SetDefaultTileStats and SetLevelStats had set.
			currentChallengeLevel = P31Prefs.getInt("boardstateopponent_currentChallengeLevel");
			SetDefaultTileStats();
			RestoreOpponentState();
			ComputeHealthMeter();
			UpdateMoneyText();
			UpdateRadarText();
			UpdateCardText();
		}
		else if (BaseObjectScript.theHudScript.IsEndlessLevel())
		{
			// Level 0 takes the short first-enemy path in SetupNextEndlessEnemy, with no banner or
			// move-out.
			StartCoroutine("SetupNextEndlessEnemy");
		}
		else
		{
			UpdateMoneyText();
			UpdateRadarText();
			UpdateCardText();
		}
	}

	private IEnumerator SetupNextEndlessEnemy()
	{
		// The first enemy only gets a random portrait. Later enemies slide out, change portrait
		// and come back in.
		if (currentChallengeLevel == 0)
		{
			// The integer Random.Range leaves out its upper bound, so enemy types 0 to 5 can be
			// picked.
			portraitSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(Random.Range(0, 6));
		}
		else
		{
			BaseObjectScript.theHudScript.ShowNextEndlessEnemyBanner();
			iTween.MoveTo(base.gameObject, iTween.Hash("x", hidePos.x, "y", hidePos.y, "z", hidePos.z, "easeType", "easeInOutQuart", "time", 0.5f));
			// The wait matches the tween's 0.5 s, so the portrait changes while the opponent is
			// off screen at hidePos.
			yield return new WaitForSeconds(0.5f);
			int currentSpriteID = portraitSprite.spriteId;
			// Rerolls until the portrait differs from the last one, so two enemies in a row never
			// look alike.
			while (portraitSprite.spriteId == currentSpriteID)
			{
				portraitSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(Random.Range(0, 6));
			}
			Reveal();
		}
		// The level is raised before SetLevelStats, so healthMax follows it: the first endless
		// enemy has 1 health, the fifth has 5.
		currentChallengeLevel++;
		isDead = false;
		SetLevelStats();
		health = healthMax;
		// Clears any biohazard effect carried over from the defeated enemy.
		biohazardTurns = 0;
		DeactivateBiohazard();
		ComputeHealthMeter();
		UpdateMoneyText();
		UpdateRadarText();
		UpdateCardText();
	}

	private void ActivateTileMode()
	{
		// The five card levels switch the board to card mode and every other level uses regular
		// mode; SetDefaultTileStats reads this mode.
		int mode = (int)tileModeEnum.REGULAR;
		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
		case (int)levelEnum.ONE_CARDS:
		case (int)levelEnum.TWO_CARDS:
		case (int)levelEnum.THREE_CARDS:
		case (int)levelEnum.FOUR_CARDS:
		case (int)levelEnum.FIVE_CARDS:
			mode = (int)tileModeEnum.CARD;
			break;
		}
		BaseObjectScript.theBoardScript.SetTileMode(mode);
	}

	private int GetNumEnemyCardTilesForThisLevel()
	{
		// Non-card levels get 99; only card mode ever counts it down.
		int result = 99;
		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
		case (int)levelEnum.ONE_CARDS:
			result = 8;
			break;
		case (int)levelEnum.TWO_CARDS:
			result = 12;
			break;
		case (int)levelEnum.THREE_CARDS:
			result = 16;
			break;
		case (int)levelEnum.FOUR_CARDS:
			result = 20;
			break;
		case (int)levelEnum.FIVE_CARDS:
			result = 20;
			break;
		}
		return result;
	}

	private void SetDefaultTileStats()
	{
		int currentLevelNum = BaseObjectScript.theHudScript.GetCurrentLevelNum();
		// Endless levels map the challenge level onto a tier number. In ENDLESS_POINTS, (4 ×
		// level) / 3 uses integer division, so level 1 gives 6, 3 gives 9 and 10 gives 18; the
		// no-equipment variant gives 5 + level.
		if (BaseObjectScript.theHudScript.GetCurrentLevelNum() == (int)levelEnum.ENDLESS_POINTS)
		{
			currentLevelNum = 5 + 4 * currentChallengeLevel / 3;
		}
		else if (BaseObjectScript.theHudScript.GetCurrentLevelNum() == (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT)
		{
			currentLevelNum = 5 + currentChallengeLevel;
		}
		// Tier 1 caps the board at 9 missiles; every other tier leaves the cap effectively open at
		// 999.
		BaseObjectScript.theBoardScript.numMissilesOnBoardMax = 999;
		if (currentLevelNum == 1)
		{
			BaseObjectScript.theBoardScript.numMissilesOnBoardMax = 9;
		}
		// Starting radars and money are cleared here; only tiers 18 and up hand them out again.
		xp_radars = 0;
		money = 0;
		int baseMin;
		int baseMax;
		int powerMin;
		int powerMax;
		int lifetimeMin;
		int lifetimeMax;
		if (currentLevelNum == 1)
		{
			// Tier 1 spawns only small missiles with lifetime 5 and no per-turn power; the other
			// three types get a 0 spawn chance.
			maxStartingEnemyTiles = 1;
			maxEnemyTiles = 2;
			lifetimeMin = (lifetimeMax = 5);
			baseMin = 7;
			baseMax = 9;
			powerMin = (powerMax = 0);
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.HEALTH, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, 0, 0, 0, 0, 0, 0, 0f);
		}
		else if (currentLevelNum >= 2 && currentLevelNum <= 3)
		{
			maxStartingEnemyTiles = 2;
			maxEnemyTiles = 3;
			if (BaseObjectScript.theBoardScript.IsTileModeCard())
			{
				lifetimeMin = 5;
				lifetimeMax = 6;
			}
			else
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			// For example, tier 3 gives missiles a base of 8 to 9 and power of 1 to 3.
			baseMin = 2 + currentLevelNum * 2;
			baseMax = baseMin + 1;
			powerMin = 1;
			powerMax = powerMin + 2;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.HEALTH, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, 0, 0, 0, 0, 0, 0, 0f);
		}
		else if (currentLevelNum >= 4 && currentLevelNum <= 9)
		{
			maxStartingEnemyTiles = 2;
			maxEnemyTiles = 4;
			if (BaseObjectScript.theBoardScript.IsTileModeCard())
			{
				lifetimeMin = 4;
				lifetimeMax = 5;
			}
			else
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			// For example, tier 4 gives missiles a base of 16 to 18.
			baseMin = 8 + currentLevelNum * 2;
			baseMax = baseMin + 2;
			powerMin = 2;
			powerMax = powerMin + 2;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.HEALTH, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, 0, 0, 0, 0, 0, 0, 0f);
		}
		else if (currentLevelNum >= 10 && currentLevelNum <= 17)
		{
			maxStartingEnemyTiles = 2;
			maxEnemyTiles = 4;
			if (BaseObjectScript.theBoardScript.IsTileModeCard())
			{
				lifetimeMin = 4;
				lifetimeMax = 5;
			}
			else
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			// From tier 10, health tiles join with a base of 2 to 5. At tier 10 missiles have a
			// base of 30 to 32.
			baseMin = 10 + currentLevelNum * 2;
			baseMax = baseMin + 2;
			powerMin = 2;
			powerMax = powerMin + 2;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			baseMin = 2;
			baseMax = baseMin + 3;
			powerMin = 1;
			powerMax = 2;
			SetMinMaxValues((int)tileTypeEnum.HEALTH, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, 0, 0, 0, 0, 0, 0, 0f);
		}
		else if (currentLevelNum >= 18 && currentLevelNum <= 25)
		{
			maxStartingEnemyTiles = 3;
			maxEnemyTiles = 5;
			if (BaseObjectScript.theBoardScript.IsTileModeCard())
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			else
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			// Tier 20: missiles 57 to 62; defense 38 to 41 by integer two-thirds; health 7 + 20/5
			// = 11 to 13; radars 5 + 3 × 3 = 14.
			baseMin = 17 + currentLevelNum * 2;
			baseMax = baseMin + 5;
			powerMin = 2;
			powerMax = powerMin + 2;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, baseMin * 2 / 3, baseMax * 2 / 3, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.2f);
			baseMin = 7 + currentLevelNum / 5;
			baseMax = baseMin + 2;
			powerMin = 1;
			powerMax = 2;
			SetMinMaxValues((int)tileTypeEnum.HEALTH, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, 0, 0, 0, 0, 0, 0, 0f);
			xp_radars = 5 + 3 * (currentLevelNum - 18 + 1);
		}
		else if (currentLevelNum >= 26 && currentLevelNum <= 33)
		{
			maxStartingEnemyTiles = 3;
			maxEnemyTiles = 6;
			if (BaseObjectScript.theBoardScript.IsTileModeCard())
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			else
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			// Tier 30: missiles 81 to 86; defense and money 54 to 57; health 14 to 17; radars 10 +
			// 4 × 13 = 62; money 5 + 3 × 13 = 44.
			baseMin = 21 + currentLevelNum * 2;
			baseMax = baseMin + 5;
			powerMin = 2;
			powerMax = powerMin + 2;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, baseMin * 2 / 3, baseMax * 2 / 3, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.2f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, baseMin * 2 / 3, baseMax * 2 / 3, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.175f);
			baseMin = 8 + currentLevelNum / 5;
			baseMax = baseMin + 3;
			powerMin = 1;
			powerMax = 2;
			SetMinMaxValues((int)tileTypeEnum.HEALTH, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			xp_radars = 10 + 4 * (currentLevelNum - 18 + 1);
			money = 5 + 3 * (currentLevelNum - 18 + 1);
		}
		else
		{
			// This branch takes tier 34 and above, and also any tier below 1.
			maxStartingEnemyTiles = 3;
			maxEnemyTiles = 7;
			if (BaseObjectScript.theBoardScript.IsTileModeCard())
			{
				lifetimeMax = 5;
				lifetimeMin = 3;
			}
			else
			{
				lifetimeMin = 3;
				lifetimeMax = 5;
			}
			baseMin = 25 + currentLevelNum * 2;
			// Tier 42 raises the missile base by half: 109 becomes 163, giving 163 to 169.
			if (currentLevelNum == 42)
			{
				baseMin += baseMin / 2;
			}
			baseMax = baseMin + 6;
			powerMin = 2;
			powerMax = powerMin + 3;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, baseMin * 2 / 3, baseMax * 2 / 3, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.225f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, baseMin * 2 / 3, baseMax * 2 / 3, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.225f);
			baseMin = 10 + currentLevelNum / 5;
			baseMax = baseMin + 3;
			powerMin = 1;
			powerMax = 2;
			SetMinMaxValues((int)tileTypeEnum.HEALTH, baseMin, baseMax, powerMin, powerMax, lifetimeMin, lifetimeMax, 0.25f);
			xp_radars = 25 + 3 * (currentLevelNum - 18 + 1);
			money = 10 + 3 * (currentLevelNum - 18 + 1);
			// Radars reach the cap of 90 from tier 39 on, and money from tier 44 on (10 + 3 × 27 =
			// 91).
			xp_radars = Mathf.Clamp(xp_radars, 0, 90);
			money = Mathf.Clamp(money, 0, 90);
		}
	}

	private void SetMaxHealth(int levelNum)
	{
		if (levelNum == (int)levelEnum.TUTORIAL_A)
		{
			healthMax = 20;
		}
		else if (levelNum == (int)levelEnum.ONE_A)
		{
			healthMax = 30;
		}
		else if (levelNum == (int)levelEnum.FINALE_A)
		{
			healthMax = 200;
		}
		else if (levelNum == (int)levelEnum.ENDLESS_POINTS || levelNum == (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT)
		{
			healthMax = currentChallengeLevel;
		}
		else
		{
			// Integer division steps health every two levels: level 10 gives 35 + 25 = 60, and
			// level 27 gives 35 + 65 + 15 = 115.
			healthMax = 35 + 5 * (levelNum / 2);
			if (levelNum >= 26)
			{
				healthMax += 15;
			}
		}
		// Hard difficulty and above scale healthMax, truncated to an int, except in endless play.
		if (BaseObjectScript.theMainScript.difficulty >= (int)difficultyEnum.HARD && !BaseObjectScript.theHudScript.IsEndlessLevel())
		{
			healthMax = (int)(BaseObjectScript.theMainScript.GetDifficultyModifier() * healthMax);
		}
	}

	private void SetLevelStats()
	{
		if (BaseObjectScript.theHudScript == null)
		{
			return;
		}
		// The tile mode has to be set first, because SetDefaultTileStats reads IsTileModeCard to
		// choose lifetimes.
		ActivateTileMode();
		SetDefaultTileStats();
		SetMaxHealth(BaseObjectScript.theHudScript.GetCurrentLevelNum());
		// The tutorial overrides the tables with zero caps and zero chances, so the opponent
		// spawns nothing.
		if (BaseObjectScript.theHudScript.GetCurrentLevelNum() == (int)levelEnum.TUTORIAL_A)
		{
			maxStartingEnemyTiles = 0;
			maxEnemyTiles = 0;
			SetMinMaxValues((int)tileTypeEnum.MISSILE, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.HEALTH, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.DEFENSE, 0, 0, 0, 0, 0, 0, 0f);
			SetMinMaxValues((int)tileTypeEnum.MONEY, 0, 0, 0, 0, 0, 0, 0f);
		}
		health = healthMax;
		ComputeHealthMeter();
	}

	private void SetMinMaxValues(int theType, int baseMin, int baseMax, int powerMin, int powerMax, int lifetimeMin, int lifetimeMax, float chance)
	{
		switch (theType)
		{
		case (int)tileTypeEnum.MISSILE:
		case (int)tileTypeEnum.HEALTH:
		case (int)tileTypeEnum.DEFENSE:
		case (int)tileTypeEnum.MONEY:
			base_min[theType] = baseMin;
			base_max[theType] = baseMax;
			power_min[theType] = powerMin;
			power_max[theType] = powerMax;
			lifetime_min[theType] = lifetimeMin;
			lifetime_max[theType] = lifetimeMax;
			spawnChance[theType] = chance;
			break;
		// Any other tile type only logs a warning, and the tables stay unchanged.
		default:
			Debug.LogWarning("SetBaseMinMax() totally failed");
			break;
		}
	}

	public void SetupMissilesForLevelOne()
	{
		maxStartingEnemyTiles = 1;
		maxEnemyTiles = 1;
		// One missile at a time, with spawn chance 1 so its roll always passes.
		SetMinMaxValues((int)tileTypeEnum.MISSILE, 7, 9, 0, 0, 3, 5, 1f);
	}

	public int GetSuperMissileLifetime()
	{
		// Gives the lifetime for the super missile on each end level; any other level gets 30.
		int result = 0;
		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
		case (int)levelEnum.ONE_END:
			result = 30;
			break;
		case (int)levelEnum.TWO_END:
			result = 30;
			break;
		case (int)levelEnum.THREE_END:
			result = 35;
			break;
		case (int)levelEnum.FOUR_END:
			result = 40;
			break;
		case (int)levelEnum.FIVE_END:
			result = 45;
			break;
		case (int)levelEnum.FINALE_A:
			result = 50;
			break;
		default:
			result = 30;
			break;
		}
		return result;
	}

	public int GetTileLifetime(int theType)
	{
		int result = 0;
		switch (theType)
		{
		case (int)tileTypeEnum.MISSILE:
		case (int)tileTypeEnum.HEALTH:
		case (int)tileTypeEnum.DEFENSE:
		case (int)tileTypeEnum.MONEY:
		case (int)tileTypeEnum.CLUB:
		case (int)tileTypeEnum.DIAMOND:
		case (int)tileTypeEnum.HEART:
		case (int)tileTypeEnum.SPADE:
			// Adding 1 makes the stored maximum reachable, because the integer Random.Range leaves
			// out its upper bound: min 3 and max 5 give 3, 4 or 5.
			result = Random.Range(lifetime_min[theType], lifetime_max[theType] + 1);
			break;
		default:
			result = 4;
			break;
		}
		return result;
	}

	public int GetModifiedPotencyForEnemyType(int theType, int lifetime)
	{
		// Truncation happens at each step. A potency of 40 with weaken level 3 becomes 36; outside
		// endless the difficulty modifier applies; then a turn multiplier of 1.1 gives 39. Weaken
		// levels outside 2 to 9 keep 100%.
		int potency = GetPotencyForEnemyType(theType, lifetime);
		int result = 0;
		if (BaseObjectScript.thePlayerScript.IsModActive((int)modTypeEnum.ENEMY_STARTS_WEAKENED))
		{
			int modLevel = BaseObjectScript.thePlayerScript.GetModLevel((int)modTypeEnum.ENEMY_STARTS_WEAKENED);
			int percent = 0;
			switch (modLevel)
			{
			case 2:
				percent = 95;
				break;
			case 3:
				percent = 90;
				break;
			case 4:
				percent = 85;
				break;
			case 5:
				percent = 80;
				break;
			case 6:
				percent = 75;
				break;
			case 7:
				percent = 70;
				break;
			case 8:
				percent = 65;
				break;
			case 9:
				percent = 60;
				break;
			default:
				percent = 100;
				break;
			}
			result = potency * percent / 100;
		}
		else
		{
			result = potency;
		}
		if (!BaseObjectScript.theHudScript.IsEndlessLevel())
		{
			result = (int)(BaseObjectScript.theMainScript.GetDifficultyModifier() * result);
		}
		result = (int)(result * increasingDifficultyForTurnsModifier);
		return result;
	}

	public int GetPotencyForEnemyType(int theType, int lifetime)
	{
		int result = 0;
		switch (theType)
		{
		case (int)tileTypeEnum.MISSILE:
		case (int)tileTypeEnum.HEALTH:
		case (int)tileTypeEnum.DEFENSE:
		case (int)tileTypeEnum.MONEY:
			// Potency is a random base plus a random per-turn power times the lifetime. For
			// example, base 16 to 18, power 2 to 4 and lifetime 3 give 22 to 30.
			result = Random.Range(base_min[theType], base_max[theType] + 1) + Random.Range(power_min[theType], power_max[theType] + 1) * lifetime;
			break;
		default:
			Debug.Log("GetPotencyForEnemyType() totally failed");
			break;
		}
		return result;
	}

	public int GetEnemyTileType()
	{
		// 0 means no enemy tile. While the board is new, spawning stops once the starting cap is
		// reached.
		if (BaseObjectScript.theBoardScript.newBoard && BaseObjectScript.theBoardScript.numEnemiesActive >= maxStartingEnemyTiles)
		{
			return 0;
		}
		int tileType = 0;
		int result = 0;
		// In 70% of calls, 100 or more money forces a missile and 100 or more radars forces a
		// bomber powerup. These early returns skip the spawn counters and the card count.
		if (Random.value > 0.3f)
		{
			if (money >= 100)
			{
				return (int)tileTypeEnum.MISSILE;
			}
			if (xp_radars >= 100)
			{
				result = (int)tileTypeEnum.POWERUP_BOMBER;
				return result;
			}
		}
		if (BaseObjectScript.theBoardScript.numEnemiesActive < maxEnemyTiles)
		{
			float value = Random.value;
			// Below the cap, a 30% roll (or the tutorial flag) lets the types try in order:
			// missile, health, money, defense. The first to pass wins.
			if (value > 0.7f || BaseObjectScript.theBoardScript.needMissileForTutorial)
			{
				float activeEnemiesPenalty = -BaseObjectScript.theBoardScript.numEnemiesActive * 0.085f;
				float tilesSinceSpawnBonus = BaseObjectScript.theBoardScript.tilesSinceEnemySpawn * 0.015f;
				float turnsSinceSpawnBonus = 0f;
				tileType = (int)tileTypeEnum.MISSILE;
				if (result == 0 && spawnChance[tileType] > 0f)
				{
					turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyMissileSpawn * 0.1f;
					// The roll is random × 0.6, plus 0.015 per tile since any enemy spawn, plus
					// 0.1 per turn since this type spawned, minus 0.085 per active enemy. With
					// chance 0.25 it must beat 0.75: with 2 active, 10 tiles and 3 turns that
					// needs random above about 0.783.
					value = Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + activeEnemiesPenalty;
					if (value > 1f - spawnChance[tileType])
					{
						result = tileType;
					}
				}
				tileType = (int)tileTypeEnum.HEALTH;
				if (result == 0 && spawnChance[tileType] > 0f)
				{
					turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyHealthSpawn * 0.1f;
					value = Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + activeEnemiesPenalty;
					if (value > 1f - spawnChance[tileType])
					{
						result = tileType;
					}
				}
				tileType = (int)tileTypeEnum.MONEY;
				if (result == 0 && spawnChance[tileType] > 0f)
				{
					turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyMoneySpawn * 0.1f;
					value = Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + activeEnemiesPenalty;
					if (value > 1f - spawnChance[tileType])
					{
						result = tileType;
					}
				}
				tileType = (int)tileTypeEnum.DEFENSE;
				if (result == 0 && spawnChance[tileType] > 0f)
				{
					turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyDefenseSpawn * 0.1f;
					value = Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + activeEnemiesPenalty;
					if (value > 1f - spawnChance[tileType])
					{
						result = tileType;
					}
				}
				// A spawn resets the shared tile counter and the winning type's turn counter, and
				// adds to the active enemy count.
				if (result > 0)
				{
					BaseObjectScript.theBoardScript.tilesSinceEnemySpawn = 0;
					switch (result)
					{
					case (int)tileTypeEnum.MISSILE:
						BaseObjectScript.theBoardScript.turnsSinceEnemyMissileSpawn = 0;
						break;
					case (int)tileTypeEnum.HEALTH:
						BaseObjectScript.theBoardScript.turnsSinceEnemyHealthSpawn = 0;
						break;
					case (int)tileTypeEnum.DEFENSE:
						BaseObjectScript.theBoardScript.turnsSinceEnemyDefenseSpawn = 0;
						break;
					case (int)tileTypeEnum.MONEY:
						BaseObjectScript.theBoardScript.turnsSinceEnemyMoneySpawn = 0;
						break;
					}
					BaseObjectScript.theBoardScript.numEnemiesActive++;
				}
			}
		}
		if (result == 0)
		{
			// Every call without a spawn adds one to the tile counter, which raises later rolls by
			// 0.015 each.
			BaseObjectScript.theBoardScript.tilesSinceEnemySpawn++;
		}
		if (BaseObjectScript.theBoardScript.IsTileModeCard())
		{
			// Once the card count runs out, card mode gives no enemy tile.
			if (numEnemyCardTiles <= 0)
			{
				return 0;
			}
			if (result > 0)
			{
				numEnemyCardTiles--;
				UpdateCardText();
				// In card mode a health pick still uses up a card but comes out as a missile.
				if (result == (int)tileTypeEnum.HEALTH)
				{
					result = (int)tileTypeEnum.MISSILE;
				}
			}
		}
		return result;
	}

	public override void ActivateBiohazard(Vector3 startPos = default(Vector3))
	{
		base.ActivateBiohazard(startPos);
		// Biohazard lasts 3 turns at skill level 1 or below, rising to 7 turns from level 7 on.
		switch (BaseObjectScript.thePlayerScript.GetSkillLevel((int)skillTypeEnum.BIOHAZARD))
		{
		case 2:
			biohazardTurns = 4;
			break;
		case 3:
			biohazardTurns = 4;
			break;
		case 4:
			biohazardTurns = 5;
			break;
		case 5:
			biohazardTurns = 5;
			break;
		case 6:
			biohazardTurns = 6;
			break;
		case 7:
			biohazardTurns = 7;
			break;
		case 8:
			biohazardTurns = 7;
			break;
		case 9:
			biohazardTurns = 7;
			break;
		default:
			biohazardTurns = 3;
			break;
		}
		biohazardDamage = BaseObjectScript.miscFuncs.GetSkillPower((int)skillTypeEnum.BIOHAZARD);
	}

	public void UpdateCardText()
	{
		if (BaseObjectScript.theBoardScript.IsTileModeCard())
		{
			// Card mode hides the health meter, outline and text and shows the card counter
			// instead, as "N More".
			if (!cardCounterSprite.gameObject.activeInHierarchy)
			{
				cardCounterSprite.gameObject.SetActive(true);
				cardCounterText.gameObject.SetActive(true);
				healthMeterSprite.renderer.enabled = false;
				healthOutlineSprite.renderer.enabled = false;
				text_health.renderer.enabled = false;
			}
			cardCounterText.text = numEnemyCardTiles + " More";
			cardCounterText.Commit();
		}
		else if (cardCounterSprite.gameObject.activeInHierarchy)
		{
			cardCounterSprite.gameObject.SetActive(false);
			cardCounterText.gameObject.SetActive(false);
			healthMeterSprite.renderer.enabled = true;
			healthOutlineSprite.renderer.enabled = true;
			text_health.renderer.enabled = true;
		}
	}
}
