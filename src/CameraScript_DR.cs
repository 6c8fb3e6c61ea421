/*
 * Keeps a main orthographic camera and its HUD, monitor and two screen-blocker cameras in step. On
 * start it widens the orthographic size frame by frame until the board corner marker fits on
 * screen, then asks the board to place its skills. Monitor zoom requests store a target size that
 * a two-second iTween value tween applies to the monitor camera. The tween's completion snaps the
 * camera to that size and hides the monitor when the target is very small. Screen shake is a time
 * and force pair set from outside and applied in LateUpdate as random offsets around the position
 * recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class CameraScript_DR : CameraParentScript
{	
	public GameObject cam_hudObj;
	public GameObject cam_monitorObj;
	public GameObject cam_screenBlockerObj_left;
	public GameObject cam_screenBlockerObj_right;
	
	/// <summary>
	/// Becomes true once SetupOrthographicSize has measured a fitted size, and from then on
	/// ShowMonitor uses that measured size instead of the 5.12 default.
	/// </summary>
	bool useModifiedOrthoVal = false;
	float modifiedOrthoSizeForAndroidDevices = 5.12f;
	
	/// <summary>
	/// Rest position captured in Start; shake offsets are added to it, and the camera returns to it
	/// when the shake runs out.
	/// </summary>
	private Vector3 startingCameraPos = new Vector3(0,0,0);
	
	/// <summary>
	/// time is the seconds of shake left and counts down in LateUpdate; force is the largest offset
	/// applied.
	/// </summary>
	private struct ScreenShake
	{
		public float time;
		public float force;
		public float currentAmount;

		public void ClearInfo()
		{
			time = 0;
			force = 0;
			currentAmount = 0;
		}
		public void ComputeForce()
		{
			// The clamp fades the shake only in its final second: with time 0.5 and force 0.2 the
			// offset falls within ±0.1, while any time of 1 or more gives the full ±force.
			float scale = Mathf.Clamp(time, -1, 1);
			currentAmount = Random.Range(-1f, 1f) * force * scale;
		}
	}
	
	ScreenShake shake;
	
	IEnumerator SetupOrthographicSize()
	{
		// Polls once per frame end until a board script reference exists, because the sizing below
		// reads the board's corner marker.
		yield return new WaitForEndOfFrame();
		while(theBoardScript == null)
		{
			yield return new WaitForEndOfFrame();
		}
		
		// While the marker's screen x is past the right edge, the size grows by 0.015 per frame,
		// capped at 5.9 (from 5.12 that is at most about 52 frames). The other four cameras are
		// given the same size each step so their layers stay aligned.
		if(theBoardScript != null && theBoardScript.marker_boardCorner != null && theBoardScript.marker_boardCorner.renderer != null)
		{
			//This is our ideal ortho size
			while(camera.WorldToScreenPoint(theBoardScript.marker_boardCorner.transform.position).x > Screen.width  && camera.orthographicSize < 5.9f)
			{
				camera.orthographicSize += 0.015f;
				cam_hudObj.camera.orthographicSize = camera.orthographicSize;
				cam_monitorObj.camera.orthographicSize = camera.orthographicSize;
				cam_screenBlockerObj_left.camera.orthographicSize = camera.orthographicSize;
				cam_screenBlockerObj_right.camera.orthographicSize = camera.orthographicSize;
				yield return new WaitForEndOfFrame();
			}
			// Records the resulting size even if the loop never ran because the marker was already
			// on screen.
			useModifiedOrthoVal = true;
			modifiedOrthoSizeForAndroidDevices = camera.orthographicSize;
		}
		// Runs after the sizing loop ends, and also when the marker checks fail, so skills are
		// placed once the camera size has settled.
		theBoardScript.SetSkillPosition();
		
		yield return null;
	}
	
	void SetBlackBorders_TopBottom()
	{
		// An aspect below 0.66 (for example 640x1136, about 0.56) is a tall screen, so both
		// blocker cameras are enabled to cover the area beyond the board's top corner.
		float screenAspect = (float)Screen.width / Screen.height;
		if(screenAspect < 0.66f)
		{
			cam_screenBlockerObj_left.camera.enabled = true;
			cam_screenBlockerObj_right.camera.enabled = true;
			//Figure out how much of the screen we need to cut off
			float topY = camera.WorldToScreenPoint(theBoardScript.marker_boardCorner.transform.position).y;
			// Fraction of screen height above the corner: a corner at y 900 on a 1136-pixel screen
			// gives (1136-900)/1136 ≈ 0.21. The left blocker keeps its y and takes that height,
			// and the right blocker is moved to the top at y = 1 - 0.21.
			float heightAmount = (Screen.height - topY) / Screen.height;
			 
			Rect theRect = cam_screenBlockerObj_left.camera.rect;
			theRect.height = heightAmount;
			cam_screenBlockerObj_left.camera.rect = theRect;
			
			theRect.y = 1-heightAmount;
			cam_screenBlockerObj_right.camera.rect = theRect;
		}
	}
	
	protected override void Start()
	{		
		//Call our base function
		base.Start();
		
		SetCamerasEnabled(true);
		// The monitor camera starts visible, so the first HideMonitor call shrinks it from its
		// current size.
		cam_monitorObj.camera.enabled = true;
		
		startingCameraPos = transform.position;
		
		shake.ClearInfo();
		
		StartCoroutine("SetupOrthographicSize");
		
		//Allow autorotation between the two portrait orientations only
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
	}
	
	protected virtual void LateUpdate()
	{
		// Shake applies only while time is positive. On the frame time drops below zero, the state
		// is cleared and the camera snaps back to its rest position.
		if(shake.time > 0f)
		{
			shake.time -= Time.deltaTime;
			
			if(shake.time < 0f)
			{
				shake.time = 0f;
				shake.force = 0f;
				shake.currentAmount = 0f;
				transform.position = startingCameraPos;
			}
			else
			{	
				//For X
				shake.ComputeForce();
				// Two separate random draws give X and Y independent offsets. The Y assignment
				// keeps the X set here and resets Z to the rest value.
				transform.position = new Vector3(startingCameraPos.x + shake.currentAmount, startingCameraPos.y, startingCameraPos.z);
				//For Y
				shake.ComputeForce();
				transform.position  = new Vector3(transform.position.x, startingCameraPos.y + shake.currentAmount, startingCameraPos.z);
			}
		}
	}
	
	/// <summary>
	/// Shared between the zoom requests, which set it, the tween built in SetupMonitorUpdate, which
	/// ends at it, and MonitorUpdateComplete, which snaps to it.
	/// </summary>
	float targetOrtho = 0f;
	public void ShowMonitor()
	{
		if(useModifiedOrthoVal)
		{
			targetOrtho = modifiedOrthoSizeForAndroidDevices;
		}
		else
		{
			targetOrtho = 5.12f;
		}
		
		cam_monitorObj.camera.enabled = true;
		SetupMonitorUpdate();
	}
	
	public void ZoomInForStatsScreen()
	{
		targetOrtho = 4.5f;
		SetupMonitorUpdate();
	}
	
	public void ZoomOutOfStatsScreen()
	{
		targetOrtho = 5.12f;
		SetupMonitorUpdate();
	}
	
	public void HideMonitor()
	{
		targetOrtho = 0.7f;
		SetupMonitorUpdate();
	}
	
	void SetupMonitorUpdate()
	{
		//Stop all running tweens
		iTween.Stop(gameObject);
		// Stopping this object's tweens first means a new request replaces a running zoom instead
		// of competing with it. The tween runs from the monitor's current size to targetOrtho over
		// 2 seconds, calls MonitorUpdate on each step and MonitorUpdateComplete at the end.
		Hashtable args = iTween.Hash("from", cam_monitorObj.camera.orthographicSize, "to", targetOrtho, "time", 2.0f, "easeType", "easeInOutQuad", "onupdate", "MonitorUpdate", "oncomplete", "MonitorUpdateComplete");
		iTween.ValueTo(gameObject, args);
	}
	
	void MonitorUpdate(float newValue)
	{
		cam_monitorObj.camera.orthographicSize = newValue;
		// Blockers show only while the monitor size is above 5.12, for example while zooming
		// toward a larger fitted size.
		if(newValue > 5.12)
		{
			cam_screenBlockerObj_left.camera.enabled = true;
			cam_screenBlockerObj_right.camera.enabled = true;
		}
		else
		{
			cam_screenBlockerObj_left.camera.enabled = false;
			cam_screenBlockerObj_right.camera.enabled = false;
		}
	}
	
	void MonitorUpdateComplete()
	{
		// Of the fixed targets (5.12, 4.5, 0.7), only HideMonitor's 0.7 is below 0.8, so only a
		// hide turns the monitor camera off.
		if(targetOrtho < 0.8)
		{
			cam_monitorObj.camera.enabled = false;
		}
		cam_monitorObj.camera.orthographicSize = targetOrtho;
	}
	
	public void SetHudEnabled(bool isEnabled)
	{
		cam_hudObj.camera.enabled = isEnabled;
	}
	
	public void SetCamerasEnabled(bool isEnabled)
	{
	}
	
	/// <summary>
	/// A new call overwrites the remaining time and force rather than adding to them. A time above
	/// 1 second shakes at full force until its last second.
	/// </summary>
	public void SetCameraShake(float theTime, float theForce)
	{
		shake.time = theTime;
		shake.force = theForce;
	}
	
	public override void ResetObject()
	{
		base.ResetObject();
		// Clearing the shake stops LateUpdate from moving the camera.
		shake.ClearInfo();
	}
}
