/*
 * Poolable effect sprite for tile and skill visuals. An activate method enables the object, sets
 * the sprite and colour through miscFuncs, and starts iTween moves. The move's MoveToComplete
 * callback calls DeactivateFx, which stops tweens, parks the object far away at zero scale, hides
 * it and deactivates it. The attack variant only sets isAttack before using the same path, and the
 * giant skill effect flies to a centre point, holds, then flies to its target while growing and
 * shrinking.
 */
using UnityEngine;
using System.Collections;

public class FxScript_DR : BaseObjectScript
{
	public tk2dSprite sprite;
	
	private int type;
	private bool isAttack = false;
	
	void Awake()
	{
		iTween.Init(gameObject);
	}
	
	public void DeactivateFx()
	{
		iTween.Stop(gameObject);
		// Parking far away at zero scale means a reactivated effect shows nothing until its new
		// position and scale are set.
		transform.position = new Vector3(2000,-2000,2000);
		sprite.scale = new Vector3(0,0,0);
		sprite.renderer.enabled = false;
		isAttack = false;
		gameObject.SetActive(false);
	}
	
	public void ActivateFx_Attack(Vector3 startingPos, Vector3 targetPos, int newType, Vector3 startScale, Vector3 endScale, float time, float delay)
	{
		isAttack = true;
		ActivateFx(startingPos, targetPos, newType, startScale, endScale, time, delay);
	}
	
	public void ActivateFx(Vector3 startingPos, Vector3 targetPos, int newType, Vector3 startScale, Vector3 endScale, float time, float delay)
	{
		gameObject.SetActive(true);
		
		// With a parent, depth matches the parent's z; without one, it is the given z minus 0.1.
		if(transform.parent != null)
		{
			startingPos.z = transform.parent.position.z;
		}
		else
		{
			startingPos.z -= 0.1f;
		}
		
		// The target shares the start depth, so the move stays in one plane.
		targetPos.z = startingPos.z;
		transform.position = startingPos;
		sprite.renderer.enabled = true;
		type = newType;
		sprite.spriteId = miscFuncs.GetSpriteIDForTileType(type);
		sprite.color = miscFuncs.GetColorForTileType(type);
		
		
		//Move and scale
		if(isAttack)
		{
			//This is an attack, so let's move it fast and far and with an easeInSine
			Vector3 attackStartPos = startingPos;
			
			//Bump up its start pos by a little bit... (makes it look more natural)
			attackStartPos.y += (theBoardScript.GetTileWidth() * 0.6f);
			// Attacks start 0.6 tile widths above the given point; with a tile width of 1, that is
			// 0.6 units higher.
			transform.position = attackStartPos;
			
			// Missiles use easeInSine; other tile types pick one of two in-out curves at random.
			string easeType = "easeInSine";
			
			if(newType != (int)tileTypeEnum.MISSILE)
			{	
				if(Random.value > 0.5f)
				{
					easeType = "easeInOutSine";
				}
				else
				{
					easeType = "easeInOutQuad";
				}
			}
			
			iTween.MoveTo(gameObject, iTween.Hash("x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "easeType", easeType, "time", time, "delay", delay, "oncomplete", "MoveToComplete"));
		}
		else
		{
			Vector3 diffVal = startingPos - targetPos;
			diffVal *= 1.1f;
			diffVal += targetPos;
			
			iTween.MoveTo(gameObject, iTween.Hash("x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "easeType", "easeInOutSine", "time", time, "delay", delay, "oncomplete", "MoveToComplete"));
		}
		
		// The scale tween is started by a coroutine so it begins only once the move's delay has
		// passed.
		StartCoroutine(DelayedScale(startScale, endScale, time, delay));
	}
	
	public void ActivateGiantSkillFx(Vector3 startingPos, Vector3 centerDelayPos, Vector3 targetPos, int newType, float largeScaleVal, float inTime, float outTime, float centerScreenDelay)
	{
		gameObject.SetActive(true);
		
		if(transform.parent != null)
		{
			startingPos.z = transform.parent.position.z;
		}
		else
		{
			startingPos.z -= 0.1f;
		}
		
		targetPos.z = startingPos.z;
		sprite.renderer.enabled = true;
		type = newType;
		sprite.spriteId = miscFuncs.GetSpriteIDForSkillType(type);
		sprite.color = miscFuncs.GetColorForSkillType(type);
		
		//Scaling - tween that doesn't require iTween.Stop()
		Vector3 bigScale = new Vector3(largeScaleVal, largeScaleVal, 1);
		// Grows from the current scale to largeScaleVal over inTime. The second tween shrinks back
		// to the scale read here, starting after inTime plus the hold. For example, inTime 0.5,
		// hold 1 and outTime 0.4 give growth from 0 to 0.5 s, a hold until 1.5 s, and a shrink and
		// outbound move from 1.5 to 1.9 s.
		Hashtable ht = iTween.Hash("from",sprite.scale,"to",bigScale, "time", inTime , "easeType", "easeOutCubic",	"onupdate", "ScaleUpdate");
		iTween.ValueTo(gameObject, ht);
		ht = iTween.Hash("from",bigScale,"to",sprite.scale, "time", outTime, "delay", inTime + centerScreenDelay , "easeType", "easeInQuad",	"onupdate", "ScaleUpdate");
		iTween.ValueTo(gameObject, ht);
		//Done with scaling
		
		transform.position = startingPos;
		iTween.MoveTo(gameObject, iTween.Hash("x", centerDelayPos.x, "y", centerDelayPos.y, "z", centerDelayPos.z, "time", inTime, "easeType", "easeOutCubic"));
		// Only this outbound leg has a completion callback, so deactivation happens after the
		// second move and not at the centre point.
		iTween.MoveTo(gameObject, iTween.Hash("x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "time", outTime, "delay", inTime + centerScreenDelay, "easeType", "easeInCubic", "oncomplete", "MoveToComplete"));
	}
	
	/// <summary>
	/// Waits out the delay, snaps the sprite to startScale, then tweens it to endScale over the
	/// same time as the move.
	/// </summary>
	IEnumerator DelayedScale(Vector3 startScale, Vector3 endScale, float time, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		sprite.scale = startScale;
		Hashtable ht = iTween.Hash("from",sprite.scale,"to",endScale, "time", time, "delay", 0f, "easeType", "easeInOutCubic",	"onupdate", "ScaleUpdate");
		iTween.ValueTo(gameObject, ht);		
	}
	
	/// <summary>
	/// Four 0.15 s colour tweens delayed by 0, 0.15, 0.30 and 0.45 s give two white flashes in 0.6
	/// s, each returning to the colour read when the method was called.
	/// </summary>
	void DoWhiteFlash()
	{
		Color whiteFlashColor = new Color(1f, 1f, 1f, 1f);
		float timeVal = 0.15f;
		Hashtable ht = iTween.Hash("from",sprite.color,"to",whiteFlashColor, "time", timeVal, "delay", 0f, "easeType", "easeInOutSine",	"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, ht);
		ht = iTween.Hash("from",whiteFlashColor,"to",sprite.color, "time", timeVal, "delay", timeVal, "easeType", "easeInOutSine",	"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, ht);

		ht = iTween.Hash("from",sprite.color,"to",whiteFlashColor, "time", timeVal, "delay", timeVal * 2, "easeType", "easeInOutSine",	"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, ht);
		ht = iTween.Hash("from",whiteFlashColor,"to",sprite.color, "time", timeVal, "delay", timeVal * 3, "easeType", "easeInOutSine",	"onupdate", "ColorUpdate");
		iTween.ValueTo(gameObject, ht);

	}
	
	/// <summary>
	/// Called by name from iTween's onupdate with each interpolated value.
	/// </summary>
	void ColorUpdate(Color newValue)
	{
		sprite.color = newValue;
	}
	
	void ScaleUpdate(Vector3 newValue)
	{
		sprite.scale = newValue;
	}
	
	void MoveToComplete()
	{
		DeactivateFx();
	}
}
