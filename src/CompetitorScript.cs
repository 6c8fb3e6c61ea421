using UnityEngine;
using System.Collections;

/// <summary>
/// Board character with health, money and defence XP, each shown by an animated meter or icon plus
/// floating gain/loss numbers.
/// </summary>
public class CompetitorScript : BaseObjectScript
{
	public GameObject animObj;															//used to display an animation sprite
	public ParticleSystem damageParticleSystem;											//particles given when done damage 
	public tk2dSprite healthMeterSprite;												//if using a sprite for health
	public tk2dSprite healthOutlineSprite;												//used to update the outline of the health meter based on if it is low on health or not
	public tk2dTextMesh text_health;													//OPTIONAL ONLY for Player, but handling all through BaseObject
	public GameObject marker_mainTargetPos;												//marker showing where the board should center when this guy hits
	public GameObject marker_health;													//used to indicate where to put damage/health text
	Vector3 originalMoneySpriteScale;
	Vector3 originalHealthMeterScale;
	Color originalHealthMeterColor;														//used when damaged for a bit it's this color
	Color originalHealthOutlineColor;													//used to handle the outline for his health
	public tk2dSprite portraitSprite;													//image of the guy
	public tk2dSprite borderSprite;														//border the player is using
	public tk2dSprite modifierSprite;													//visual representative for a modifier like Armor
	public tk2dAnimatedSprite defenseXpAnimSprite;										//used to show how much the pt has for DEF XP
	public tk2dAnimatedSprite moneySprite;												//used to show how much the pt has for money
	public tk2dTextMesh textMesh_defenseXP;												//used to show how much the pt has for DEF XP
	public tk2dTextMesh textMesh_money;													//used to show how much the pt has for money
	[HideInInspector] public Vector3 originalPos;										//position if on the map
	public Vector3 hidePos;																//position to use when they should be hidden
	[HideInInspector] public bool isDead;												//if true, they're taking no action
	protected int health = 100;															//current health
	protected int healthMax = 100;														//max health
	protected int meleeDamage = 10;														//melee damage dealt
	protected int money;																//money, some use pts, some use money
	protected int xp_offense;															//experience for offense defeats
	protected int xp_radars;															//experience for removing radars, also known as defense XP
	protected bool shieldActive;														//if shield is active
	[HideInInspector] public int biohazardDamage;										//biohazard damage to take
	private int _biohazardTurns;														//number of turn resulting in damage from a biohazard 
	protected int meleePoints;															//how close we are to charge attack
	protected int meleePointsMax = 100;													//maximum for melee points
	protected int rangedPoints;															//how close we are to scan attack
	protected int rangedPointsMax = 100;												//maximum for ranged points
	protected int[] statLevels;															//quick reference of any stats that are boosted
	private float damageSoundDelayTimer;												//played sound effect for being damaged
	public bool IsMoneyUpgradeAvailable() { return (money >= 100 ) ? true : false; }	//tells if you can trigger a money upgrade
	public bool IsRadarXpFull() { return (xp_radars >= 100) ? true : false; }			//tells if you can trigger a radar scan paid for with XP
	public int GetRadarXp() { return xp_radars; }
	public int GetMoney() { return money; }
	/// <summary>
	/// Setting turns to 0 or less hides the modifier icon at once, so AdvanceTurn's decrement ends
	/// the effect on its last tick.
	/// </summary>
	public int biohazardTurns
	{
		get { return _biohazardTurns; }
		set
		{
			_biohazardTurns = value;
			if( _biohazardTurns <= 0 ) { DeactivateBiohazard(); }
		}
	}
	public int GetHealth() { return health; }											//get current health
	public int GetHealthMax() { return healthMax; }										//get max health
	public int GetMeleePoints() { return meleePoints; }									//how close the player is to a melee charge attack
	public int GetMeleePointsMax() { return meleePointsMax; }							//how many player needs to do a melee charge attack
	public int GetRangedPoints() { return rangedPoints; }								//how close the player is to a ranged scan attack
	public int GetRangedPointsMax() { return rangedPointsMax; }							//how many player needs to do Player 2 ranged scan
				
	public void ActivateShield()
	{
		shieldActive = true;
	}
	public void DeactivateShield( bool playSound )
	{
		shieldActive = false;
	}
	public virtual void ActivateBiohazard() 
	{
		ActivateBiohazard( transform.position ); // So gets position from itself.
	}
	/// <summary>
	/// The icon flies from startingPos to the world origin, then back to its own local position.
	/// The second tween's 0.3 s delay matches the first's duration, so the legs run in sequence.
	/// </summary>
	public virtual void ActivateBiohazard( Vector3 startingPos ) 
	{
		// Just show the modifier
		modifierSprite.renderer.enabled = true;
		modifierSprite.color = Color.magenta;
		
		// Do a quick pulse of the modifier sprite
		Vector3 higherScale = new Vector3( 3.5f, 3.5f, 1f );
		// Grow and shrink run as two ValueTo tweens, the second delayed by the first's time, to
		// give a single pulse.
		Hashtable pulseArgs = iTween.Hash(
			"from", modifierSprite.scale,
			"to", higherScale,
			"time", 0.3f,
			"easeType", "easeOutCubic",
			"onupdate", "Modifier_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
		
		pulseArgs = iTween.Hash(
			"from", higherScale,
			"to", modifierSprite.scale,
			"time", 0.5f,
			"delay", 0.3f,
			"easeType", "easeInQuad",
			"onupdate", "Modifier_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
		
		// Do a move of it from the given starting point
		Vector3 localPos = modifierSprite.transform.localPosition;
		modifierSprite.transform.position = startingPos; // move it there.
		
		iTween.MoveTo( modifierSprite.gameObject, iTween.Hash(
			"x", 0f,
			"y", 0f,
			"z", 0f,
			"time", 0.3f,
			"easeType", "easeOutCubic" ) );
		
		iTween.MoveTo( modifierSprite.gameObject, iTween.Hash(
			"x", localPos.x,
			"y", localPos.y,
			"z", localPos.z,
			"islocal", true,
			"time", 0.5f,
			"delay", 0.3f,
			"easeType", "easeInCubic" ) );
	}
	private void PulseBiohazard()
	{
		Vector3 higherScale = modifierSprite.scale * 1.5f;
		Hashtable pulseArgs = iTween.Hash(
			"from", modifierSprite.scale,
			"to", higherScale,
			"time", 0.15f,
			"easeType", "easeOutQuad",
			"onupdate", "Modifier_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
		
		pulseArgs = iTween.Hash(
			"from", higherScale,
			"to", modifierSprite.scale,
			"time", 0.15f,
			"delay", 0.15f,
			"easeType", "easeInQuad",
			"onupdate", "Modifier_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
	}
	private void PulseMoney()
	{
		Vector3 higherScale = originalMoneySpriteScale * 1.5f;
		Hashtable pulseArgs = iTween.Hash(
			"from", moneySprite.scale,
			"to", higherScale,
			"time", 0.15f,
			"easeType", "easeOutQuad",
			"onupdate", "Money_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
		
		pulseArgs = iTween.Hash(
			"from", higherScale,
			"to", originalMoneySpriteScale,
			"time", 0.15f,
			"delay", 0.15f,
			"easeType", "easeInQuad",
			"onupdate", "Money_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
	}
	private void PulseXP()
	{
		// Scales the XP icon against the money icon's original scale, so both icons are expected
		// to share one base size.
		Vector3 higherScale = originalMoneySpriteScale * 1.5f;
		Hashtable pulseArgs = iTween.Hash(
			"from", defenseXpAnimSprite.scale,
			"to", higherScale,
			"time", 0.15f,
			"easeType", "easeOutQuad",
			"onupdate", "XP_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
		
		pulseArgs = iTween.Hash(
			"from", higherScale,
			"to", originalMoneySpriteScale,
			"time", 0.15f,
			"delay", 0.15f,
			"easeType", "easeInQuad",
			"onupdate", "XP_ScaleUpdate" );
		iTween.ValueTo( gameObject, pulseArgs );
	}
	public void DeactivateBiohazard() 
	{
		modifierSprite.renderer.enabled = false;
	}
	public bool IsIncapacitated()
	{
		if( isDead ) { return true; }
		return false;
	}
	/// <summary>
	/// iTween is initialised early so tweens started from coroutines such as AdvanceTurn find it
	/// ready.
	/// </summary>
	void Awake() { iTween.Init( gameObject ); } // required for simple Coroutine usage of ApplyTileEffects which requires iTween usage 
	/// <summary>
	/// Order matters here: the original scales and colours are captured before ResetObject, because
	/// ComputeHealthMeter tweens from them. healthMax is set before ResetObject so the heal to full
	/// uses 50.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		originalPos = transform.position;						// Track the original position
		originalMoneySpriteScale = moneySprite.scale;
		originalHealthMeterScale = healthMeterSprite.scale;
		originalHealthMeterColor = healthMeterSprite.color;
		originalHealthOutlineColor = miscFuncs.GetColorForTileType( (int)tileTypeEnum.HEALTH );
		// Starts off screen; Reveal slides it back into place.
		transform.position = hidePos;							// Hide the player for now
		healthMax = 50; // Set initial health 
		health = 50;
		statLevels = new int[9] {0,0,0,0,0,0,0,0,0};			// Initialize stat levels.
		ResetObject();											// Reset all player stats
	}
	public virtual void MyUpdate()
	{
		// Update damage timer if it's active
		if( damageSoundDelayTimer > 0f ) { damageSoundDelayTimer -= Time.deltaTime; }
		
		// If near death, then do a transition animation between normal and red
		if( (float)health/healthMax < 0.3f )
		{
			float lerpAmt = theHudScript.curve_zeroOneZero.Evaluate( theHudScript.halfSecondCurveTimer );
			healthOutlineSprite.color = ( lerpAmt * Color.red) + ( (1f - lerpAmt) * originalHealthOutlineColor );
		}
		else
		{
			healthOutlineSprite.color = originalHealthOutlineColor;
		}
	}
	/// <summary>
	/// Damage lands 0.3 s after the turn starts, with 0.3 s more to let the pulse and floating
	/// number play. Biohazard damage skips shields.
	/// </summary>
	public virtual IEnumerator AdvanceTurn()
	{
		// Give biohazard damage:  Any negative effects (things that hamper the speed of their reaching the goal).
		if( biohazardTurns > 0 )
		{
			yield return new WaitForSeconds( 0.3f );
			biohazardTurns--;
			Damage( biohazardDamage, (int)damageTypeEnum.BIOHAZARD );	// ALWAYS does Damage to health
			PulseBiohazard();
			yield return new WaitForSeconds( 0.3f );
		}
		else { yield return null; }
	}
	public override void ResetObject()
	{
		base.ResetObject();
		isDead = false;
		xp_offense = 0;
		xp_radars = 0;		// Get rid of player XP
		money = 0;			// Give the player no money
		health = healthMax;	// Heal to full health
		biohazardTurns = 0;
		DeactivateBiohazard();
		
		// Refresh the healthMeter 
		ComputeHealthMeter();
		UpdateMoneyText();
		UpdateRadarText();
	}
	public void Reveal()
	{
		// Comes back to the stored position, shifted down by the board's skill offset.
		iTween.MoveTo( gameObject, iTween.Hash(
			"x", originalPos.x,
			"y", originalPos.y - theBoardScript.skill_y_worldOffset,
			"z", originalPos.z,
			"easeType", "easeInOutQuart",
			"time", 2f ) );
	}
	public void Hide()
	{
		iTween.MoveTo( gameObject, iTween.Hash(
			"x", hidePos.x,
			"y", hidePos.y,
			"z", hidePos.z,
			"easeType", "easeInOutQuart",
			"time", 2f ) );
	}
	/// <summary>
	/// Returns false and changes nothing once the level is over. Health is floored at 0 and Kill
	/// runs on every hit that lands at or below zero, so a dead competitor hit again calls Kill
	/// again.
	/// </summary>
	public virtual bool Damage(int damage, int damageType )
	{
		// Ignore damage if level is over
		if( thePlayerScript.IsLevelOver() ) { return false; }
		health -= damage;
		PlayDamageFX( damageType );

		// Check for death
		if( health <= 0 )
		{
			health = 0;
			Kill( damageType );
		}
		
		ComputeHealthMeter_JustDamaged();
		
		Vector3 floatPos;
		// Type 1 is biohazard damage, whose number floats from the modifier icon. Other types
		// jitter around the health marker so repeated hits don't stack on one spot.
		if( damageType == (int)damageTypeEnum.BIOHAZARD ) // Biohazard
		{
			floatPos = modifierSprite.transform.position;
		}
		else  // Anything else
		{
			floatPos = marker_health.transform.position;
			floatPos.x += Random.Range(-0.35f,0.35f);
			floatPos.y += Random.Range(0f,0.35f);
		}
					
		// SetLastFloatingText* calls style the label just added here, so they must stay directly
		// after AddFloatingText.
		theHudScript.AddFloatingText("-"+damage, floatPos, 0, 0.9f);
		Color fromGradient = new Color( 1f, 0f, 0f );
		Color toGradient = new Color(  fromGradient.r+0.5f, fromGradient.g+0.5f, fromGradient.b+0.5f, 1f );
		theHudScript.SetLastFloatingTextGradients( fromGradient, toGradient );
		theHudScript.SetLastFloatingTextSpeed( new Vector2( 0f, 0.1f ) );
		
		return true;
	}
	protected virtual void Kill( int damageType ) 
	{
	}
	protected void PlayDamageFX( int damageType )
	{
		// A 0.07 s lockout stops several hits in one burst from stacking sound and particles.
		if( damageSoundDelayTimer <= 0f )
		{
			damageSoundDelayTimer = 0.07f;
			
			// Type 4 picks one of two damage sounds at random.
			if( damageType == (int)damageTypeEnum.EXPLODE ) // Damage caused by Resistance Points
			{
				if( Random.value > 0.5f )	{ theMainScript.PlayThisSound( (int)soundEnum.EXPLODE, false ); } // Damage sound
				else 						{ theMainScript.PlayThisSound( (int)soundEnum.EXPLODE_B, false ); } // Damage sound
			}
			else
			{
				theMainScript.PlayThisSound( (int)soundEnum.EXPLODE, false ); // Damage sound
			}
			if( damageParticleSystem != null ) { damageParticleSystem.Play(); }
			if( animObj != null )
			{
				if( animObj.animation != null )
				{
					animObj.animation.Play();	// used to play animations
				}
			}
		}
	}
	public void ComputeHealthMeter_JustDamaged()
	{
		ComputeHealthMeter();
		if( healthMeterSprite != null )
		{
			// Flashes red for 0.4 s, then starts from a lighter red and fades back to the stored
			// colour after the first tween ends.
			Hashtable hashArgs = iTween.Hash(
				"from", healthMeterSprite.color,
				"to", new Color( 1f, 0f, 0f, 1f ),
				"time", 0.4f,
				"easeType", "easeOutBounce",
				"onupdate", "Update_HealthColor" );
			iTween.ValueTo( gameObject, hashArgs );	
		
			hashArgs = iTween.Hash(
				"from", new Color( 1f, 0.3f, 0.3f, 1f ),
				"to", originalHealthMeterColor,
				"time", 0.2f,
				"delay", 0.4f,
				"easeType", "easeInQuad",
				"onupdate", "Update_HealthColor" );
			iTween.ValueTo( gameObject, hashArgs );	
		}
	}
	public void ComputeHealthMeter_JustGainedHealth()
	{
		ComputeHealthMeter();	// For now, I'm just recomputing the entire health meter
	}
	public void ComputeHealthMeter()
	{
		if( healthMeterSprite != null )
		{
			// The meter width is original width times the health fraction, e.g. 25 of 50 halves
			// it. A healthMax of 0 would divide by zero.
			float healthPercent = (float)GetHealth() / GetHealthMax();
			
			Vector3 newScale = originalHealthMeterScale;
			newScale.x *= healthPercent;
			Hashtable hashArgs = iTween.Hash( 
				"from", healthMeterSprite.scale,
				"to", newScale,
				"time", 0.3f,
				"easeType", "easeInOutSine",
				"onupdate", "UpdateHealth" );

			iTween.ValueTo( gameObject, hashArgs );	
		}
		if( text_health != null )
		{
			text_health.text = string.Empty+health+"/"+healthMax;
			text_health.Commit();
		}
	}
	void UpdateHealth( Vector3 scale )
	{
		healthMeterSprite.scale = scale;
	}
	void Update_HealthColor( Color newCol )
	{
		healthMeterSprite.color = newCol;
	}
	public IEnumerator GiveHealth( int amount, float delay )
	{
		yield return new WaitForSeconds( delay );
		GiveHealth( amount );
	}
	/// <summary>
	/// Returns the overflow above healthMax, e.g. health 45 of 50 given 10 ends at 50 and returns
	/// 5. notFull is read before adding, so a heal that only tops up still shows "+amount", and
	/// "Full" appears only when already at max.
	/// </summary>
	public virtual int GiveHealth(int amount) 
	{
		int overflow = 0;
		
		// Check if we are at max health, then we need overflow instead of just incrementing
		bool notFull = ( health < healthMax ) ? true : false;
		
		// Increment and set overflow
		health += amount;
		
		// Clamp health
		if( health > healthMax )
		{
			overflow = health - healthMax;
			health = healthMax;
		}
		
		string text = string.Empty;
		if( notFull )
		{
			ComputeHealthMeter_JustGainedHealth();
			text = "+"+amount;
		}
		else { text = "Full"; }
		
		Vector3 floatPos = marker_health.transform.position;
		floatPos.x += Random.Range(0.1f,0.3f);
		theHudScript.AddFloatingText(text, floatPos, 0, 0.8f);
		Color from = miscFuncs.GetColorForTileType( (int)tileTypeEnum.HEALTH );
		Color to = new Color(  from.r+0.5f, from.g+0.5f, from.b+0.5f, 1f );
		theHudScript.SetLastFloatingTextGradients( from, to );
		theHudScript.SetLastFloatingTextSpeed( new Vector2( 0f, 0.15f ) );
		
		return overflow;
	}
	public IEnumerator GiveRadarXp( int amount, float delay )
	{
		if( delay > 0f ) { yield return new WaitForSeconds( delay ); }
		GiveRadarXp( amount );
		yield return null;
	}
	public IEnumerator GiveModifiedRadarXp( int amount, float delay )
	{
		if( delay > 0f ) { yield return new WaitForSeconds( delay ); }
		GiveModifiedRadarXp( amount );
		yield return null;
	}
	public virtual void GiveModifiedRadarXp( int amount )
	{
		GiveRadarXp( amount );
	}
	/// <summary>
	/// No cap or floor here, so xp_radars can pass 100 or go below 0. IsRadarXpFull only checks
	/// &gt;= 100.
	/// </summary>
	public void GiveRadarXp(int amount) 
	{
		xp_radars += amount;

		UpdateRadarText();
		PulseXP();
		
		Vector3 floatPos = defenseXpAnimSprite.transform.position;
		floatPos.x += UnityEngine.Random.Range(-0.25f, 0.25f);	// slightly random side to side
		floatPos.y += UnityEngine.Random.Range(-0.15f, 0.15f);	// slightly random up and down
		
		if( amount > 0 ) { theHudScript.AddFloatingText("+"+amount, floatPos, 0, 0.8f); }
		else { theHudScript.AddFloatingText(""+amount, floatPos, 0, 0.8f); }
		Color from = miscFuncs.GetColorForTileType( (int)tileTypeEnum.DEFENSE );
		Color to = new Color(  from.r+0.5f, from.g+0.5f, from.b+0.5f, 1f );
		theHudScript.SetLastFloatingTextGradients( from, to );
		theHudScript.SetLastFloatingTextSpeed( new Vector2( 0f, 0.15f ) );
	}
	public IEnumerator GiveMoney( int amount, float delay ) 
	{ 
		yield return new WaitForSeconds( delay );
		GiveMoney( amount );
	}
	/// <summary>
	/// Money is capped at 255. With 250 and +10 the amount is cut to 5 and "+5" is shown. At 255 or
	/// more a gain reads "FULL"; a spend shows its amount.
	/// </summary>
	public virtual void GiveMoney(int amount) 
	{
		bool isFull = false;
		if( money >= 255 && amount > 0 ) { isFull = true; }
		
		// Limit max amount given to the remaining amount we can carry.
		if( money + amount > 255 ) { amount = 255 - money; }
		
		// If used, add it to the players money count
		money += amount;
		// The clamp also floors at 0, but a spend larger than the balance still shows the
		// unreduced negative amount.
		money = Mathf.Clamp( money, 0, 255 ); // equal to Min/Max
		
		UpdateMoneyText();
		PulseMoney();
		
		Vector3 floatPos = moneySprite.transform.position;
		floatPos.x += UnityEngine.Random.Range(-0.25f, 0.25f);	// slightly random side to side
		if( isFull ) 				{ theHudScript.AddFloatingText( "FULL", floatPos, 0, 0.8f); }
		else if( amount > 0 )		{ theHudScript.AddFloatingText( "+"+amount, floatPos, 0, 0.8f); }
		else 						{ theHudScript.AddFloatingText(""+amount, floatPos, 0, 0.8f); }
		Color from = miscFuncs.GetColorForTileType( (int)tileTypeEnum.MONEY );
		Color to = new Color(  from.r+0.5f, from.g+0.5f, from.b+0.5f, 1f );
		theHudScript.SetLastFloatingTextGradients( from, to );
		theHudScript.SetLastFloatingTextSpeed( new Vector2( 0f, 0.15f ) );
	}
	public void SpendMoney(int amount) 
	{
		GiveMoney( -amount);
	}
	public void SpendRadarXp(int amount) 
	{
		GiveRadarXp( -amount );
	}
	public virtual void UpdateMoneyText()
	{
		if( textMesh_money != null )
		{
			textMesh_money.text = string.Empty+GetMoney();	// Round down display value
			textMesh_money.Commit();
		}
	}
	public virtual void UpdateXpText_Offense()
	{
	}
	public virtual void UpdateRadarText()
	{
		if( textMesh_defenseXP != null )
		{
			textMesh_defenseXP.text = GetRadarXp()+"%";
			textMesh_defenseXP.Commit();
		}
	}
	
	public void SetRadarInfoEnabled( bool isEnabled )
	{
		defenseXpAnimSprite.renderer.enabled = isEnabled;
		textMesh_defenseXP.renderer.enabled = isEnabled;
	}
	public void SetMoneyInfoEnabled( bool isEnabled )
	{
		moneySprite.renderer.enabled = isEnabled;
		textMesh_money.renderer.enabled = isEnabled;
	}
	void Modifier_ScaleUpdate( Vector3 newValue )
	{
		modifierSprite.scale = newValue;
	}
	void Money_ScaleUpdate( Vector3 newValue )
	{
		moneySprite.scale = newValue;
	}
	void XP_ScaleUpdate( Vector3 newValue )
	{
		defenseXpAnimSprite.scale = newValue;
	}
	public virtual void TriggerInstantUseItem( int upgradeType, Vector3 startPos )
	{
		// Only types 1 to 5 are accepted. Each spends a flat 100 radar XP without checking the
		// balance.
		if( upgradeType <= (int)instantUseItemEnum.NONE || upgradeType >= (int)instantUseItemEnum.MAX_OPTIONS ) { return; }
		
		GiveRadarXp( -100 );
		UpdateRadarText();
	}
}
