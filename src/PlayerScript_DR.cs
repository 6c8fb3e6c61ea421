/*
 * Tracks the player side of a battle: health, money, radar XP, score and damage. It also holds the
 * persistent skill and mod progress, stored in P31Prefs under a key prefix plus an id or slot
 * number. Board and HUD events flow in through the overrides of CompetitorScript and through
 * GiveTileAwards, LaunchBonusTile and TriggerInstantUseItem, and active mods scale those rewards.
 * Level end goes through LevelLost or LevelWon, which share DoLevelEndTasks so the level finishes
 * only once. Setup expects InitPlayer first and then ResetObject for each battle, which rebuilds
 * stats and may restore a saved endless-level battle.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript_DR : CompetitorScript
{
	/// <summary>
	/// Set by DoLevelEndTasks and cleared by CleanGame; while true, Damage is ignored and LevelLost
	/// and LevelWon do nothing.
	/// </summary>
	[HideInInspector]
	public bool levelEnded;
	
	/// <summary>
	/// Lifetime total, loaded in InitSavedData and written back by SavePlayerStats;
	/// damageFromCurrentBattle is the per-battle counterpart zeroed in ResetObject.
	/// </summary>
	private int totalDamageTaken;
	protected int damageFromCurrentBattle;
	protected int numDeaths;
	/// <summary>
	/// Count of instant-use items triggered this battle, clamped to 0..6; it lowers the radar XP
	/// multiplier in GiveModifiedRadarXp and is part of the saved endless-battle state.
	/// </summary>
	private int numInstantUseItemsUsed;
	
	[HideInInspector]
	public int totalNukesLaunched;
	[HideInInspector]
	public int numNukesLaunched;
	[HideInInspector]
	public int numTacticsUsed;
	
	/// <summary>
	/// Kept as floats; the getters truncate toward zero when casting to int.
	/// </summary>
	protected float score;
	protected float bonusWinScore;
	protected float bonusScore;
	
	public enum INPUT
	{
		NONE = 0,
		NEWLYDOWN,
		HELD,
		NEWLYUP,
		MAXOPTIONS
	};
	
	/// <summary>
	/// Never below 100 after InitSavedData or FullReset, since both raise or set it to 100.
	/// </summary>
	private int ram;
	
	/// <summary>
	/// Only read through the getters here; CleanGame replaces these defaults with 99999.
	/// </summary>
	private float endLevelTimer = 999;
	private float endLevelTimerMax = 999;

	
	/// <summary>
	/// Skill and mod ids run 1..12, active slots 0..4, and a level ranges from 0 (locked) through 1
	/// (unlocked) up to this max of 9.
	/// </summary>
	private int MAX_SKILLS_MODS = 12;
	private int MAX_ACTIVE_SKILLS_MODS = 5;
	private int MAX_SKILL_MOD_LEVEL = 9;
	

	public int GetRam()
	{
		return ram;
	}
	
	public void GiveRam(int amount)
	{
		ram += amount;
	}
	

	
	/// <summary>
	/// Slot values are ids, and 0 marks an empty slot; nothing here checks that slot lies in 0..4.
	/// </summary>
	public int GetActiveMod(int slot)
	{
		return P31Prefs.getInt("activeMods"+slot);
	}
	
	public int GetActiveSkill(int slot)
	{
		return P31Prefs.getInt( "activeSkills"+slot );
	}
	
	public int GetModLevel(int mod)
	{
		return P31Prefs.getInt("modLevels"+mod);
	}
	
	public int GetSkillLevel(int skill)
	{
		return P31Prefs.getInt("skillLevels"+skill);
	}
	
	/// <summary>
	/// A stored level at or above 9 counts as maxed, so IncrementModLevel stops at 9.
	/// </summary>
	public bool IsModLevelMaxed(int mod)
	{
		if(P31Prefs.getInt("modLevels"+mod)>=MAX_SKILL_MOD_LEVEL)
			return true;
		return false;
	}
	
	public bool IsSkillLevelMaxed(int skill)
	{
		if(P31Prefs.getInt("skillLevels"+skill)>=MAX_SKILL_MOD_LEVEL)
			return true;
		return false;
	}
	
	
	/// <summary>
	/// Only writes level 1 when the mod is locked, so an existing higher level is never lowered;
	/// ids outside 1..12 always count as locked and get written anyway.
	/// </summary>
	public void UnlockMod(int mod, bool saveIfUnlocked)
	{
		if(!IsModUnlocked(mod)){
			P31Prefs.setInt("modLevels"+mod,1);
			if(saveIfUnlocked)
				SavePlayerStats();
		}
	}
	
	public void UnlockSkill(int skill, bool saveIfUnlocked)
	{
		if(!IsSkillUnlocked(skill)){
			P31Prefs.setInt("skillLevels"+skill,1);
			if(saveIfUnlocked)
				SavePlayerStats();
		}
	}
	
	/// <summary>
	/// A locked mod goes 0 to 1 in UnlockMod and then 1 to 2 here, so one call makes it owned; the
	/// stats are saved once at the end rather than inside UnlockMod.
	/// </summary>
	public void IncrementModLevel(int mod)
	{
		UnlockMod(mod, false);
		if(!IsModLevelMaxed(mod)){
			P31Prefs.setInt("modLevels"+mod,P31Prefs.getInt("modLevels"+mod)+1);
		}
		SavePlayerStats();
	}
	
	public void IncrementSkillLevel(int skill)
	{
		UnlockSkill(skill, false);
		if(!IsSkillLevelMaxed(skill)){
			P31Prefs.setInt("skillLevels"+skill,P31Prefs.getInt("skillLevels"+skill)+1);
		}
		SavePlayerStats();
	}
	
	/// <summary>
	/// Clears only the first slot that holds this id and returns that slot index, or -1 when no
	/// slot matches.
	/// </summary>
	public int RemoveActiveMod(int mod)
	{
		for(int i=0;i<MAX_ACTIVE_SKILLS_MODS;i++){
			if(P31Prefs.getInt("activeMods"+i)==mod){
				P31Prefs.setInt("activeMods"+i,0);
				SavePlayerStats();
				return i;
			}
		}
		
		return -1;
	}
	
	public int RemoveActiveSkill(int skill)
	{
		for(int i=0;i<MAX_ACTIVE_SKILLS_MODS;i++){
			if(P31Prefs.getInt("activeSkills"+i)==skill){
				P31Prefs.setInt("activeSkills"+i,0);
				SavePlayerStats();
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Writes the slot directly, with no check that the mod is unlocked or not already in another
	/// slot.
	/// </summary>
	public void SetModActive(int mod, int slot)
	{
		P31Prefs.setInt("activeMods"+slot,mod);
		SavePlayerStats();
	}
	
	public void SetSkillActive(int skill, int slot)
	{
		P31Prefs.setInt("activeSkills"+slot,skill);
		SavePlayerStats();
	}
	
	/// <summary>
	/// Level 1 or more means unlocked, while IsModOwned below requires level 2 or more, so a mod
	/// can be unlocked without being owned.
	/// </summary>
	public bool IsModUnlocked(int mod)
	{
		if(mod>0 && mod<(MAX_SKILLS_MODS+1)){
			if(P31Prefs.getInt("modLevels"+mod)>0)
				return true;
		}
		return false;
	}
	
	public bool IsSkillUnlocked(int skill)
	{
		if(skill>0 && skill<(MAX_SKILLS_MODS+1)){
			if(P31Prefs.getInt("skillLevels"+skill)>0)
				return true;
		}
		return false;
	}
	
	public bool IsModOwned(int mod)
	{
		if(mod>0 && mod<(MAX_SKILLS_MODS+1)){
			if(P31Prefs.getInt("modLevels"+mod)>=2)
				return true;
		}
		return false;
	}
	
	public bool IsSkillOwned(int skill)
	{
		if(skill>0 && skill<(MAX_SKILLS_MODS+1)){
			if(P31Prefs.getInt("skillLevels"+skill)>=2)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// The non-zero test means id 0, the empty-slot marker, is never reported as active.
	/// </summary>
	public bool IsModActive(int type)
	{
		for(int i=0;i<MAX_ACTIVE_SKILLS_MODS;i++){
			if(P31Prefs.getInt("activeMods"+i)!=0 && P31Prefs.getInt("activeMods"+i)==type)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsSkillActive(int type)
	{
		for(int i=0;i<MAX_ACTIVE_SKILLS_MODS;i++){
			if(P31Prefs.getInt("activeSkills"+i)!=0 && P31Prefs.getInt("activeSkills"+i)==type)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the lowest free slot index, or -1 when all five are filled.
	/// </summary>
	public int GetEmptyModSlot()
	{
		for(int i=0;i<MAX_ACTIVE_SKILLS_MODS;i++){
			if(P31Prefs.getInt("activeMods"+i)==0)
			{
				return i;
			}
		}
		return -1;
	}
	
	public int GetEmptySkillSlot()
	{
		for(int i=0;i<MAX_ACTIVE_SKILLS_MODS;i++){
			if(P31Prefs.getInt("activeSkills"+i)==0)
			{
				return i;
			}
		}
		return -1;
	}
	
	public int GetScore()
	{
		return (int)score;
	}
	
	/// <summary>
	/// Adds before truncating, so 10.6 plus 0.6 gives 11, not 10.
	/// </summary>
	public int GetScorePlusBonus()
	{
		return (int)(score + bonusScore);
	}
	
	public int GetBonusWinScore()
	{
		return (int)bonusWinScore;
	}
	
	public int GetBonusScore()
	{
		return (int)bonusScore;
	}
	
	public int GetNumDeaths()
	{
		return numDeaths;
	}
	
	/// <summary>
	/// True once the level has ended or either side is dead, even before the end tasks have run.
	/// </summary>
	public bool IsLevelOver()
	{
		if(levelEnded || isDead || BaseObjectScript.theOpponentScript.isDead)
			return true;
		return false;
	}
	
	public void SetBonusWinScore(float num)
	{
		bonusWinScore = num;
	}
	
	public void SetBonusScore(float num)
	{
		bonusScore = num;
	}
	
	/// <summary>
	/// Updates the per-battle and lifetime totals together; only the lifetime one is persisted.
	/// </summary>
	public void IncrementTotalDamageTaken(int amount)
	{
		damageFromCurrentBattle += amount;
		totalDamageTaken += amount;
	}
	
	public float GetEndLevelTimer()
	{
		return endLevelTimer;
	}
	
	public float GetEndLevelTimerMax()
	{
		return endLevelTimerMax;
	}
	
	public int GetTotalDamageTaken()
	{
		return totalDamageTaken;
	}
	
	public int GetDamageTakenFromCurrentBattle()
	{
		return damageFromCurrentBattle;
	}
	
	
	/// <summary>
	/// Makes sure the missile-collection skill starts at least unlocked (level 1), without
	/// triggering a stats save.
	/// </summary>
	private void InitModsAndSkills()
	{
		if(GetSkillLevel((int)skillTypeEnum.COLLECT_MISSILE_TILES)<1){
			UnlockSkill((int)skillTypeEnum.COLLECT_MISSILE_TILES, false);
		}
	}
	
	
	/// <summary>
	/// Snapshots an endless-level battle: money, health, radar XP, item count, the five active
	/// skill and mod slots and the five board skill cooldowns, all under boardstateplayer_ keys.
	/// </summary>
	public void SavePlayerState()
	{
		P31Prefs.setInt("boardstateplayer_money", money);
		P31Prefs.setInt("boardstateplayer_health", health);
		P31Prefs.setInt("boardstateplayer_xp_radars", xp_radars);
		P31Prefs.setInt("boardstateplayer_numInstantUseItemsUsed", numInstantUseItemsUsed);
		P31Prefs.setInt("boardstateplayer_skill0", P31Prefs.getInt(("activeSkills"+0)));
		P31Prefs.setInt("boardstateplayer_skill1", P31Prefs.getInt(("activeSkills"+1)));
		P31Prefs.setInt("boardstateplayer_skill2", P31Prefs.getInt(("activeSkills"+2)));
		P31Prefs.setInt("boardstateplayer_skill3", P31Prefs.getInt(("activeSkills"+3)));
		P31Prefs.setInt("boardstateplayer_skill4", P31Prefs.getInt(("activeSkills"+4)));
		P31Prefs.setInt("boardstateplayer_mod0", P31Prefs.getInt(("activeMods"+0)));
		P31Prefs.setInt("boardstateplayer_mod1", P31Prefs.getInt(("activeMods"+1)));
		P31Prefs.setInt("boardstateplayer_mod2", P31Prefs.getInt(("activeMods"+2)));
		P31Prefs.setInt("boardstateplayer_mod3", P31Prefs.getInt(("activeMods"+3)));
		P31Prefs.setInt("boardstateplayer_mod4", P31Prefs.getInt(("activeMods"+4)));
		P31Prefs.setInt("boardstateplayer_skill_cooldown0", BaseObjectScript.theBoardScript.skill[0].GetRechargeTime());
		P31Prefs.setInt("boardstateplayer_skill_cooldown1", BaseObjectScript.theBoardScript.skill[1].GetRechargeTime());
		P31Prefs.setInt("boardstateplayer_skill_cooldown2", BaseObjectScript.theBoardScript.skill[2].GetRechargeTime());
		P31Prefs.setInt("boardstateplayer_skill_cooldown3", BaseObjectScript.theBoardScript.skill[3].GetRechargeTime());
		P31Prefs.setInt("boardstateplayer_skill_cooldown4", BaseObjectScript.theBoardScript.skill[4].GetRechargeTime());
	}
	
	/// <summary>
	/// Copies the snapshot back, including rewriting the persistent active slot keys; skill
	/// cooldowns are restored separately by RestoreSkillRechargeTimes once the board skills exist.
	/// </summary>
	private void RestorePlayerState()
	{
		money = P31Prefs.getInt("boardstateplayer_money");
		health = P31Prefs.getInt("boardstateplayer_health");
		xp_radars = P31Prefs.getInt("boardstateplayer_xp_radars");
		numInstantUseItemsUsed = P31Prefs.getInt("boardstateplayer_numInstantUseItemsUsed");
		P31Prefs.setInt(("activeSkills"+0), P31Prefs.getInt("boardstateplayer_skill0"));
		P31Prefs.setInt(("activeSkills"+1), P31Prefs.getInt("boardstateplayer_skill1"));
		P31Prefs.setInt(("activeSkills"+2), P31Prefs.getInt("boardstateplayer_skill2"));
		P31Prefs.setInt(("activeSkills"+3), P31Prefs.getInt("boardstateplayer_skill3"));
		P31Prefs.setInt(("activeSkills"+4), P31Prefs.getInt("boardstateplayer_skill4"));
		P31Prefs.setInt(("activeMods"+0), P31Prefs.getInt("boardstateplayer_mod0"));
		P31Prefs.setInt(("activeMods"+1), P31Prefs.getInt("boardstateplayer_mod1"));
		P31Prefs.setInt(("activeMods"+2), P31Prefs.getInt("boardstateplayer_mod2"));
		P31Prefs.setInt(("activeMods"+3), P31Prefs.getInt("boardstateplayer_mod3"));
		P31Prefs.setInt(("activeMods"+4), P31Prefs.getInt("boardstateplayer_mod4"));
	}
	
	/// <summary>
	/// Indexes board skills 0..4 directly, so the board must already hold at least five skills;
	/// cooldown text is refreshed only for skills still recharging.
	/// </summary>
	public void RestoreSkillRechargeTimes()
	{
		BaseObjectScript.theBoardScript.skill[0].SetRechargeTime( P31Prefs.getInt("boardstateplayer_skill_cooldown0") );
		BaseObjectScript.theBoardScript.skill[1].SetRechargeTime( P31Prefs.getInt("boardstateplayer_skill_cooldown1") );
		BaseObjectScript.theBoardScript.skill[2].SetRechargeTime( P31Prefs.getInt("boardstateplayer_skill_cooldown2") );
		BaseObjectScript.theBoardScript.skill[3].SetRechargeTime( P31Prefs.getInt("boardstateplayer_skill_cooldown3") );
		BaseObjectScript.theBoardScript.skill[4].SetRechargeTime( P31Prefs.getInt("boardstateplayer_skill_cooldown4") );
		
		for( int i = 0; i < 5; i ++ )
		{
			if(BaseObjectScript.theBoardScript.skill[i].GetRechargeTime() > 0 ){
				BaseObjectScript.theBoardScript.skill[i].UpdateCooldownText();	
			}
		}
	}
	
	void OnApplicationQuit()
	{
		// Save the game if the user quits
		if(BaseObjectScript.theHudScript.IsEndlessLevel()){
			SavePlayerState();
		}
	}
	
	
	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Order matters: the default skill is unlocked before SetPlayerStats counts upgrades for max
	/// health, then the saved lifetime stats are loaded.
	/// </summary>
	public void InitPlayer()
	{
		InitModsAndSkills();
		SetPlayerStats();
		InitSavedData();
	}
	
	private void InitSavedData()
	{
		ram = P31Prefs.getInt("ram");
		if(ram<100)
			ram = 100;
		numDeaths = P31Prefs.getInt("numDeaths");
		totalDamageTaken = P31Prefs.getInt("totalDamageTaken");
		totalNukesLaunched = P31Prefs.getInt("totalNukesLaunched");
	}
	
	/// <summary>
	/// Outside MAIN_GAME the loss check is skipped; inside it, LevelLost runs every frame while
	/// health is 0 or less, but its levelEnded guard keeps it to one effect.
	/// </summary>
	public override void MyUpdate()
	{
		base.MyUpdate();
		
		if(BaseObjectScript.theMainScript.gameState!=(int)GAMESTATE.MAIN_GAME)
			return;
		
		if(health<=0){
			LevelLost();
		}
	}
	
	/// <summary>
	/// Waits for the base turn to finish, then pays out the per-turn money and XP mods at their
	/// current power.
	/// </summary>
	public override IEnumerator AdvanceTurn()
	{
		yield return StartCoroutine( base.AdvanceTurn() );
		
		if( BaseObjectScript.thePlayerScript.IsModActive( (int)modTypeEnum.MONEY_PER_TURN ) ){
			GiveMoney(BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.MONEY_PER_TURN));
		}
		
		if( BaseObjectScript.thePlayerScript.IsModActive( (int)modTypeEnum.XP_PER_TURN ) ){
			GiveRadarXp(BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.XP_PER_TURN));
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Returns the number of extra tiles launched, 0 unless the bonus-tile mod is active and the
	/// chain has at least 8 tiles. For example, a chain of 10 with mod power 25 gives 10*25/100 =
	/// 2.5, rounded up to 3.
	/// </summary>
	public int LaunchBonusTile(int theType, int chainLength, float time, float delay)
	{
		if(!BaseObjectScript.thePlayerScript.IsModActive((int)modTypeEnum.BONUS_TILES))
			return 0;
		
		if(chainLength < 8)
			return 0;
		
		int numToLaunch = 0;
		
		Vector3 startPos;
		
		Vector3 destPos = marker_mainTargetPos.transform.position;
		Vector3 targetPos = transform.position; // Player base, by default
		
		int floatingTextColorType = 0;
		
		// Tile types other than these four leave floatingTextColorType at 0, so nothing is
		// launched and 0 is returned.
		switch (theType) {
			case (int)tileTypeEnum.MISSILE:
				destPos = marker_mainTargetPos.transform.position;
				targetPos = BaseObjectScript.theOpponentScript.transform.position;
				floatingTextColorType = 1;
				break;
			case (int)tileTypeEnum.HEALTH:
				destPos = marker_mainTargetPos.transform.position;
				targetPos = BaseObjectScript.thePlayerScript.marker_health.transform.position;
				floatingTextColorType = 4;
				break;
			case (int)tileTypeEnum.DEFENSE:
				destPos = marker_mainTargetPos.transform.position;
				targetPos = BaseObjectScript.thePlayerScript.defenseXpAnimSprite.transform.position;
				floatingTextColorType = 3;
				break;
			case (int)tileTypeEnum.MONEY:
				destPos = marker_mainTargetPos.transform.position;
				targetPos = BaseObjectScript.thePlayerScript.textMesh_money.transform.position;
				floatingTextColorType = 2;
				break;
		}
		
		if(floatingTextColorType!=0)
		{
			float numTiles = ((float)chainLength * BaseObjectScript.miscFuncs.GetModPower((int)modTypeEnum.BONUS_TILES)) / 100;
			numToLaunch = Mathf.CeilToInt(numTiles);
			
			for(int i=0;i<numToLaunch;i++){
				// Each tile starts from a random offset around the main target marker, x in
				// -0.35..0.5 and y in -0.5..0.35, before flying to the type's target.
				startPos = destPos;
				startPos.x += Random.Range(-0.35f, 0.5f);
				startPos.y += Random.Range(-0.5f, 0.35f);
				
				BaseObjectScript.theObjectsControllerScript.SpawnFX( startPos, targetPos, theType, time, delay );
			}
			
			if(numToLaunch > 0)
				DrawBonusTileFloatingText( theType, numToLaunch );
		}
		
		return numToLaunch;
	}
	
	/// <summary>
	/// The Set calls change the floating text added most recently, so they must follow
	/// AddFloatingText directly.
	/// </summary>
	private void DrawBonusTileFloatingText( int theType, int num )
	{
		string bonusString = "Mod\nBonus\n+" + num;
		BaseObjectScript.theHudScript.AddFloatingText(bonusString, marker_mainTargetPos.transform.position, 5, 0.475f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.075f));
		
		Color c = BaseObjectScript.miscFuncs.GetColorForTileType(theType);
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(c, Color.white);
	}
	
	/// <summary>
	/// After the level ends, all damage is refused. Otherwise, when base reports damage taken, it
	/// is recorded and the globe effects and camera shake are scaled by it.
	/// </summary>
	public override bool Damage(int damage, int damageType)
	{
		if(levelEnded)
			return false;
		
		bool tookdamage = base.Damage(damage, damageType);
		
		if(tookdamage){
			IncrementTotalDamageTaken(damage);
			BaseObjectScript.theObjectsControllerScript.theGlobeObj.ActivateRedFx(damage);
			BaseObjectScript.theObjectsControllerScript.theGlobeObj.PunchScale(damage);
			BaseObjectScript.theCameraScript.SetCameraShake(1f, 0.1f);
		}
		
		return tookdamage;
	}

	protected override void Kill(int damageType)
	{	
		base.Kill(damageType);
	}
	
	void PrepPlayerForDeath(int damageType)
	{
		
	}
	
	/// <summary>
	/// Sets isDead and health to 0 after the end tasks, then starts the HUD LevelFinished coroutine
	/// by name with false; the banner index is 0..4.
	/// </summary>
	void LevelLost()
	{
		if(!levelEnded){
			// The death is counted before the end tasks save the stats.
			numDeaths++;
			DoLevelEndTasks();
			
			isDead = true;
			health = 0;
			
			BaseObjectScript.theHudScript.ShowLoseBanner( Random.Range(0,5) );
			BaseObjectScript.theHudScript.StartCoroutine( "LevelFinished", false );
		}
	}
	
	/// <summary>
	/// Same path as LevelLost, but the death count stays unchanged and LevelFinished receives true.
	/// </summary>
	public void LevelWon()
	{
		if(!levelEnded){
			DoLevelEndTasks();
			
			BaseObjectScript.theHudScript.ShowWinBanner( Random.Range(0,5) );
			BaseObjectScript.theHudScript.StartCoroutine( "LevelFinished", true );
		}
	}
	
	/// <summary>
	/// levelEnded is set first so that later win or loss calls are ignored; this level's nukes are
	/// folded into the lifetime total before it is saved.
	/// </summary>
	void DoLevelEndTasks()
	{
		levelEnded = true;
		totalNukesLaunched += numNukesLaunched;
		
		AwardStatAchievements();
		SavePlayerStats();
		BaseObjectScript.theObjectsControllerScript.DoLevelEndTasks();
	}
	
	/// <summary>
	/// Each recognised item starts its effect as a coroutine and plays no sound here, while any
	/// other type plays an error sound.
	/// </summary>
	public override void TriggerInstantUseItem(int theType, Vector3 startPos)
	{
		base.TriggerInstantUseItem( theType, startPos );
		
		bool dontPlaySound = false;
		int soundToCall = 0;
		
		int power = BaseObjectScript.miscFuncs.GetInstantUseItemPower( theType );
		
		Vector3 targetingCameraPos = marker_mainTargetPos.transform.position;
		float phase1Time = 0.3f;
		float phase2Time = 0.5f;
		float phase3Time = 0.2f;
		
		switch(theType){
			case (int)instantUseItemEnum.DAMAGE: // Direct Damage Tactic
				StartCoroutine( BaseObjectScript.theBoardScript.LaunchDirectDamageTactic( false, power, startPos ) );
				dontPlaySound = true;
				break;
			case (int)instantUseItemEnum.HEALTH: // Heal 
				BaseObjectScript.theObjectsControllerScript.SpawnSkillActivationFX( startPos, targetingCameraPos, (int)skillTypeEnum.COLLECT_HEALTH_TILES, phase1Time, phase2Time, phase3Time );
				// The health and money gifts are delayed by the sum of the three effect phases,
				// 0.3+0.5+0.2 = 1.0 seconds, so they land when the effect ends.
				BaseObjectScript.thePlayerScript.StartCoroutine( GiveHealth( power, phase1Time+phase2Time+phase3Time ) );
				
				dontPlaySound = true;
				break;
			case (int)instantUseItemEnum.MONEY: // +$
				targetingCameraPos = moneySprite.transform.position;
				BaseObjectScript.theObjectsControllerScript.SpawnSkillActivationFX( startPos, targetingCameraPos, (int)skillTypeEnum.COLLECT_MONEY_TILES, phase1Time, phase2Time, phase3Time );
				BaseObjectScript.thePlayerScript.StartCoroutine( GiveMoney( power, phase1Time+phase2Time+phase3Time )  );
				
				dontPlaySound = true;
				break;
			case (int)instantUseItemEnum.DESTROY_3_X_3: // Change Top Row To Grenades (Lethal Tile 2)
				StartCoroutine( BaseObjectScript.theBoardScript.ChangeTopRowToGrenades( startPos ) );
				dontPlaySound = true;
				break;
			case (int)instantUseItemEnum.PEACE: // *Bomb Enemy Tiles
				StartCoroutine( BaseObjectScript.theBoardScript.DamageEnemyTiles( startPos, power ) );
				dontPlaySound = true;
				break;
			default:
				soundToCall = (int)soundEnum.COMP_ERR;//invalid item
				break;
		}
		
		// The flag is set only by a recognised item, so only those count as used; unknown types
		// fall to the default case and play sound 13 instead.
		if(dontPlaySound == false)
		{
			BaseObjectScript.theMainScript.PlayThisSound( soundToCall, true) ;
		}
		else
		{
			numInstantUseItemsUsed ++;
			numInstantUseItemsUsed = Mathf.Clamp(numInstantUseItemsUsed, 0, 6);
		}
	}
	
	/// <summary>
	/// Runs after base, so these values of 5 turns and 5 damage replace whatever base set.
	/// </summary>
	public override void ActivateBiohazard(Vector3 startPos)
	{
		base.ActivateBiohazard(startPos);
		biohazardTurns = 5;
		biohazardDamage = 5;
	}
	
	/// <summary>
	/// Halves the card tiles plus bonus with integer division; 9 cleared tiles with 3 bonus tiles
	/// and no chain mod give (3+9)/2 = 6 money.
	/// </summary>
	public void GiveCardMoney(int numCardTilesCleared, float time, float delay)
	{
		int numGiven = BaseObjectScript.thePlayerScript.LaunchBonusTile((int)tileTypeEnum.MONEY, numCardTilesCleared, time, delay);
		if(BaseObjectScript.thePlayerScript.IsModActive( (int)modTypeEnum.BASE_CHAIN_VALUE ))
			numGiven += BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.BASE_CHAIN_VALUE );
		
		int amount = (numGiven + numCardTilesCleared)/2;
		GiveMoney(amount);
	}
	
	/// <summary>
	/// Every money gain here also triggers the board's ScrubSkills.
	/// </summary>
	public override void GiveMoney(int amount)
	{
		base.GiveMoney(amount);
		
		BaseObjectScript.theBoardScript.ScrubSkills();
	}
	
	/// <summary>
	/// Converts the health actually gained into extra money when the mod is active, rounding up;
	/// gaining 7 health at mod power 50 gives ceil(3.5) = 4 money.
	/// </summary>
	public override int GiveHealth(int amount)
	{
		int num = base.GiveHealth(amount);

		if(num > 0 && IsModActive( (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH ))
		{
			float modAmount = (float)num * BaseObjectScript.miscFuncs.GetModPower((int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH) * 0.01f;
			int cashAmount = Mathf.CeilToInt(modAmount);
			
			GiveMoney(cashAmount);
		}
		
		return num;
	}
	
	/// <summary>
	/// Missile awards do nothing here. For health and money, the base amount, the bonus tiles and
	/// the chain-value mod power are summed into one grant.
	/// </summary>
	public void GiveTileAwards(int awardType, int amount, float time, float delay)
	{
		int trueGiven = 1;
		
		switch(awardType){
			case (int)tileTypeEnum.MISSILE:
				break;
			case (int)tileTypeEnum.HEALTH:
				trueGiven = amount + BaseObjectScript.thePlayerScript.LaunchBonusTile(awardType, amount, time, delay);
				if(BaseObjectScript.thePlayerScript.IsModActive( (int)modTypeEnum.BASE_CHAIN_VALUE ))
					trueGiven += BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.BASE_CHAIN_VALUE );
				
				GiveHealth(trueGiven);
				break;
			// Only the base amount passes through the XP multiplier; the bonus tiles and the
			// chain-value power go straight to GiveRadarXp.
			case (int)tileTypeEnum.DEFENSE:
				trueGiven = amount;
				GiveModifiedRadarXp(trueGiven);
				
				int bonusGiven = BaseObjectScript.thePlayerScript.LaunchBonusTile(awardType, amount, time, delay);
				if(BaseObjectScript.thePlayerScript.IsModActive( (int)modTypeEnum.BASE_CHAIN_VALUE ))
					bonusGiven += BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.BASE_CHAIN_VALUE );
				
				if(bonusGiven>0)
					GiveRadarXp(bonusGiven);
				
				break;
			case (int)tileTypeEnum.MONEY:
				trueGiven = amount + BaseObjectScript.thePlayerScript.LaunchBonusTile(awardType, amount, time, delay);
				if(BaseObjectScript.thePlayerScript.IsModActive( (int)modTypeEnum.BASE_CHAIN_VALUE ))
					trueGiven += BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.BASE_CHAIN_VALUE );
				
				GiveMoney(trueGiven);
				break;
		}
	}
	
	/// <summary>
	/// Outside the first tutorial level, XP is scaled by 4 minus 0.33 per item used and floored; 10
	/// XP after 2 items gives floor(10*3.34) = 33, and at the cap of 6 the multiplier is 2.02.
	/// </summary>
	public override void GiveModifiedRadarXp(int amount)
	{
		if(BaseObjectScript.theHudScript.GetCurrentLevelNum()==(int)levelEnum.TUTORIAL_A){
			GiveRadarXp(amount);
		}
		else{
			float fAmount = amount * (4f - numInstantUseItemsUsed * 0.33f);
			int iAmount = Mathf.FloorToInt(fAmount);
			GiveRadarXp(iAmount);
		}
	}
		
	private void AwardStatAchievements()
	{
	}
	
	/// <summary>
	/// Steps run in order: counters are cleared and money set to 25, then SetPlayerStats fills
	/// health. An interrupted endless battle then overwrites money, health and XP, and the hoarding
	/// mod adds on top of whichever values remain.
	/// </summary>
	public override void ResetObject()
	{
		base.ResetObject();
		CleanGame();
		
		damageFromCurrentBattle = 0;
		numInstantUseItemsUsed = 0;
		numNukesLaunched = 0;
		numTacticsUsed = 0;
		score = 0;
		SetBonusScore( 0 );
		
		money = 25;
		SetPlayerStats();
		
		if(BaseObjectScript.theHudScript.IsEndlessLevel() && P31Prefs.getInt("challenge_in_progress") > 0){
			// restore interrupted day's battle
			RestorePlayerState();
			BaseObjectScript.thePlayerScript.ComputeHealthMeter();
			
			UpdateRadarText();
		}
		
		if( IsModActive ( (int)modTypeEnum.HOARDING ) )
		{
			money += BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.HOARDING );
			xp_radars += BaseObjectScript.miscFuncs.GetModPower( (int)modTypeEnum.HOARDING );
			
			UpdateRadarText();
		}
		
		UpdateMoneyText();
	}
	
	/// <summary>
	/// Writes only the four lifetime values; levels and slots are written directly by their own
	/// setters.
	/// </summary>
	public void SavePlayerStats()
	{
		P31Prefs.setInt("ram", ram);
		P31Prefs.setInt("numDeaths", numDeaths);
		P31Prefs.setInt("totalDamageTaken", totalDamageTaken);
		P31Prefs.setInt("totalNukesLaunched", totalNukesLaunched);
	}
	
	public void CleanGame()
	{
		isDead = false;
		levelEnded = false;
		
		endLevelTimer = 99999;
		endLevelTimerMax = 99999;
	}
	
	/// <summary>
	/// Max health is 50 plus 3 per upgrade plus the max-health mod power, and health is refilled to
	/// it; for example, a skill at level 3 and a mod at level 2 give 3 upgrades, so 59 with no mod.
	/// </summary>
	public void SetPlayerStats()
	{
		healthMax = 50;
		healthMax += (GetNumUpgrades()*3);
		
		if(IsModActive((int)modTypeEnum.MAX_HEALTH)){
			healthMax += BaseObjectScript.miscFuncs.GetModPower((int)modTypeEnum.MAX_HEALTH);
		}
		
		health = healthMax;
		
		meleePoints = 0;
		rangedPoints = 0;
		
		BaseObjectScript.thePlayerScript.ComputeHealthMeter();
	}
	
	/// <summary>
	/// Each skill or mod at level 2 or more adds its level minus 1, so merely unlocked items (level
	/// 1) add nothing.
	/// </summary>
	private int GetNumUpgrades()
	{
		int num = 0;
		// Ids run from 1 to MAX_SKILLS_MODS, so id 12 is counted too.
		for(int i=1;i<(MAX_SKILLS_MODS+1);i++){
			if(GetSkillLevel(i) >= 2){
				num += (GetSkillLevel(i) - 1);
			}
		}
		for(int i=1;i<(MAX_SKILLS_MODS+1);i++){
			if(GetModLevel(i) >= 2){
				num += (GetModLevel(i) - 1);
			}
		}
		
		return num;
	}
	
	/// <summary>
	/// Points are dropped once the player is dead.
	/// </summary>
	private void AddPoints(int amount, Vector3 objPos)
	{
		if(isDead)
			return;
		
		IncreaseScore(amount);
	}
	
	private void IncreaseScore(float amount)
	{
		score += amount;
	}
	
	/// <summary>
	/// After deleting the keys, the default skill is unlocked again and ram is reset to its floor
	/// of 100.
	/// </summary>
	public void FullReset()
	{
		DeletePlayerPrefKeys();
		
		InitModsAndSkills();
		ram = 100;
	}
	
	private void DeletePlayerPrefKeys()
	{
		// Delete everything
		int i = 0;
		// Clears ids and slots 0 through 12 for all four key prefixes, which covers both the 1..12
		// id range and the 0..4 slot range.
		for(i=0;i<MAX_SKILLS_MODS+1;i++){
			P31Prefs.removeObjectForKey("skillLevels"+i);
			P31Prefs.removeObjectForKey("modLevels"+i);
			P31Prefs.removeObjectForKey("activeSkills"+i);
			P31Prefs.removeObjectForKey("activeMods"+i);
		}
		
		P31Prefs.removeObjectForKey("ram");
		P31Prefs.removeObjectForKey("numDeaths");
		P31Prefs.removeObjectForKey("totalDamageTaken");
		P31Prefs.removeObjectForKey("totalNukesLaunched");
	}
}
