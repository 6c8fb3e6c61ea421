/*
 * Drives the level-select globe. Start hides the crosshair sprite, records the globe's scale and
 * shrinks it to zero. RevealGlobe tweens the globe's color and scale back over one second. After
 * one second it shows the crosshairs and plays the animation for the current enemy. That animation
 * step also picks the marker the crosshairs should follow. From then on, Update pulses the
 * crosshair scale and moves it toward that marker.
 */
using UnityEngine;
using System.Collections;

public class GlobeLevelSelectScript_DR : BaseObjectScript
{
	public GameObject globeObj;

	public tk2dSprite crosshairsSprite;

	public GameObject marker_enemy0;
	public GameObject marker_enemy1;
	public GameObject marker_enemy2;
	public GameObject marker_enemy3;
	public GameObject marker_enemy4;
	public GameObject marker_enemy5;

	
	private GameObject crossHairParentObj;

	/// <summary>
	/// Inspector scale of the globe, captured in Start before the globe is zeroed; RevealGlobe
	/// tweens back to it.
	/// </summary>
	private Vector3 originalScale;

	private Color originalColor = new Color(0.0f, 0.9f, 0.0f, 0.0f);


	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		crosshairsSprite.renderer.enabled = false;
		
		// Must run before the next line, or the stored scale would be zero and RevealGlobe would
		// grow the globe to nothing.
		this.originalScale = this.globeObj.transform.localScale;
		
		this.globeObj.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

		iTween.Init(gameObject);
	}
	
	
	void Update()
	{
		if (crosshairsSprite != null && crosshairsSprite.renderer.enabled == true)
		{
			// If the curve yields 0 to 1, the scale below runs from 1.75 to 2.25; a value of 0.5
			// gives 2.0.
			float curveValue = theHudScript.curve_zeroOneZero.Evaluate(theHudScript.oneSecondCurveTimer);
			
			float targetScale = 1.75f + 0.50f * curveValue;
		
			crosshairsSprite.scale = new Vector3(targetScale, targetScale, 1.0f);
		
			if (crossHairParentObj != null)
			{
				// Moves at most 4 times the HUD time delta per frame, so the crosshairs glide to a
				// newly chosen marker instead of jumping.
				crosshairsSprite.transform.position = Vector3.MoveTowards(crosshairsSprite.transform.position, crossHairParentObj.transform.position, theHudScript.GetTimeDelta() * 4.0f);
			}
		}
	}
	
	
	/// <summary>
	/// Both Invoke delays match the one-second tweens, so the crosshairs and the country rotation
	/// start as the globe reaches full size.
	/// </summary>
	public void RevealGlobe()
	{
		// Stops tweens on this object, such as an earlier color ValueTo, so two color tweens do
		// not fight over ColorUpdate.
		iTween.Stop(this.gameObject);
		
		Hashtable hash = iTween.Hash("from", this.globeObj.renderer.material.GetColor("_Color"), "to", this.originalColor, "time", 1.0f, "easeType", "easeInOutQuint", 
			"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, hash);
		
		Vector3 targetScale = this.originalScale;
		iTween.ScaleTo(this.globeObj, iTween.Hash("x", targetScale.x, "y", targetScale.y, "z", targetScale.z, "easeType", "easeInOutQuint", "time", 1.0f));
		
		Invoke("SpawnScaleUpdateComplete", 1.0f);
		
		Invoke("RotateToEnemyCountry", 1f);
	}
	
	
	public void RotateToEnemyCountry()
	{
		int currentEnemyNum = theHudScript.GetCurrentEnemyNum();
		
		// FIVE and SIX share the last animation and marker. In the default case the marker is left
		// unchanged, so the crosshairs stay on their previous target.
		switch (currentEnemyNum)
		{
			case (int)enemyEnum.TUTORIAL:
				this.globeObj.animation.CrossFade("level_select_globe_enemy0", 1.0f);
				this.crossHairParentObj = this.marker_enemy0;
				break;
			case (int)enemyEnum.ONE:
				this.globeObj.animation.CrossFade("level_select_globe_enemy1", 1.0f);
				this.crossHairParentObj = this.marker_enemy1;
				break;
			case (int)enemyEnum.TWO:
				this.globeObj.animation.CrossFade("level_select_globe_enemy2", 1.0f);
				this.crossHairParentObj = this.marker_enemy2;
				break;
			case (int)enemyEnum.THREE:
				this.globeObj.animation.CrossFade("level_select_globe_enemy3", 0.5f);
				this.crossHairParentObj = this.marker_enemy3;
				break;
			case (int)enemyEnum.FOUR:
				this.globeObj.animation.CrossFade("level_select_globe_enemy4", 0.5f);
				this.crossHairParentObj = this.marker_enemy4;
				break;
			case (int)enemyEnum.FIVE:
			case (int)enemyEnum.SIX:
				this.globeObj.animation.CrossFade("level_select_globe_enemy5", 0.5f);
				this.crossHairParentObj = this.marker_enemy5;
				break;
			default:
				Debug.LogWarning("GlobeLevelSelectScript_DR.RotateToEnemyCountry() specified a wrong enemyNum");
				break;
		}
	}
	
	
	public void PunchScale(int damage)
	{
		// Worked numbers: damage 20 gives 2.05 s and 0.08; duration caps at 5 s from damage 105,
		// amount at 0.5 from damage 125.
		float punchDuration = 1.35f + damage * 0.035f;
		
		// The lower clamps matter for negative damage: -10 gives 1.0 s and an amount of -0.04,
		// raised to 0.
		float punchAmount = damage * 0.004f;
		punchDuration = Mathf.Clamp(punchDuration, 0.0f, 5.0f);
		punchAmount = Mathf.Clamp(punchAmount, 0.0f, 0.5f);
		
		iTween.PunchScale(this.globeObj.gameObject, new Vector3(punchAmount, punchAmount, punchAmount), punchDuration);
	}

	
	/// <summary>
	/// Called by name through the "onupdate" key of the ValueTo tweens, once per tween step; the
	/// null checks skip the write if the globe or its renderer is gone.
	/// </summary>
	private void ColorUpdate(Color newValue)
	{
		if (this.globeObj != null && this.globeObj.renderer != null)
		{
			this.globeObj.renderer.material.SetColor("_Color", newValue);
		}
	}
	
	
	private void SpawnScaleUpdateComplete()
	{
		this.crosshairsSprite.renderer.enabled = true;
	}
}
