/*
 * Plays a one-shot sound at a randomized pitch and starts particle emission once the object
 * starts, using the sound settings from theMainScript, and draws its damage radius in the editor.
 */
using UnityEngine;

public class SquibScript : BaseObjectScript
{
	override protected void Start()
	{
		base.Start();
		
		if (numPlayerTouches == 0)
			numPlayerTouches = 0;
		
		ActivateSquib();
	}
	
	void MyDestructor()
	{

	}
	
	void ActivateSquib()
	{
		if (playSound && audio && theMainScript.GetSoundEnabled())
		{
			audio.volume = theMainScript.GetSoundVolume();
			// For example, with randomPitchAmount 0.1 the pitch falls between 0.9 and 1.1.
			audio.pitch = 1.0f + Random.Range(-randomPitchAmount, randomPitchAmount);
			audio.PlayOneShot(audio.clip);
		}
		
		if (emitParticles && particleEmitter)
			particleEmitter.emit = true;
	}
	
	void SetSoundEnabled(bool isEnabled)
	{
		playSound = isEnabled;
		audio.Stop();
	}
	
	void OnDrawGizmos()
	{
		// Only squibs with positive damage show a sphere.
		if (damage > 0.0f)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere (transform.position, damageRadius);
		}
	}
	
	public float randomPitchAmount;
	
	public bool usePlayerVelocityX;
	public float lifetime = 2.0f;
	public bool playSound = true;
	public bool emitParticles = true;
	public float playerVelocityPercent = 0.8f;
	public float damage;
	public float damageRadius;
	int numPlayerTouches;
}
