using UnityEngine;

/// <summary>
/// Demo resources/controls.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController: MonoBehaviour
{
	
	private float spinSpeed = 0.0f; // in degrees/second
	
	void  Update()
	{
		// degrees/sec * seconds -> change in angle
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void  SpinLeft()
	{
		// 360/90 gives 4 degrees per second, so one full turn takes 90 seconds.
		spinSpeed = 360.0f / 90;
	}
	
	void  SpinRight()
	{
		// A negative speed turns the other way about the up axis.
		spinSpeed = -360.0f / 90;
	}
	
	void  StopSpinning()
	{
		spinSpeed = 0.0f;
	}
}
