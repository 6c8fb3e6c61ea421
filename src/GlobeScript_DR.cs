/*
 * Runs the in-battle globe, which appears as nuke attacks are exchanged. Start builds a pool of
 * five nuke-trail objects, records the globe's position and scale, shrinks it to zero and starts
 * the hide tween. MyUpdate is called from outside each frame and spins the globe; the speed
 * depends on player health and the direction on who leads. ShowTrail is a coroutine that takes the
 * next pool slot, turns the globe toward the target country and lights trail segments one by one.
 * It then fires the explosion and clears the segments. The color flashes and resets all feed
 * ColorUpdate through iTween ValueTo tweens on this object.
 */
using UnityEngine;
using System.Collections;

public class GlobeScript_DR : BaseObjectScript
{
	public GameObject globeObj;
	
	public NukeTrailScript nukeTrailObj_original;
	
	/// <summary>
	/// Slot 0 is the scene's own trail; slots 1 to 4 are clones made in CreateNukeTrails.
	/// </summary>
	private NukeTrailScript[] nukeTrailObjs;
	
	private GameObject[]  nukeBlastObjs;
	
	private Vector3 originalPos;
	
	private Vector3 originalScale;
	
	/// <summary>
	/// Pool size, so at most five trails can run at once.
	/// </summary>
	private int MAX_NUM_TRAILS = 5;
	
	private Color originalColor = new Color(0.25f, 0.25f, 0.25f, 1.0f);
	
	/// <summary>
	/// Round-robin index of the pool slot the next ShowTrail call will try.
	/// </summary>
	private int currentTrailNum;
	
	/// <summary>
	/// Set when a flash or reset tween starts and cleared in ColorUpdate_Complete; while set, a new
	/// flash first stops the running tweens on this object.
	/// </summary>
	private bool isFlashing;
	
	/// <summary>
	/// Starts at 0, so the globe eases up from standing still.
	/// </summary>
	private float currentRotSpeed;

	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		// The pool must exist before any ShowTrail call, which indexes nukeTrailObjs directly.
		this.CreateNukeTrails();
		
		// Without a renderer, position and scale stay zero, and RevealGlobe would then grow the
		// globe to zero.
		if (this.globeObj != null && this.globeObj.renderer != null)
		{
			this.originalPos = this.globeObj.transform.position;
		
			this.originalScale = this.globeObj.transform.localScale;
		}

		iTween.Init(gameObject);
		
		// Captured scale is taken above first; HideGlobe then also tweens the scale toward zero
		// and fades to light grey.
		this.globeObj.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		
		this.HideGlobe();
	}
	

	private void CreateNukeTrails()
	{
		NukeTrailScript nukeTrailObj;
		
		this.nukeTrailObjs = new NukeTrailScript[this.MAX_NUM_TRAILS];
		this.nukeTrailObjs[0] = this.nukeTrailObj_original;
		
		for (int i = 1; i < MAX_NUM_TRAILS; i++)
		{
			// Instantiate on a component clones its whole GameObject and returns the clone's
			// NukeTrailScript.
			nukeTrailObj = (NukeTrailScript)Instantiate(this.nukeTrailObj_original);
			
			if (nukeTrailObj != null)
			{
				nukeTrailObj.name = "nukeTrailObj_" + i;
			
				// Each clone copies the original's parent, position and scale, so every trail
				// animates in the same space.
				nukeTrailObj.transform.parent = this.nukeTrailObj_original.transform.parent;
				nukeTrailObj.transform.position = this.nukeTrailObj_original.transform.position;
				nukeTrailObj.transform.localScale = this.nukeTrailObj_original.transform.localScale;
			
				this.nukeTrailObjs[i] = nukeTrailObj.GetComponent<NukeTrailScript>();
			}
		}
	}
	
	
	public void MyUpdate()
	{
		// By default, if noone has the lead, rotate anticlockwise
		float dir = -1.0f;
		float targetSpeed = 3.0f;
		
		// The cast avoids integer division; health 30 of 100 gives 0.3, which falls in the
		// under-0.33 band, so the target speed is 14.
		float playerHealthPerc = (float)thePlayerScript.GetHealth() / thePlayerScript.GetHealthMax();
		float enemyHealthPerc = (float)theOpponentScript.GetHealth() / theOpponentScript.GetHealthMax();
		
		if (playerHealthPerc < 0.1f)
		{
			targetSpeed = 20.0f;
		}
		else if (playerHealthPerc < 0.33f)
		{
			targetSpeed = 14.0f;
		}
		else if (playerHealthPerc < 0.66f)
		{
			targetSpeed = 6.0f;
		}
		
		// Moves a tenth of the remaining gap per unit of HUD time delta, so speed changes ease in
		// over several seconds.
		currentRotSpeed = Mathf.Lerp(currentRotSpeed, targetSpeed, theHudScript.GetTimeDelta() * 0.1f);
		
		// The enemy has the lead if the enemy health is HIGHER than player health!
		// Rotate left so the enemy country faces the player!
		if (enemyHealthPerc > playerHealthPerc)
		{
			dir = 1.0f;
		}
		
		// Time.smoothDeltaTime makes the speed roughly degrees per second about the globe's local
		// up axis.
		float amount = Time.smoothDeltaTime * currentRotSpeed * dir;
		globeObj.transform.Rotate(Vector3.up, amount, Space.Self);
	}


	public void RevealGlobe()
	{
		// Stops the color tweens on this object only; scale tweens run on globeObj and are not
		// affected.
		iTween.Stop(this.gameObject);
		
		Hashtable hash = iTween.Hash("from", this.globeObj.renderer.material.GetColor("_Color"), "to", this.originalColor, "time", 3.0f, "easeType", "easeInOutQuint", 
			"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, hash);
		
		Vector3 targetScale = this.originalScale;
		iTween.ScaleTo(this.globeObj, iTween.Hash("x", targetScale.x, "y", targetScale.y, "z", targetScale.z, "easeType", "easeInOutQuint", "time", 2.0f));
	}
	
	
	public void HideGlobe()
	{
		Color tempColor = new Color(0.75f, 0.75f, 0.75f, 1.0f);
		
		Hashtable hash = iTween.Hash("from", this.globeObj.renderer.material.GetColor("_Color"), "to", tempColor, "time", 3.0f, "easeType", "easeInOutQuint", 
			"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, hash);
		
		Vector3 targetScale = new Vector3(0.0f, 0.0f, 0.0f);
		iTween.ScaleTo(this.globeObj, iTween.Hash("x", targetScale.x, "y", targetScale.y, "z", targetScale.z, "easeType", "easeInOutQuint", "time", 2.0f));
	}
	

	public void ActivateWhiteFx(int damage)
	{
		DoColorFlash(Color.white, damage);
	}
	
	
	public void ShowPlayerCountry()
	{
		// Stops any rotation tween on the globe so the new RotateTo starts from the current pose.
		iTween.Stop(this.globeObj.gameObject);
		
		// The int overload of Random.Range excludes the maximum, giving a local yaw of -20 to 44
		// degrees.
		iTween.RotateTo(this.globeObj, iTween.Hash("x", 0, "y", Random.Range(-20, 45), "z", 0, "time", 0.5f, "easeType", "easeInOutQuart", "islocal", true));
	}
	
	
	public void ShowEnemyCountry()
	{
		iTween.Stop(this.globeObj.gameObject);
		
		// SIX and any unlisted enemy keep 180 for both bounds; Random.Range(180, 180) returns 180.
		int minYRot = 180;
		int maxYRot = 180;
		
		int currentEnemyNum = theHudScript.GetCurrentEnemyNum();
		
		switch (currentEnemyNum)
		{
			case (int)enemyEnum.TUTORIAL:
			case (int)enemyEnum.FIVE:
				minYRot = 155;
				maxYRot = 225;
				break;
			case (int)enemyEnum.ONE:
			case (int)enemyEnum.TWO:
				minYRot = 90;
				maxYRot = 140;
				break;
			case (int)enemyEnum.THREE:
				minYRot = 160;
				maxYRot = 210;
				break;
			case (int)enemyEnum.FOUR:
				minYRot = 185;
				maxYRot = 245;
				break;
		}
		
		iTween.RotateTo(this.globeObj, iTween.Hash("x", 0, "y", Random.Range(minYRot, maxYRot), "z", 0, "time", 0.5f, "easeType", "easeInOutQuart", "islocal", true));
	}
	
	
	private IEnumerator PlayIdleAnimFromUSA()
	{
		yield return new WaitForSeconds(1.25f);
	}
	
	
	private IEnumerator PlayIdleAnimFromRussia()
	{
		yield return new WaitForSeconds(1.25f);
	}
	
	
	public IEnumerator ShowTrail(bool isPlayerAttacking, float totalDelay, bool largeExplosion)
	{
		int startTrailNum = 1;
		int endTrailNum = 12;
		
		float weight_a = Random.Range(0.0f, 1.0f);
		float weight_b = 1.0f - weight_a;
		
		string anim_a = string.Empty;
		string anim_b = string.Empty;
		
		// Takes the current slot, then advances even if that slot is busy, so the next call tries
		// the following slot. From index 4 the index wraps to 0.
		int trailNum = currentTrailNum;
		
		currentTrailNum++;
		
		if (currentTrailNum >= this.MAX_NUM_TRAILS)
		{
			currentTrailNum = 0;
		}
		
		// A busy slot makes this call log and return without showing anything.
		if (this.nukeTrailObjs[trailNum].isBusy == false)
		{
			this.nukeTrailObjs[trailNum].isBusy = true;
			
			// Player is attacking, show the enemy's country!
			if (isPlayerAttacking == true)
			{
				this.ShowEnemyCountry();
			}
			// Enemy is attacking, show the player's country!
			else
			{
				this.ShowPlayerCountry();
			}
			
			int currentEnemyNum = theHudScript.GetCurrentEnemyNum();
			
			// Determine which country the nuke is going towards...
			switch (currentEnemyNum)
			{
				// USA or Russia
				case (int)enemyEnum.TUTORIAL:
				case (int)enemyEnum.FIVE:
				case (int)enemyEnum.SIX:
					// endTrailNum is the highest segment index used for this country and
					// direction. The default case leaves it at 12 with empty animation names.
					endTrailNum = (isPlayerAttacking == true) ? 7 : 8;
					anim_a = (isPlayerAttacking == true) ? "nuke_trail_to_russia_a" : "nuke_trail_from_russia_a";
					anim_b = (isPlayerAttacking == true) ? "nuke_trail_to_russia_b" : "nuke_trail_from_russia_b";
					break;
				
				// UK
				case (int)enemyEnum.ONE:
					endTrailNum = (isPlayerAttacking == true) ? 5 : 6;
					anim_a = (isPlayerAttacking == true) ? "nuke_trail_to_uk_a" : "nuke_trail_from_uk_a";
					anim_b = (isPlayerAttacking == true) ? "nuke_trail_to_uk_b" : "nuke_trail_from_uk_b";
					break;
				
				// France
				case (int)enemyEnum.TWO:
					endTrailNum = (isPlayerAttacking == true) ? 6 : 6;
					anim_a = (isPlayerAttacking == true) ? "nuke_trail_to_france_a" : "nuke_trail_from_france_a";
					anim_b = (isPlayerAttacking == true) ? "nuke_trail_to_france_b" : "nuke_trail_from_france_b";
					break;
				
				// India
				case (int)enemyEnum.THREE:
					endTrailNum = (isPlayerAttacking == true) ? 10 : 10;
					anim_a = (isPlayerAttacking == true) ? "nuke_trail_to_india_a" : "nuke_trail_from_india_a";
					anim_b = (isPlayerAttacking == true) ? "nuke_trail_to_india_b" : "nuke_trail_from_india_b";
					break;
				
				// China
				case (int)enemyEnum.FOUR:
					endTrailNum = (isPlayerAttacking == true) ? 9 : 9;
					anim_a = (isPlayerAttacking == true) ? "nuke_trail_to_china_a" : "nuke_trail_from_china_a";
					anim_b = (isPlayerAttacking == true) ? "nuke_trail_to_china_b" : "nuke_trail_from_china_b";
					break;

				default:
					Debug.LogWarning("GlobeLevelSelectScript_DR.RotateToEnemyCountry() specified a wrong enemyNum");
					break;
			}
			
			// Spreads totalDelay over the segments: 2.4 s over 5 segments (UK, player attacking)
			// gives 0.48 s each. Lighting and clearing each take totalDelay, so the whole run
			// lasts about twice that.
			float singleDelay = totalDelay / (endTrailNum - startTrailNum + 1);
			
			this.nukeTrailObjs[trailNum].animation.Stop();
				
			// The two weights add up to 1, so each trail is a random mix of the two path variants.
			this.nukeTrailObjs[trailNum].animation.Blend(anim_a, weight_a, 0.0f);
			this.nukeTrailObjs[trailNum].animation.Blend(anim_b, weight_b, 0.0f);
			
			yield return new WaitForEndOfFrame();
			
			// Enable the trail segments in order...
			for (int i = endTrailNum; i >= startTrailNum; i--)
			{
				this.nukeTrailObjs[trailNum].SetTrailNumEnabled(i, true);
				yield return new WaitForSeconds(singleDelay);
			}
			
			this.nukeTrailObjs[trailNum].TriggerExplosionFX(largeExplosion);
			
			// Disable the trail segments in order...
			for (int i = endTrailNum; i >= startTrailNum; i--)
			{
				this.nukeTrailObjs[trailNum].SetTrailNumEnabled(i, false);
				yield return new WaitForSeconds(singleDelay);
			}
			
			// Frees the slot only after the last segment is cleared.
			this.nukeTrailObjs[trailNum].isBusy = false;
		}
		
		else
		{
			Debug.Log("Too many nuke trails active, cannot start a new trail");
		}
	}
	
	
	public void ActivateRedFx(int damage)
	{
		DoColorFlash(Color.red, damage);
	}
	
	
	public void PunchScale(int damage)
	{
	}
	
	
	/// <summary>
	/// Tweens the color back to the resting grey over 0.65 s.
	/// </summary>
	public void ResetGlobeColor()
	{
		if (this.isFlashing == true)
		{
			iTween.Stop(this.gameObject);
		}
		
		this.isFlashing = true;
		Hashtable hash = iTween.Hash("from", this.globeObj.renderer.material.GetColor("_Color"), "to", this.originalColor, "time", 0.65f, 
			"delay", 0.0f, "easeType", "easeOutQuart", "onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, hash);
	}
	
	
	/// <summary>
	/// Sends one tween to the flash color, then a second one back to the resting grey. The second
	/// is delayed by the first's duration so it begins as the first ends. Damage 0 gives 0.5 s in
	/// and 1.5 s back.
	/// </summary>
	private void DoColorFlash(Color targetColor, int damage)
	{
		if (this.isFlashing == true)
		{
			// Stops all color tweens on this object, including a reveal or hide fade, before
			// starting the new flash.
			iTween.Stop(this.gameObject);
		}
		
		this.isFlashing = true;
		
		// Worked numbers: damage 20 flashes in 1 s and fades back over 3 s.
		float duration = 0.5f + damage * 0.025f;
		
		Hashtable hash = iTween.Hash("from", this.globeObj.renderer.material.GetColor("_Color"), "to", targetColor, "time", duration, 
			"delay", 0.0f, "easeType", "easeOutQuart", "onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, hash);
		hash = iTween.Hash("from", targetColor, "to", this.originalColor, "time", duration * 3, 
			"delay", duration, "easeType", "easeOutQuart", "onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, hash);
	}
	
	
	private void ColorUpdate(Color newValue)
	{
		if (this.globeObj != null && this.globeObj.renderer != null)
		{
			this.globeObj.renderer.material.SetColor("_Color", newValue);
		}
	}
	
	
	/// <summary>
	/// Clears isFlashing so the next flash does not call iTween.Stop first.
	/// </summary>
	private void ColorUpdate_Complete()
	{
		this.isFlashing = false;
	}
}
