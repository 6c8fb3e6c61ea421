/*
 * Drives one skill button on the board. It tracks a skill type, its money cost and a turn-based
 * recharge counter, and decides whether the skill can fire. ResetObject sets the cost and sprite
 * from the type. Activate checks IsSkillAvailable and sends a type-specific effect to the board,
 * opponent or main script, then spends money and starts the recharge, which AdvanceTurn counts
 * down each turn. SetVisuals recomputes the look from availability, while iTween value tweens
 * animate scale and color through the ScaleUpdate and ColorUpdate callbacks.
 */
using UnityEngine;
using System.Collections;

// A Skill Marker is a tile-like thing that is placed when you activate a skill.
// It stays in the same position as before while a skill is active.
public class SkillScript : BaseObjectScript
{
	
	public tk2dSprite meshObj;							// scaled quad
	public tk2dTextMesh textObj_cost;					// from Hudtext02
	public tk2dTextMesh textObj_cooldown;				// from Hudtext02
	public ParticleSystem activationParticleSystem;
	
	private int type;									// types defined in skillTypeEnum
	/// <summary>
	/// Turns left before the skill can be used again. IsSkillAvailable requires it to be zero or
	/// below, and AdvanceTurn lowers it by one on each call with no floor.
	/// </summary>
	private int rechargeTime;
	private bool lockColor;
	private bool _isPressedDown;
	/// <summary>
	/// Price paid on a successful activation. It is 25 until ResetObject replaces it with the
	/// mod-adjusted cost for the current type.
	/// </summary>
	private int cost = 25;
	
	/// <summary>
	/// Overwritten with the type's base color every time GetMeshColor runs.
	/// </summary>
	private Color originalColor = Color.white;

	
	// Getters and setters ////////////////////////////////////////////////////////////////////
	public int GetRechargeTime()
	{
		return rechargeTime;
	}
	
	public void SetRechargeTime(int val)
	{
		rechargeTime = val;
	}
	
	public bool GetColorLocked()
	{
		return lockColor;
	}
	
	public bool isPressedDown
	{
		get
		{
			return _isPressedDown;
		}
		set
		{
			_isPressedDown = value;
		}
	}
	
	public int GetSkillType()
	{
		return type;
	}
	
	/// <summary>
	/// True only when all three checks pass: money is at least cost, recharge is zero or below, and
	/// the type-specific gate allows it. Example: money 30, cost 25 and rechargeTime 0 still give
	/// false for BIOHAZARD while the opponent has biohazard turns left.
	/// </summary>
	public bool IsSkillAvailable()
	{
		// Make sure we have enough money first
		if (thePlayerScript.GetMoney() >= cost && rechargeTime <= 0)
		{
			// Now check if we're avilable between levels
			if (CheckIfTypeIsUsable())
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Per-type gate that ignores money and recharge. Only BIOHAZARD can fail here, while the
	/// opponent's biohazardTurns is above zero.
	/// </summary>
	public bool CheckIfTypeIsUsable()
	{
		var isUsable = true;
		
		switch (type)
		{
		case (int)skillTypeEnum.COLLECT_HEALTH_TILES:
			// nothing; always usable
			break;
			
		case (int)skillTypeEnum.BIOHAZARD:
			if (theOpponentScript.biohazardTurns > 0)
			{
				isUsable = false;
			}
			break;
			
		default:
			break;
		}
		
		return isUsable;
	}
	
	
	/// <summary>
	/// The type is stored before the range check, so an out-of-range value is kept and only logged.
	/// </summary>
	public void SetSkillType(int newType)
	{
		type = newType;
		
		if (type < 0 || type >= (int)skillTypeEnum.MAX_OPTIONS)
		{
			Debug.LogError("TileScript.SetTileType(): type out of range");
		}
	}
	
	
	// Processing functions ////////////////////////////////////////////////////////////////////
	private void Awake()
	{
		// Initialises iTween for this GameObject before any tween on it is started.
		iTween.Init(gameObject);
	}
	
	protected override void Start()
	{
		base.Start();
		
		// Sets the activation burst color once, before EmitParticles can play it.
		activationParticleSystem.startColor = new Color (0, .25f, 1f);
	}
	
	/// <summary>
	/// Called once per turn. After SetDeactivated sets recharge to 8, eight calls bring it to 0,
	/// and SetVisuals then shows the skill as available if money allows.
	/// </summary>
	public void AdvanceTurn()
	{
		rechargeTime--;
		
		SetVisuals();
	}
	
	// Update the cost text (used by the Skill Station, which is hidden when skills are engaged, so it
	// needs these functions for when they're turned ON again.
	public void UpdateCostText()
	{
		var canUpdate = false;
		
		// Cost is shown for a real skill while the board is in card tile mode, or whenever the
		// player has this skill active. Otherwise the text is emptied, but the renderer is left as
		// it was.
		if (theBoardScript.IsTileModeCard() && type != (int)skillTypeEnum.NONE)
		{
			canUpdate = true;
		}
		
		if (canUpdate || thePlayerScript.IsSkillActive(type))
		{
			textObj_cost.renderer.enabled = true;
			
			// Both strings carry the same cost; only the leading tag sequence changes with
			// availability.
			if (IsSkillAvailable())
			{
				textObj_cost.text = "^3$^0" + cost;
			}
			else
			{
				textObj_cost.text = "^3$^2" + cost;
			}
		}
		else
		{
			// Nothing
			textObj_cost.text = string.Empty;
		}
		
		// A tk2d text mesh only rebuilds after Commit, so every text change here ends with one.
		textObj_cost.Commit();
	}
	
	public void UpdateCooldownText()
	{
		// The remaining turns show only while this skill is active and recharging. For example,
		// rechargeTime 3 shows 3; at 0 or below both the renderer and the text are cleared.
		if (thePlayerScript.IsSkillActive(type) && rechargeTime > 0)
		{
			textObj_cooldown.renderer.enabled = true;
			textObj_cooldown.text = "" + rechargeTime;
		}
		else
		{
			textObj_cooldown.renderer.enabled = false;
			textObj_cooldown.text = string.Empty;
		}
		
		textObj_cooldown.Commit();
	}
	
	/// <summary>
	/// Starts the recharge after a successful use, at 1 turn unless the type sets more. For
	/// CLEAR_ALL_TILES the skill level picks the wait: level 4 gives 13, levels 7 to 9 give 10, and
	/// unlisted levels keep 1. RADAR_TO_HEALTH and MONEY_TO_MISSILE wait 8.
	/// </summary>
	private void SetDeactivated()
	{
		var val = 1;
		
		switch (type)
		{
		case (int)skillTypeEnum.CLEAR_ALL_TILES:
			switch (thePlayerScript.GetSkillLevel((int)skillTypeEnum.CLEAR_ALL_TILES))
			{
			case 2:
				val = 15;
				break;
				
			case 3:
				val = 14;
				break;
				
			case 4:
				val = 13;
				break;
				
			case 5:
				val = 12;
				break;
				
			case 6:
				val = 11;
				break;
				
			case 7:
				val = 10;
				break;
				
			case 8:
				val = 10;
				break;
				
			case 9:
				val = 10;
				break;
			}
			break;
			
		case (int)skillTypeEnum.RADAR_TO_HEALTH:
		case (int)skillTypeEnum.MONEY_TO_MISSILE:
			val = 8;
			break;
			
		default:
			break;
		}
		
		rechargeTime = val;
	}
	
	/// <summary>
	/// Shows the sprite and cost text, refreshes them from the current state, and turns on the
	/// collider when there is one.
	/// </summary>
	public void SetEnabled()
	{
		ShowVisuals();
		SetVisuals();
		if (collider != null)
		{
			collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Switches to the blank NONE look and turns off the collider when present.
	/// </summary>
	public void SetDisabled()
	{
		HideVisuals();
		if (collider != null)
		{
			collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Runs the skill's effect when IsSkillAvailable allows it. Most cases set activationSuccessful
	/// only when the effect had something to act on, such as tiles of the needed type or active
	/// enemies. Success plays the scale pop and white flash; failure plays an error sound, a
	/// side-to-side rock and a red flash. SetVisuals runs one second later either way.
	/// </summary>
	public void Activate()
	{
		Hashtable ht;
		
		var originalScale = new Vector3(1.0f, 1.0f, 1.0f);
		Color newColor = Color.white;
		var activationSuccessful = false;
		
		if (IsSkillAvailable())
		{
			switch (type)
			{
			case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:
				var damageAmountNuke = miscFuncs.GetSkillPower((int)skillTypeEnum.DIRECT_DAMAGE_BOMBER);
				
				theBoardScript.StartCoroutine(theBoardScript.LaunchDirectDamageTactic(false, damageAmountNuke, transform.position));
				
				theMainScript.PlayThisSound((int)soundEnum.MISSILE_LAUNCH, true);
				activationSuccessful = true;
				break;
			
			case (int)skillTypeEnum.COLLECT_MISSILE_TILES:
				if (theBoardScript.PickUpAllTilesOfType((int)tileTypeEnum.MISSILE, transform.position))
				{
					theMainScript.PlayThisSound((int)soundEnum.MISSILE_LAUNCH, true);
					activationSuccessful = true;
				}
				break;
				
			case (int)skillTypeEnum.COLLECT_HEALTH_TILES:
				if (theBoardScript.PickUpAllTilesOfType((int)tileTypeEnum.HEALTH, transform.position))
				{
					theMainScript.PlayThisSound((int)soundEnum.POTION_PICKUP, true);
					activationSuccessful = true;
				}
				break;
				
			case (int)skillTypeEnum.COLLECT_DEFENSE_TILES:
				if (theBoardScript.PickUpAllTilesOfType((int)tileTypeEnum.DEFENSE, transform.position))
				{
					theMainScript.PlayThisSound((int)soundEnum.RADAR_PICKUP, true);
					activationSuccessful = true;
				}
				break;
				
			case (int)skillTypeEnum.COLLECT_MONEY_TILES:
				if (theBoardScript.PickUpAllTilesOfType((int)tileTypeEnum.MONEY, transform.position))
				{
					theMainScript.PlayThisSound((int)soundEnum.MONEY_PICKUP, true);
					activationSuccessful = true;
				}
				break;
				
			// This case and DESTROY_ROW return at once. No money is spent, no recharge starts, and
			// none of the animation or the delayed SetVisuals below runs.
			case (int)skillTypeEnum.DESTROY_3_X_3:
				theBoardScript.StartCoroutine("PromptToClear3x3");
				theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
				return;
				
			case (int)skillTypeEnum.DESTROY_ROW:
				theBoardScript.StartCoroutine("PromptToClearRow");
				theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
				return;
				
			case (int)skillTypeEnum.PEACE:	// Disrupt Signals
				if (theBoardScript.numEnemiesActive > 0)
				{
					var damageAmountDisrupt = miscFuncs.GetSkillPower((int)skillTypeEnum.PEACE);
					
					theBoardScript.StartCoroutine(theBoardScript.DamageEnemyTiles(transform.position, damageAmountDisrupt));
					theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
					activationSuccessful = true;
				}
				break;
				
			case (int)skillTypeEnum.RADAR_TO_HEALTH:	// Redeem Checks
				if (theBoardScript.CheckIfTileTypeIsOnBoard((int)tileTypeEnum.DEFENSE))
				{
					theBoardScript.StartCoroutine("ConvertRadarsToHealth", transform.position);
					theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
					activationSuccessful = true;
				}
				break;
				
			case (int)skillTypeEnum.MONEY_TO_MISSILE:	// Increase Income
				if (theBoardScript.CheckIfTileTypeIsOnBoard((int)tileTypeEnum.MONEY))
				{
					theBoardScript.StartCoroutine("ConvertMoneyToMissiles", transform.position);
					theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
					activationSuccessful = true;
				}
				break;
				
			case (int)skillTypeEnum.RANDOM_MISSILES:
				theBoardScript.StartCoroutine("ConvertRandomTilesToMissiles", transform.position);
				theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
				activationSuccessful = true;
				break;
				
			case (int)skillTypeEnum.BIOHAZARD:
				theOpponentScript.ActivateBiohazard(transform.position);
				theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.SIREN_B);
				activationSuccessful = true;
				break;
				
			case (int)skillTypeEnum.CLEAR_ALL_TILES:
				theBoardScript.StartCoroutine("ClearAllTiles");
				// Activates the cooldown text object so the recharge count set by SetDeactivated
				// can be displayed.
				textObj_cooldown.gameObject.SetActive(true);
				theMainScript.PlayThisSound((int)soundEnum.SKILL_ACTIVATED, true);
				activationSuccessful = true;
				break;
			}
			
			// Money and recharge are touched only on success, so a failed press costs nothing.
			if (activationSuccessful)
			{
				EmitParticles();
				SpendMoneyAndDeactivate();
			}
		}
		
		if (!activationSuccessful)
		{
			theMainScript.PlayThisSound((int)soundEnum.COMP_ERR, true);
		}
		
		if (activationSuccessful)
		{
		    // Scale up, then back down.
			var newVal = theBoardScript.GetSkillWidth() * 1.10f;
			// The pop target is 10% over the skill width; for example, width 2 scales to 2.2. The
			// second tween waits 0.3 s, then returns to the scale captured at the start of the
			// call.
			originalScale = new Vector3(newVal, newVal, newVal);
			ht = iTween.Hash("from", meshObj.scale,
							  "to", originalScale,
							  "time", 0.2f,
							  "easeType", "easeOutBack",
							  "onupdate", "ScaleUpdate");
			iTween.ValueTo(gameObject, ht);
			
			ht = iTween.Hash("from", originalScale,
							  "to", meshObj.scale,
							  "time", 0.2f,
							  "delay", 0.30f,
							  "easeType", "easeInBack",
							  "onupdate", "ScaleUpdate");
			iTween.ValueTo(gameObject, ht);
		}
		else
		{
		    // Just rock it from side to side.
			iTween.PunchRotation(gameObject, new Vector3(0, 0, 15.0f), 0.5f);
		}
		
		if (!activationSuccessful)
		{
			// Flash red
			newColor = new Color(1.0f, 0.1f, 0.1f);
			ht = iTween.Hash("from", meshObj.color,
						"to", newColor,
						"time", 0.10f,
						"easeType", "easeOutQuad",
						"onupdate", "ColorUpdate");
			iTween.ValueTo(gameObject, ht);
			
			// The red flash fades back to the color for the current availability, which is grey
			// when unavailable.
			var meshColor = GetMeshColor();
			ht = iTween.Hash("from", newColor,
						"to", meshColor,
						"time", 0.30f,
						"delay", 0.10f,
						"easeType", "easeInQuad",
						"onupdate", "ColorUpdate");
			iTween.ValueTo(gameObject, ht);
		}
		
		if (activationSuccessful)
		{
			thePlayerScript.numTacticsUsed++;
			
			// DoWhiteFlash starts its own scale tweens alongside the pop above. All of them write
			// meshObj.scale through ScaleUpdate.
			DoWhiteFlash();
		}
		
		// The delayed refresh shows the spent money and the new recharge in the color and text
		// after the tweens have played.
		Invoke("SetVisuals", 1.0f);
	}
	
	/// <summary>
	/// Money is spent and recharge set before the board-wide skill refresh, so any availability
	/// recomputed there sees the lower balance.
	/// </summary>
	public void SpendMoneyAndDeactivate()
	{
		thePlayerScript.SpendMoney(cost);
		
		SetDeactivated();
		
		theBoardScript.SetAllSkillVisuals();
	}
	
	public void EmitParticles()
	{
		if (activationParticleSystem != null)
		{
			activationParticleSystem.Play();
		}
	}
	
	/// <summary>
	/// Types above NONE become live skills: recharge is cleared, and the cost comes from the
	/// TACTICS_COST mod level and the sprite from the type. NONE or below becomes a disabled
	/// placeholder.
	/// </summary>
	public override void ResetObject()
	{
		base.ResetObject();
		
		// A type of NONE or lower is a blank slot that cannot be pressed.
		if (type > (int)skillTypeEnum.NONE)
		{
			// Skill/tactic
			rechargeTime = 0;
			cost = miscFuncs.GetModifiedSkillUsageCost(type, thePlayerScript.GetModLevel((int)modTypeEnum.TACTICS_COST));
			meshObj.spriteId = miscFuncs.GetSpriteIDForSkillType(type);
			
			SetEnabled();
		}
		else
		{
			// Blank place holder
			SetDisabled();
		}
	}
	
	/// <summary>
	/// Grows the mesh to 7.5% over the skill width with an elastic ease and shrinks it back after 1
	/// s. Meanwhile an additive color tween fades in to white at 0.75 alpha, then out to zero
	/// alpha.
	/// </summary>
	private void DoWhiteFlash()
	{
		var newVal = theBoardScript.GetSkillWidth() * 1.075f;
		var newScale = new Vector3(newVal, newVal, newVal);
		var ht = iTween.Hash("from", meshObj.scale,
						  "to", newScale,
						  "time", 0.8f,
						  "easeType", "easeOutElastic",
						  "onupdate", "ScaleUpdate");
		iTween.ValueTo(gameObject, ht);
		
		ht = iTween.Hash("from", newScale,
						  "to", meshObj.scale,
						  "time", 0.2f,
						  "delay", 1.0f,
						  "easeType", "easeOutBack",
						  "onupdate", "ScaleUpdate");
		iTween.ValueTo(gameObject, ht);									  
		
		// Flash white
		var newColor = new Color(1.0f, 1.0f, 1.0f, 0.75f);
		ht = iTween.Hash("from", meshObj.color,
					"to", newColor,
					"time", 0.60f,
					"easeType", "easeOutQuad",
					"onupdate", "ColorUpdate_AdditiveMesh");
		iTween.ValueTo(gameObject, ht);
		
		newColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		ht = iTween.Hash("from", Color.white,
					"to", newColor,
					"time", 0.50f,
					"delay", 0.60f,
					"easeType", "easeInQuad",
					"onupdate", "ColorUpdate_AdditiveMesh");
		iTween.ValueTo(gameObject, ht);
	}
	
	/// <summary>
	/// Keeps the mesh renderer on so the slot still shows the NONE sprite and color; only the cost
	/// text is hidden.
	/// </summary>
	public void HideVisuals()
	{
		meshObj.renderer.enabled = true;
		meshObj.spriteId = miscFuncs.GetSpriteIDForSkillType((int)skillTypeEnum.NONE);
		meshObj.color = miscFuncs.GetColorForSkillType((int)skillTypeEnum.NONE);
		
		textObj_cost.renderer.enabled = false;
	}
	
	public void ShowVisuals()
	{
		meshObj.renderer.enabled = true;
		textObj_cost.renderer.enabled = true;
	}
	
	/// <summary>
	/// Shared refresh after any state change. It reads availability through GetMeshColor and the
	/// two text updaters.
	/// </summary>
	public void SetVisuals()
	{
		meshObj.color = GetMeshColor();
		
		UpdateCostText();
		UpdateCooldownText();
	}
	
	/// <summary>
	/// Returns grey at 0.9 alpha for an unavailable skill, otherwise the type's base color.
	/// </summary>
	private Color GetMeshColor()
	{
		originalColor = miscFuncs.GetColorForSkillType(type);
		
		if (IsSkillAvailable())
		{
			return originalColor;
		}
		else
		{
			// "Disabled"
			return new Color(0.35f, 0.35f, 0.35f, 0.9f);
		}
	}
	
	/// <summary>
	/// Named as the onupdate target in the iTween hashes, which pass each interpolated value here.
	/// </summary>
	private void ScaleUpdate(Vector3 newValue)
	{
		meshObj.scale = newValue;
	}
	
	private void ColorUpdate(Color newValue)
	{
		meshObj.color = newValue;
	}
	
	private void ColorUpdate_Meter(Color newValue)
	{
		meshObj.color = newValue;
	}
	
	private void ColorUpdate_MeterComplete()
	{
		lockColor = false;
	}
}
