using UnityEngine;
using System.Collections;

/**
 * Manages the lifecycle of a Tile object over the course of its existance 
 * during the game, from spawning, displaying, converting, to removing.
 */
public class TileScript : BaseObjectScript
{
	// Use these for the key animation for the spinning items
	public tk2dAnimatedSprite spriteAnimObj;

	public tk2dSprite spritePowerTokenObj;
	
	public tk2dSprite lineBodyA;
	public tk2dSprite lineBodyB;
	public tk2dSprite lineNode;
	
	public tk2dTextMesh textMesh_lifetime;
	public tk2dTextMesh textMesh_potency;
	public tk2dSprite potencyBackgroundObj;
	
	public ParticleSystem fxObj;
	public ParticleSystem fxPowerTokenObj;

	/**
	 * Set to true when we want to set this tile to something else, like a tile bonus.
	 * Set back to false when the board is done resetting itself after a chain.
	 */
	[HideInInspector]
	public bool lockedForTileChange = false;

	/**
	 * A reference to the previous tile in the chain, if it is active.
	 * Can be null.
	 */
	[HideInInspector]
	public TileScript prevTile;

	/**
	 * A reference to the next tile in the chain, if it is active.
	 * Can be null.
	 */
	[HideInInspector]
	public TileScript nextTile;

	// --------------------
	
	// Target variables used for controlling the scale and color of the tile

	private Vector3 targetScale;
	private Color targetColor;

	// --------------------

	/**
	 * The row in the TileBoard that this Tile resides.
	 */
	private int row;
	
	/**
	 * The col in the TileBoard that this Tile resides.
	 */
	private int col;

	/**
	 * How much damage this tile will do when collected.
	 */
	private int _potency;
	public int potency
	{
		get { return _potency; }
		// Zero or negative hides the potency text at once; a positive value does not show it
		// again, so UpdatePotencyText must be called for that.
		set { _potency = value;
			
			if (_potency <= 0)
			{
				HidePotencyText();
			}
		}
	}
	
	/**
	 * The type of tile that this is.
	 */
	private int type;
	
	/**
	 * Whether or not this tile is in the current active chain that is being 
	 * constructed by the players dragging into a specific attack direction.
	 */
	private bool _inCurrentChain;
	
	/**
	 * Allow other objects to do something with this tile before it is set to 
	 * inactive again.
	 */
	private bool _flaggedForRemoval;
	public bool flaggedForRemoval
	{
		get { return _flaggedForRemoval; }
		set { _flaggedForRemoval = value; }
	}

	private bool _isNewPowerToken = false;
	public bool isNewPowerToken
	{
		get { return _isNewPowerToken; }
		set { _isNewPowerToken = value; }
	}
	
	/**
	 * Used for tokens, determines which enemy type the token is for.
	 */
	private int _enemyType;
	public int enemyType
	{
		get { return _enemyType; }
		set { _enemyType = value; }
	}
	
	/**
	 * Power token specific variables.
	 */
	private int _powerTokenLifetime;
	
	/**
	 * A boolean value to tell us whether or not the tile is diffrent from the 
	 * others, and reads as an enemy.
	 */
	public bool IsEnemy()
	{
		// Any nonzero enemy type counts as an enemy; a reset stores NONE in enemyType,
		// and this check treats that value as "not an enemy".
		return _enemyType > 0 ? true : false;
	}
	
	/**
	 * A boolean value to tell us whether or not the tile is diffrent from the 
	 * others, and reads as an enemy tactic.
	 */
	public bool IsEnemyTactic()
	{
		bool result = false;
		
		// Currently 13, 14, and 15 are enemy tactics
		if (_enemyType == (int)tileTypeEnum.POWERUP_BIOHAZARD || _enemyType == (int)tileTypeEnum.POWERUP_BOMBER || _enemyType == (int)tileTypeEnum.POWERUP_DESTROY_3_X_3)
		{
			result = true;
		}
		
		return result;
	}
	
	/**
	 * Token life, or how many rounds until the power-up is removed.
	 */
	public int powerTokenLifetime
	{
		get { return _powerTokenLifetime; }
		// Negative means "no countdown": -1 from SoftResetObject hides the token sprite and
		// lifetime text, while 0 and up show them.
		set { _powerTokenLifetime = value;
			
			if (_powerTokenLifetime < 0)
			{
				RemovePowerTokenFx();
				
				HideLifetimeText();
			}
			else
			{
				AddPowerTokenFx();
				
				UpdateLifetimeText();
			}
		}
	}
	
	/**
	 * A boolean value to tell us whether or not the tile is diffrent from the 
	 * others, and reads as a power-up.
	 */
	public bool IsPowerUp()
	{
		if (type == (int)tileTypeEnum.POWERUP_BIOHAZARD || 
		    type == (int)tileTypeEnum.POWERUP_BOMBER || 
		    type == (int)tileTypeEnum.POWERUP_DESTROY_3_X_3 || 
		    type == (int)tileTypeEnum.POWERUP_DESTROY_ROW)
		{
			return true;
		}
		
		return false;
	}
	
	/**
	 * Determines whether the tile is the special multiplier tile, or not.
	 */
	public bool IsMultiplierTile()
	{
		if (type == (int)tileTypeEnum.DOUBLER)
		{
			return true;
		}
		
		return false;
	}
	
	/**
	 * Set the tile's row in the board.
	 */
	public void SetTileRow(int val)
	{
		row = val;
	}
	
	/**
	 * Set the tile's column in the board.
	 */
	public void SetTileCol(int val)
	{
		col = val;
	}
	
	/**
	 * Set the tile's type.
	 * 0 - None
	 * 
	 * 1 - Attack
	 * 2 - Health
	 * 3 - Defense
	 * 4 - Money
	 * 
	 * 5 - Club
	 * 6 - Diamond
	 * 7 - Heart
	 * 8 - Spade
	 * 
	 * 9 - X
	 * 10 - O
	 * 
	 * 11 - Token
	 * 12 - Multiplier
	 * 
	 * 13 - Enemy Token: Attack
	 * 14 - Enemy Token: Health
	 * 15 - Enemy Token: Ability
	 * 
	 * 16 - Power-up Token
	 */
	public int GetTileType()
	{
		return type;
	}
	
	public int GetTileType_EnemyCheck()
	{
		// Enemy tiles report their enemy type so callers see the enemy kind, not the tile kind
		// underneath; a non-positive enemy type falls back to the plain tile type.
		return _enemyType > 0 ? _enemyType : type;
	}
	
	/**
	 * Get the tile's row in the board.
	 */
	public int GetTileRow()
	{
		return row;
	}
	
	/**
	 * Get the tile's column in the board.
	 */
	public int GetTileCol()
	{
		return col;
	}
	
	/**
	 * Determines whether or not the tile resides in a chain that the player is 
	 * currently making.
	 */
	public bool IsInCurrentChain()
	{
		return _inCurrentChain;
	}
	
	// Sets whether or not the tile is in the current chain
	public void SetIsInCurrentChain(bool isIncluded, bool doSpecialEnemyFlash)
	{
		// Do animation depending on whether or not it is in the chain
		if (isIncluded)
		{
			PlaySpinAnimation(true);
		}
		else
		{
			prevTile = null;
			nextTile = null;
			
			PlayIdleAnimation();
		}
		
		_inCurrentChain = isIncluded;

		// Empty tiles still change chain state and animation above, but get no scale, color or
		// text change.
		if (type == (int)tileTypeEnum.NONE) return;
		
		if (isIncluded)
		{
			// Chained tiles shrink to 80% of the tile width, e.g. a width of 1.0 gives a target
			// scale of 0.8.
			float newWidth = BaseObjectScript.theBoardScript.GetTileWidth() * .80f;
			this.targetScale.x = this.targetScale.y = this.targetScale.z = newWidth;
			this.targetColor = Color.white;
		}
		else
		{
			this.targetScale.x = this.targetScale.y = this.targetScale.z = BaseObjectScript.theBoardScript.GetTileWidth();
			this.targetColor = new Color(0.5f, 0.2f, 0.2f, 0.9f);
		}
		
		// Stops any running tween on this object before the color tween starts. A spawn pop cut
		// short here is finished at once: full size, flag cleared and texts shown.
		if (tileIsSpawning)
		{
			SpawnScaleUpdate(new Vector3(BaseObjectScript.theBoardScript.GetTileWidth(), BaseObjectScript.theBoardScript.GetTileWidth(), BaseObjectScript.theBoardScript.GetTileWidth()));
			SpawnScaleUpdateComplete();
		}
		iTween.Stop(gameObject);

		if (!BaseObjectScript.theBoardScript.GetTilesLocked())
		{
			// Tween it
			spriteAnimObj.color = targetColor;
			
			// Flashes from the target color back to the tile's own color: 0.4 s after a 0.3 s
			// delay, through ColorUpdate.
			Hashtable tweenHash = iTween.Hash("from", targetColor, "to", BaseObjectScript.miscFuncs.GetColorForTileType(type), "time", 0.4f, 
																						 "delay", 0.3f, 
																						 "easeType", "easeInOutQuad", 
																						 "onupdate", "ColorUpdate");
			
			iTween.ValueTo(gameObject, tweenHash);
			
			if (IsEnemy())
			{
				UpdatePotencyText();
			}
		}
	}
	
	// ------------------------------------------------------------------------
	
	void Awake() 
	{
        // Sets up iTween on this object in Awake, before any Start code can start a tween.
        iTween.Init(gameObject);
	}
	
	// Use this for initialization
	protected override void Start() 
	{
		// Do base class init first
		base.Start();
		
		PlayIdleAnimation();
		
		// ResetObject ends in SoftResetObject, which reads the board's tile position and width, so
		// base.Start runs first.
		ResetObject();
		
		// This runs after the reset, so the targets start at zero scale and white whatever the
		// reset left.
		targetScale = new Vector3(0, 0, 0);
		targetColor = Color.white;
	}
	
	public void UpdateLifetimeText()
	{
		if (IsEnemy()) 
		{	
			textMesh_lifetime.text = "" + powerTokenLifetime;
			textMesh_lifetime.renderer.enabled = true;
			
			textMesh_lifetime.Commit();
		}
		else
		{
			HideLifetimeText();
		}
	}
	
	public void ResetLifetimeTextColor()
	{
		Color textColor = textMesh_lifetime.color;
		// Lifetime text shows only on enemy tiles; on others its alpha is set to zero.
		textColor.a = IsEnemy() ? 1.0f : 0.0f;
		
		textMesh_lifetime.color = textColor;
		
		textMesh_lifetime.Commit();
	}
	
	public void UpdatePotencyText()
	{
		UpdatePotencyText(0);
	}
	
	public void UpdatePotencyText(int potencyDeduction)
	{
		// Shows the potency reduced by the deduction, e.g. 7 with a deduction of 3 shows 4;
		// whether it shows at all depends on the full potency.
		int displayPotency = potency - potencyDeduction;
		
		// Decided to show all potency numbers for all tiles
		bool doShowPotencyText = true;
		if (potency <= 0) doShowPotencyText = false;
		
		if (doShowPotencyText)
		{
			textMesh_potency.text = string.Empty + displayPotency;
			// Two-digit potency (over 9) widens the background from 1.35 to 2.5 so the number
			// fits.
			potencyBackgroundObj.scale = potency > 9 ? new Vector3(2.5f, 1.35f, 1.0f) : new Vector3(1.35f, 1.35f, 1.0f);

			textMesh_potency.Commit();

			// The text shows only while the tile sprite is visible, so hidden tiles stay blank.
			if (spriteAnimObj.renderer.enabled)
			{
				textMesh_potency.renderer.enabled = true;
				potencyBackgroundObj.renderer.enabled = true;
			}
		}
		else
		{
			HidePotencyText();
		}
	}
	
	public void SetupPotencyTextColor()
	{
		textMesh_potency.color = BaseObjectScript.miscFuncs.GetColorForTileType(type);
		textMesh_potency.color2 = Color.white;
		textMesh_potency.Commit();
	}
	
	public void HideAllText()
	{
		HideLifetimeText();
		HidePotencyText();
	}
	
	public void HideLifetimeText()
	{
		if (textMesh_lifetime != null)
		{
			textMesh_lifetime.renderer.enabled = false;
		}
	}
	
	public void HidePotencyText()
	{
		if (textMesh_potency != null)
		{
			textMesh_potency.renderer.enabled = false;
		}
		
		if (potencyBackgroundObj != null)
		{
			potencyBackgroundObj.renderer.enabled = false;
		}
	}
	
	public void StopTweens()
	{
		// Clearing the flag lets a later ActivateTileSpawnPop start again.
		tileIsSpawning = false;
		iTween.Stop(gameObject);
	}
	
	[HideInInspector]
	public bool tileIsSpawning = false;
	public void ActivateTileSpawnPop(float time, float delay)
	{
		// A tile already popping in ignores a second pop request until SpawnScaleUpdateComplete or
		// StopTweens clears the flag.
		if (!tileIsSpawning)
		{
			tileIsSpawning = true;
			
			// Starts from zero scale so the tile stays invisible during the delay before the
			// tween.
			spriteAnimObj.scale = new Vector3(0, 0, 0);
			
			Vector3 normalScale = new Vector3(BaseObjectScript.theBoardScript.GetTileWidth(), BaseObjectScript.theBoardScript.GetTileWidth(), BaseObjectScript.theBoardScript.GetTileWidth());
			
			Hashtable tweenHash = iTween.Hash("from", new Vector3(0, 0, 0), "to", normalScale, "time", time, 
																						 "delay", delay, 
																						 "easeType", "easeOutBack", 
																						 "onupdate", "SpawnScaleUpdate", 
																						 "oncomplete", "SpawnScaleUpdateComplete"
																					   );
			
			iTween.ValueTo(gameObject, tweenHash);
		}
	}
	
	public void DoPowerTokenSpawnMovement(float time, float delay)
	{
		// X,Y - Position
		Vector3 fromPosition = BaseObjectScript.theOpponentScript.marker_mainTargetPos.transform.position;
		// The token flies in from the opponent's target marker to its place on the tile.
		iTween.MoveFrom(spritePowerTokenObj.gameObject, iTween.Hash( "x", fromPosition.x,
																     "y", fromPosition.y,
																     "z", fromPosition.z,
																     "easeType", "easeInOutQuad",
																     "time", time,
																     "delay", delay
																    )
					   );
		
		
		// Scale
		Vector3 sizeFrom = new Vector3(0.3f, 0.3f, 1.0f);
		Vector3 sizeTo = new Vector3(1.0f, 1.0f, 1.0f);
		spritePowerTokenObj.scale = sizeFrom;
		
		Hashtable tweenHash = iTween.Hash("from", sizeFrom, "to", sizeTo, "time", time, 
													 			"delay", delay, 
													  			"easeType", "easeInOutSine", 
													  			"onupdate", "PowerTokenScaleUpdate"
												 			  );
		
		// The scale tween runs on the tile object, but PowerTokenScaleUpdate only scales the token
		// while the tile is an enemy.
		iTween.ValueTo(gameObject, tweenHash);
	}
	
	public void DoPowerUpSpawnMovement(float time, float delay)
	{
		// X,Y - Position
		Vector3 fromPosition = BaseObjectScript.thePlayerScript.marker_mainTargetPos.transform.position;
		// The power-up flies in from the player's target marker; PowerUpScaleComplete moves the
		// sprite back to local zero when it ends.
		iTween.MoveFrom(spriteAnimObj.gameObject, iTween.Hash( "x", fromPosition.x,
															 "y", fromPosition.y,
															 "z", fromPosition.z,
															 "easeType", "easeInOutQuad",
															 "time", time,
															 "delay", delay
															)
					   );
		
		// Scale
		Vector3 sizeFrom = new Vector3(0.3f, 0.3f, 1.0f);
		Vector3 sizeTo = new Vector3(BaseObjectScript.theBoardScript.GetTileWidth(), BaseObjectScript.theBoardScript.GetTileWidth(), 1.0f);
		spriteAnimObj.scale = sizeFrom;
		
		Hashtable tweenHash = iTween.Hash("from", sizeFrom, "to", sizeTo, "time", time, 
												 			"delay", delay, 
												  			"easeType", "easeInOutSine", 
												  			"onupdate", "PowerUpScaleUpdate",
													  		"oncomplete", "PowerUpScaleComplete"
											 			  );
		
		iTween.ValueTo(gameObject, tweenHash);
	}
	
	public void TriggerFadeIn()
	{
		if (type == (int)tileTypeEnum.NONE) return;

		// Stops any fade that is running so two fades never change alpha together.
		StopCoroutine("FadeUpdate");
		
		fadeText = true;
		StartCoroutine("FadeUpdate", 1.0f);
	}

	public void TriggerFadeOut(float theAlpha, bool doFadeText, bool forceFadeEverything)
	{
		// Don't fade enemy tiles if they are about to expire
		bool doFade = true;
		// Enemy tiles with two or fewer rounds left stay fully visible unless the caller forces
		// the fade.
		if (IsEnemy() && powerTokenLifetime <= 2)
		{
			doFade = false;
		}

		if (doFade || forceFadeEverything)
		{
			StopCoroutine("FadeUpdate");

			fadeText = doFadeText;
			StartCoroutine("FadeUpdate", theAlpha);
		}
	}

	private bool fadeText = false;
	private IEnumerator FadeUpdate(float theAlpha)
	{
		bool done = false;

		// Change the alpha bit by bit
		float alphaDelta = theAlpha - this.spriteAnimObj.color.a;
		alphaDelta *= 0.1f;

		Color newColor = this.spriteAnimObj.color;
		float newAlpha = this.spriteAnimObj.color.a;

		while (!done)
		{
			newColor = this.spriteAnimObj.color;

			newAlpha = this.spriteAnimObj.color.a + alphaDelta;
			if (alphaDelta > 0.0f)
			{
				// Overshoot or leaving the 0..1 range snaps to the target and ends the loop.
				if (newAlpha > theAlpha || newAlpha > 1.0f)
				{
					newAlpha = theAlpha;
					done = true;
				}
			}
			else if (alphaDelta < 0.0f)
			{
				if (newAlpha < theAlpha || newAlpha < 0.0f)
				{
					newAlpha = theAlpha;
					done = true;
				}
			}
			else
			{
				newAlpha = theAlpha;
				done = true;
			}
			
			newColor.a = newAlpha;
			this.spriteAnimObj.color = newColor;

			// Also do the background object
			newColor = this.potencyBackgroundObj.color;
			newColor.a = newAlpha;
			this.potencyBackgroundObj.color = newColor;
			
			if (fadeText)
			{
				// Also do the power token object
				newColor = this.spritePowerTokenObj.color;
				newColor.a = newAlpha;
				this.spritePowerTokenObj.color = newColor;
				
				// Lifetime text
				newColor = this.textMesh_lifetime.color;
				newColor.a = newAlpha;
				this.textMesh_lifetime.color = newColor;
				this.textMesh_lifetime.Commit();
				
				// Potency text, here we have two colors, we will fade both
				newColor = this.textMesh_potency.color;
				newColor.a = newAlpha;
				this.textMesh_potency.color = newColor;
				this.textMesh_potency.Commit();
				
				newColor = this.textMesh_potency.color2;
				newColor.a = newAlpha;
				this.textMesh_potency.color2 = newColor;
				this.textMesh_potency.Commit();
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void ActivateTileDrop(Vector3 fromPos, float dropTime, float dropDelay)
	{
		// Don't animate twice...				
		int hasTweens = iTween.Count(gameObject, "mov");
		
		if (hasTweens > 0)
		{
			return;
		}
		
		// Now hit it
		iTween.MoveFrom(gameObject, iTween.Hash( "x", fromPos.x,
		                                        "y", fromPos.y,
		                                        "z", transform.position.z,
		                                        "easeType", "easeInQuad",
		                                        "time", dropTime,
		                                        "delay", dropDelay,
		                                        "oncomplete", "DropDownComplete"
		                                       )
					   );
	}
	
	public void ActivateTileDrop_MoveTo(Vector3 toPos, float dropTime, float dropDelay)
	{
		// Don't animate twice...				
		int hasTweens = iTween.Count(gameObject, "mov");
		
		if (hasTweens > 0)
		{
			return;
		}
		
		// Now hit it
		iTween.MoveTo(gameObject, iTween.Hash( "x", toPos.x,
		                                      "y", toPos.y,
		                                      "z", toPos.z,
		                                      "easeType", "easeInQuad",
		                                      "time", dropTime,
		                                      "delay", dropDelay,
		                                      "oncomplete", "DropDownComplete"
		                                     )
					   );
	}

	public void SetTileType(int newType)
	{
		type = newType;
		
		// The type is stored even when out of range; the check only logs an error.
		if (type < 0 || type >= (int)tileTypeEnum.MAX_OPTIONS)
		{
			Debug.LogError("TileScript.SetTileType(): type out of range");	
		}
	}

	public void EmitParticles()
	{
		if (fxObj != null)
		{
			fxObj.startColor = BaseObjectScript.miscFuncs.GetColorForTileType(type);
			fxObj.Play();
		}
	}
	
	public void EmitPowerTokenParticles()
	{
		if (fxPowerTokenObj != null)
		{
			fxPowerTokenObj.startColor = BaseObjectScript.miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
			fxPowerTokenObj.Play();
		}
	}

	// Starts the key spinning animation
	public void PlaySpinAnimation(bool loop)
	{
		bool isSpecial = true;
		string animName = string.Empty;
		switch (type)
		{
		case (int)tileTypeEnum.MISSILE: 
			animName = "missile_spin";
			break;

		case (int)tileTypeEnum.HEALTH: 
			animName = "health_spin";
			break;
			
		case (int)tileTypeEnum.DEFENSE: 
			animName = "defense_spin";
			break;
			
		case (int)tileTypeEnum.MONEY: 
			animName = "money_spin";
			break;
			
		case (int)tileTypeEnum.POWER_TOKEN: 
			// Power-up tokens and multipliers have no spin clip, so they keep their current
			// sprite.
			isSpecial = false;
			break;
			
		case (int)tileTypeEnum.DOUBLER: 
			isSpecial = false;
			break;
			
		case (int)tileTypeEnum.CLUB:
			animName = "club_spin";
			break;
			
		case (int)tileTypeEnum.DIAMOND:
			animName = "diamond_spin";
			break;
			
		case (int)tileTypeEnum.HEART:
			animName = "heart_spin";
			break;
			
		case (int)tileTypeEnum.SPADE:
			animName = "spade_spin";
			break;
			
		case (int)tileTypeEnum.X_TILE: 
			animName = "x_spin";
			break;
			
		case (int)tileTypeEnum.O_TILE: 
			animName = "o_spin";
			break;

		default:
			isSpecial = false;
			break;
		}
		
		if (isSpecial)
		{
			spriteAnimObj.Play(animName);
			
			if (spriteAnimObj.CurrentClip != null)
			{
				if (loop)
				{
					// Looping clips clear the end callback; a single spin uses the callback to go
					// back to idle once the tile leaves the chain.
					spriteAnimObj.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
					spriteAnimObj.animationCompleteDelegate = null;
				}
				else
				{
					spriteAnimObj.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
					spriteAnimObj.animationCompleteDelegate = AnimDelegate_SpinComplete;
				}	
			}
		}
	}
	
	public void PlayIdleAnimation()
	{
		bool isSpecial = true;
		string animName = string.Empty;
		switch (type)
		{
		case (int)tileTypeEnum.MISSILE: 
			animName = "missile_idle";
			break;

		case (int)tileTypeEnum.HEALTH: 
			animName = "health_idle";
			break;
			
		case (int)tileTypeEnum.DEFENSE: 
			animName = "defense_idle";
			break;
			
		case (int)tileTypeEnum.MONEY: 
			animName = "money_idle";
			break;
			
		case (int)tileTypeEnum.POWER_TOKEN: 
			isSpecial = false;
			break;
			
		case (int)tileTypeEnum.DOUBLER: 
			isSpecial = false;
			break;
			
		case (int)tileTypeEnum.CLUB:
			animName = "club_idle";
			break;
			
		case (int)tileTypeEnum.DIAMOND:
			animName = "diamond_idle";
			break;
			
		case (int)tileTypeEnum.HEART:
			animName = "heart_idle";
			break;
			
		case (int)tileTypeEnum.SPADE:
			animName = "spade_idle";
			break;
			
		case (int)tileTypeEnum.X_TILE: 
			animName = "x_idle";
			break;
			
		case (int)tileTypeEnum.O_TILE: 
			animName = "o_idle";
			break;

		default:
			isSpecial = false;
			break;
		}
		
		if (isSpecial)
		{
			// Stop first so the idle clip restarts from its first frame.
			spriteAnimObj.Stop();
			spriteAnimObj.Play(animName);
			spriteAnimObj.animationCompleteDelegate = null;
		}
	}

	public override void ResetObject()
	{
		// Base class first
		base.ResetObject();
		
		prevTile = null;
		nextTile = null;
		
		_inCurrentChain = false;
		_flaggedForRemoval = false;
		lockedForTileChange = false;
		
		SoftResetObject();
	}

	public IEnumerator SoftResetObject_Delayed(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		SoftResetObject();
	}
	
	public void SoftResetObject()
	{
		// Stop tweens
		StopTweens();
		StopCoroutine("FadeUpdate");
		
		// -1 on both hides the token sprite, lifetime text and potency text through their setters.
		this.powerTokenLifetime = -1;
		this.potency = -1;
		// Puts the tile back in its board cell, undoing any drop or move offset.
		this.transform.position = BaseObjectScript.theBoardScript.GetTilePosition(GetTileRow(), GetTileCol());
		
		this.SetTileType((int)tileTypeEnum.NONE);
		enemyType = (int)tileTypeEnum.NONE;
		
		spriteAnimObj.Stop();
		spriteAnimObj.scale = new Vector3(BaseObjectScript.theBoardScript.GetTileWidth(), BaseObjectScript.theBoardScript.GetTileWidth(), 1.0f);
		spriteAnimObj.color = Color.white;
		
		spriteAnimObj.renderer.enabled = false;
		spritePowerTokenObj.renderer.enabled = false;

		HideConnectorLines();
		
		HideAllText();
	}

	private void AddPowerTokenFx()
	{
		spritePowerTokenObj.renderer.enabled = true;
	}
	
	private void RemovePowerTokenFx()
	{
		spritePowerTokenObj.renderer.enabled = false;
	}
	
	public void HideConnectorLines()
	{
		lineBodyA.renderer.enabled = false;
		lineBodyB.renderer.enabled = false;
		lineNode.gameObject.SetActive(false);
	}
	
	public void SetConnectorLinesEnabled()
	{
		// Everything is hidden first, so tiles out of the chain show no lines.
		HideConnectorLines();
		
		if (IsInCurrentChain())
		{		
			// Get direction
			bool isNorth = false;
			bool isSouth = false;
			bool isEast = false;
			bool isWest = false;
			
			Vector3 lineScale = new Vector3(1.0f, 1.0f, 1.0f);
			Vector3 lineEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			
			bool isDiag = false;
			
			// LINE A
			if (prevTile == null)
			{}
			else
			{
				// Row and column are compared with the neighbour to find the direction it lies in;
				// row order decides north or south, column order east or west.
				isNorth = prevTile.row < row ? true : false;
				isSouth = prevTile.row > row ? true : false;
				isEast = prevTile.col < col ? true : false;
				isWest = prevTile.col > col ? true : false;
				
				// Diagonal
				if (isNorth && isEast)
				{
					// Diagonal links are about √2 (1.415) tile widths long and use the "long"
					// sprites.
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;

					lineEulerAngles = new Vector3(0.0f, 0.0f, 45.0f);
				}
				else if (isNorth && isWest)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);
				}
				else if (isSouth && isEast)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 135.0f);
				}
				else if (isSouth && isWest)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, -135.0f);
				}
				
				// Horz and Vert
				else if (isNorth)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				}
				else if (isSouth)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
				}
				else if (isEast)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
				}
				else if (isWest)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
				}
				
				// Set
				if (nextTile == null)
				{
					// Rotate A
					lineBodyA.renderer.enabled = true;
					lineBodyA.transform.localRotation = Quaternion.identity;
					lineBodyA.transform.Rotate(lineEulerAngles);
					
					if (isDiag)
					{
						lineBodyA.spriteId = lineBodyA.GetSpriteIdByName("line_end_long");
					}else
					{
						lineBodyA.spriteId = lineBodyA.GetSpriteIdByName("line_end");
					}
				}
				else
				{
					// Rotate A
					lineBodyA.renderer.enabled = true;
					lineBodyA.transform.localRotation = Quaternion.identity;
					lineBodyA.transform.Rotate(lineEulerAngles);
					
					if (isDiag)
					{
						lineBodyA.spriteId = lineBodyA.GetSpriteIdByName("line_body_long");
					}else
					{
						lineBodyA.spriteId = lineBodyA.GetSpriteIdByName("line_body");
					}
				}
			}
				
			// LINE B
			if (nextTile != null)
			{
				isNorth = nextTile.row < row ? true : false;
				isSouth = nextTile.row > row ? true : false;
				isEast = nextTile.col < col ? true : false;
				isWest = nextTile.col > col ? true : false;
				
				isDiag = false;
				
				// Diagonal
				if (isNorth && isEast)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;

					lineEulerAngles = new Vector3(0.0f, 0.0f, 45.0f);
				}
				else if (isNorth && isWest)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);
				}
				else if (isSouth && isEast)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 135.0f);
				}
				else if (isSouth && isWest)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth() * 1.415f;
					isDiag = true;
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, -135.0f);
				}
				
				// Horz and Vert
				else if (isNorth)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				}
				else if (isSouth)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
				}
				else if (isEast)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
				}
				else if (isWest)
				{
					lineScale.y = BaseObjectScript.theBoardScript.GetTileWidth();
					
					lineEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
				}
				
				// Rotate B
				lineBodyB.renderer.enabled = true;
				lineBodyB.transform.localRotation = Quaternion.identity;
				lineBodyB.transform.Rotate(lineEulerAngles);
				
				if (IsEnemy())
				{
					if (isDiag)
					{
						lineBodyB.spriteId = lineBodyB.GetSpriteIdByName("line_body_long");
					}else
					{
						lineBodyB.spriteId = lineBodyB.GetSpriteIdByName("line_body");
					}
				}
				else
				{
					if (isDiag)
					{
						lineBodyB.spriteId = lineBodyB.GetSpriteIdByName("line_body_node_long");
					}else
					{
						lineBodyB.spriteId = lineBodyB.GetSpriteIdByName("line_body_node");
					}
				}
			}
			
			// Check node type
			if (IsEnemy() && (BaseObjectScript.theBoardScript.GetChainPotency() >= potency))
			{
				lineNode.gameObject.SetActive(true);
				lineNode.spriteId = lineNode.GetSpriteIdByName("line_node_destroy");
				lineNode.color = Color.red;
			}
		}
	}
	
	private void DropDownComplete()
	{
		BaseObjectScript.theBoardScript.PlayTileDropSound();
	}
	
	private void ScaleUpdate(Vector3 newValue)
	{
		// See if we can animate
		if (!tileIsSpawning)
		{
			spriteAnimObj.scale = newValue;
		}
	}
	
	private void SpawnScaleUpdate(Vector3 newValue)
	{
		spriteAnimObj.scale = newValue;
	}
	
	/// <summary>
	/// Text is shown only once the pop has finished, so it does not appear on a tile still growing.
	/// </summary>
	private void SpawnScaleUpdateComplete()
	{
		this.tileIsSpawning = false;
		UpdateLifetimeText();
		UpdatePotencyText();
		ResetLifetimeTextColor();
		SetupPotencyTextColor();
	}
	
	private void PowerTokenScaleUpdate(Vector3 newValue)
	{
		if (IsEnemy())
		{
			spritePowerTokenObj.scale = newValue;
			
			// The token is tinted with the color for type 11, the token type in the GetTileType
			// list.
			spritePowerTokenObj.color = BaseObjectScript.miscFuncs.GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
		}
	}

	private void PowerUpScaleUpdate(Vector3 newValue)
	{
		spriteAnimObj.scale = newValue;
	}
	
	private void PowerUpScaleComplete()
	{
		this.spriteAnimObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		SetupPotencyTextColor();
		UpdatePotencyText();
	}

	private void ColorUpdate(Color newValue)
	{
		spriteAnimObj.color = newValue;
		
		// Do same for power token
		Color cpy = spritePowerTokenObj.color;
		// Only the alpha is copied to the power token so it fades with the tile but keeps its own
		// color.
		cpy.a = newValue.a;
		spritePowerTokenObj.color = cpy;
	}
	
	private void AnimDelegate_SpinComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		// A tile still in the chain keeps its last spin frame; only a tile outside the chain goes
		// back to idle.
		if (!IsInCurrentChain())
		{
			PlayIdleAnimation();
			spriteAnimObj.animationCompleteDelegate = null;
		}
	}
	
	public void Debug_IncrementTileType()
	{
		// Cycles attack, health, defense, coin, multiplier and back to attack; any other type is
		// left as is.
		if (type == (int)tileTypeEnum.MISSILE)
		{
			SetTileType((int)tileTypeEnum.HEALTH);
		}
		else if (type == (int)tileTypeEnum.HEALTH)
		{
			SetTileType((int)tileTypeEnum.DEFENSE);
		}
		else if (type == (int)tileTypeEnum.DEFENSE)
		{
			SetTileType((int)tileTypeEnum.MONEY);
		}
		else if (type == (int)tileTypeEnum.MONEY)
		{
			SetTileType((int)tileTypeEnum.DOUBLER);
		}
		else if (type == (int)tileTypeEnum.DOUBLER)
		{
			SetTileType((int)tileTypeEnum.MISSILE);
		}
		
		// Update view
		spriteAnimObj.color = BaseObjectScript.miscFuncs.GetColorForTileType(type);
		spriteAnimObj.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForTileType(type);
		PlayIdleAnimation();
	}
}
