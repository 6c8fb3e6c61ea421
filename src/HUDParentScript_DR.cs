/*
 * Runs the HUD's per-frame work in LateUpdate: it passes the first touch to objects on the
 * "Clickable" layer, measures a clamped real-time frame delta, counts frames per second, and ages
 * a pool of floating texts. Start fills the pool with six slots arranged as a ring.
 * AddFloatingText reuses the next slot, and the SetLastFloatingText calls then adjust only that
 * slot. Those calls must come after AddFloatingText and take effect only while the slot's lifetime
 * is above zero. GetTimeDelta hands the real-time delta to other scripts, so it is unaffected by
 * Time.timeScale.
 */
using UnityEngine;

public class HUDParentScript_DR : BaseObjectScript
{
	//UI objects
	public GameObject textMeshPrefab;
	protected float lastRealTime = 0.0f;
	/// <summary>
	/// Starts at 1.0 until Start runs. From the first LateUpdate on, it always lies between 0.0133
	/// and 0.1.
	/// </summary>
	protected float timeDelta = 1.0f;

	/// <summary>
	/// Pool size. AddFloatingText wraps at this count, so a seventh text overwrites the oldest
	/// slot.
	/// </summary>
	int maxFloatingTexts = 6;
	FloatingTextInfo[] floatingTextInfos;
	/// <summary>
	/// Index of the slot filled most recently. AddFloatingText increments it before use, so the
	/// first text goes into slot 1 and slot 0 is filled sixth.
	/// </summary>
	int lastFloatingTextPos = 0;

	protected Rect tempRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);

	//Resolutions
	protected float screenWidthMod = Screen.width;
	/// <summary>
	/// Both values are read from Screen when the object is constructed; Start replaces them with a
	/// 3:2 box.
	/// </summary>
	protected float screenHeightMod = Screen.height;
	/// <summary>
	/// Start sets this when the screen is wider than 600 pixels. Nothing here sets it back to
	/// false.
	/// </summary>
	protected bool isLargeResolution;

	//Debug
	protected int fps;
	/// <summary>
	/// Frames counted in the current window, and the time accumulated toward that window's
	/// one-second limit.
	/// </summary>
	private int fpsCounter;
	private float fpsTimer;

	public bool drawDebug = false;
	protected bool drawDebugWindow = false;

	//Input handling
	private GameObject lastInputObject;

	//Debug text fields
	private tk2dTextMesh fpsObj;

	public HUDParentScript_DR()
	{
	}

	public int GetFPS()
	{
		return fps;
	}

	public float GetTimeDelta()
	{
		return timeDelta;
	}

	protected override void Start()
	{
		useGUILayout = false;

		// Seeds the real-time clock so the first LateUpdate measures from Start instead of from
		// zero.
		timeDelta = Time.deltaTime;
		lastRealTime = Time.realtimeSinceStartup;

		Debug.Log ("screenWidthMod: " + screenWidthMod + ",  screenHeightMod: " + screenHeightMod);

		int i = 0;

		//Floating text setup
		floatingTextInfos = new FloatingTextInfo[maxFloatingTexts];

		//Create instances of the pooled text
		for ( i = 0; i < maxFloatingTexts; i++)
		{
			// Each slot is initialised from the prefab together with its own index.
			floatingTextInfos[i].Init(textMeshPrefab, i);
		}

		if ( Screen.width > 600 )
		{
			isLargeResolution = true;
		}

		// Fits a 3:2 area inside the screen. At 1920x1080, 1920 > 1620, so the area is 1620x1080.
		// At 1024x768, 1024 < 1152, so the area is 1024x683.
		if ( Screen.width > Screen.height * 1.5f )
		{
			screenWidthMod = Screen.height * 1.5f;
			screenHeightMod = Screen.height;
		}
		else
		{
			screenWidthMod = Screen.width;
			screenHeightMod = Screen.width * 0.667f;
		}
	}

	protected virtual void LateUpdate()
	{
		CheckInput();

		// Uses real time, so it keeps running when Time.timeScale is 0. A 5 ms frame is clamped up
		// to 0.0133, and a 2 s stall is clamped down to 0.1, so texts never jump far after a
		// hitch.
		timeDelta = Time.realtimeSinceStartup - lastRealTime;
        timeDelta = Mathf.Clamp(timeDelta, 0.0133f, 0.1f);
		lastRealTime = Time.realtimeSinceStartup;

		// Unlike timeDelta, this accumulates the scaled Time.deltaTime. At a time scale of 0.5,
		// the window therefore spans two real seconds.
		fpsTimer += Time.deltaTime;
		fpsCounter++;
		// When the window closes, the time beyond 1.0 is discarded rather than carried into the
		// next window.
		if (fpsTimer > 1.0f)
		{
			fps = fpsCounter;
			fpsTimer = 0;
			fpsCounter = 0;
		}

		UpdateFloatingText();
	}

	private void CheckInput()
	{
		//Check touch input
		RaycastHit hitInfo = new RaycastHit();
		int clickableLayer = LayerMask.NameToLayer( "Clickable" );
		// Bit mask for the raycast, so only colliders on the Clickable layer can be hit.
		int mask = ( 1 << clickableLayer );
		// Stays NONE for any touch phase not handled below.
		int inputState = (int)InputEnum.NONE;
		bool gotInput = false;
		Vector2 newPos = new Vector2( 0.0f, 0.0f );

		// Only the first touch is read; mouse input is not read.
		if ( Input.touchCount > 0)
		{
			gotInput = true;
			newPos = Input.touches[0].position;

			//Begun, or held down
			if ( Input.touches[0].phase == TouchPhase.Began )
			{
				inputState = (int)InputEnum.NEWLYDOWN;
			}
			else if ( Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary )
			{
				inputState = (int)InputEnum.HELD;
			}
			//Canceled or ended
			else if ( Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended )
			{
				inputState = (int)InputEnum.NEWLYUP;
			}
		}

		//Clicks the object
		bool hitObject = false;
		if ( gotInput )
		{
			// Casts the ray through the HUD camera, so it hits HUD objects and not scene objects.
			Ray r = theCameraScript.cam_hudObj.camera.ScreenPointToRay(newPos);
			if ( Physics.Raycast( r, out hitInfo, Mathf.Infinity, mask ) )
			{
				if (hitInfo.transform)
				{
					// The hit object receives the current phase. If a different object was touched
					// last frame, that object is sent NONE so it can drop its held or hover state.
					ComputeClickableInput( hitInfo.transform.gameObject, inputState );

					if ( lastInputObject != null && lastInputObject.GetInstanceID() != hitInfo.transform.gameObject.GetInstanceID() )
					{
						Clickable lastClickableObj = lastInputObject.GetComponent<Clickable>();
						lastClickableObj.ComputeInput((int)InputEnum.NONE);
					}
					lastInputObject = hitInfo.transform.gameObject;
				}
				hitObject = true;
			}
		}

		// When there is no touch or no hit, the last touched object is released once and then
		// forgotten.
		if ( !hitObject )
		{
			if ( lastInputObject != null )
			{
				Clickable lastClickableObj = lastInputObject.GetComponent<Clickable>();
				lastClickableObj.ComputeInput((int)InputEnum.NONE);
				lastInputObject = null;
			}
		}
	}

    void ComputeClickableInput( GameObject obj, int inputState )
    {
        Clickable clickableObj = obj.GetComponent<Clickable>();
        clickableObj.ComputeInput(inputState);
    }

	void UpdateFloatingText()
	{
		for (int i=0; i < maxFloatingTexts; i++)
		{
			// Slots with a lifetime of zero or less are idle; they are skipped and get no Commit.
			if ( floatingTextInfos[i].lifetime > 0.0f )
			{
				floatingTextInfos[i].lifetime -= timeDelta;
				// An expired text is blanked and parked far off screen. If the lifetime lands
				// exactly on 0, the else branch runs instead with fade 0, and the slot then goes
				// idle without being parked.
				if ( floatingTextInfos[i].lifetime < 0.0f )
				{
					floatingTextInfos[i].textMesh.text = string.Empty;
					floatingTextInfos[i].textMesh.transform.position = new Vector3(-200.0f, -2000.0f, theCameraScript.camera.transform.position.z + 5.0f);
				}
				else
				{
					// The fade is capped at 0.95, so alpha stays at that cap for the first half of
					// the lifetime. For example, with a maximum of 2 and 0.5 remaining, 0.5/2*2
					// gives alpha 0.5.
					float fade = floatingTextInfos[i].lifetime / floatingTextInfos[i].lifetimeMax * 2.0f;
					fade = Mathf.Clamp(fade, 0.0f, 0.95f);

					Color tempColor = floatingTextInfos[i].textMesh.color;
					tempColor.a = fade;
					floatingTextInfos[i].textMesh.color = tempColor;

					tempColor = floatingTextInfos[i].textMesh.color2;
					tempColor.a = fade;
					floatingTextInfos[i].textMesh.color2 = tempColor;
					floatingTextInfos[i].textMesh.textureGradient = 0;

					// A text only drifts by textSpeed when no iTween move was started for it.
					if ( !floatingTextInfos[i].moveToActive )
					{
						Vector3 newPos = floatingTextInfos[i].textMesh.transform.position;
						newPos.x += timeDelta * floatingTextInfos[i].textSpeed.x;
						newPos.y += timeDelta * floatingTextInfos[i].textSpeed.y;
						floatingTextInfos[i].textMesh.transform.position = newPos;
					}
				}
				floatingTextInfos[i].textMesh.Commit();
			}
		}
	}

	void ColorUpdate_AdditiveMesh(Vector3 newPos, int arrayItem)
	{
		floatingTextInfos[arrayItem].textMesh.transform.position = newPos;
	}

	public void AddFloatingText(string theText, Vector3 pos, int rot, float scale)
	{
		// The index is incremented and then wrapped, so it always stays within 0 to 5.
		lastFloatingTextPos++;
		if ( lastFloatingTextPos >= maxFloatingTexts )
		{
			lastFloatingTextPos = 0;
		}
		floatingTextInfos[lastFloatingTextPos].textMesh.text = theText;
		floatingTextInfos[lastFloatingTextPos].lifetime = floatingTextInfos[lastFloatingTextPos].lifetimeMax;
		// A move given to the slot's earlier text ends with it, so the new text drifts by its speed.
		iTween.Stop( floatingTextInfos[lastFloatingTextPos].textMesh.gameObject );
		floatingTextInfos[lastFloatingTextPos].moveToActive = false;
		// Places the text one unit further along z than the HUD camera, which keeps it in front of
		// that camera's view.
		pos.z = theCameraScript.cam_hudObj.transform.position.z + 1.0f;
		floatingTextInfos[lastFloatingTextPos].textMesh.transform.position = new Vector3(pos.x, pos.y, pos.z);

		// Resetting the rotation first makes rot an absolute angle about z, instead of being added
		// to the slot's previous rotation.
		floatingTextInfos[lastFloatingTextPos].textMesh.transform.localRotation = Quaternion.identity;
		floatingTextInfos[lastFloatingTextPos].textMesh.transform.Rotate( Vector3.forward, rot );

		floatingTextInfos[lastFloatingTextPos].textMesh.scale = new Vector3( scale, scale, scale );
		floatingTextInfos[lastFloatingTextPos].textMesh.Commit();
	}

	public void SetLastFloatingTextLifetime( float newLifetime )
	{
		// Each SetLastFloatingText method does nothing if the most recent text has already
		// expired.
		if ( floatingTextInfos[lastFloatingTextPos].lifetime > 0.0f )
		{
			floatingTextInfos[lastFloatingTextPos].lifetime = newLifetime;
		}
	}

	public void SetLastFloatingTextGradients( Color gradientA, Color gradientB )
	{
		if ( floatingTextInfos[lastFloatingTextPos].lifetime > 0.0f )
		{
			floatingTextInfos[lastFloatingTextPos].textMesh.color = gradientA;
			floatingTextInfos[lastFloatingTextPos].textMesh.color2 = gradientB;
            floatingTextInfos[lastFloatingTextPos].textMesh.Commit();
        }
	}

	public void SetLastFloatingTextSpeed( Vector2 vec )
	{
		if ( floatingTextInfos[lastFloatingTextPos].lifetime > 0.0f )
		{
			floatingTextInfos[lastFloatingTextPos].textSpeed = vec;
		}
	}

	public void SetLastFloatingTextMoveTo( Vector3 targetPos, float time )
	{
		if ( floatingTextInfos[lastFloatingTextPos].lifetime > 0.0f )
		{
			// After this call, UpdateFloatingText stops applying textSpeed, and iTween alone moves
			// the text until the slot is reused.
			iTween.MoveTo( floatingTextInfos[lastFloatingTextPos].textMesh.gameObject, iTween.Hash ( "x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "easeType", "easeOutSine", "time", time));

			floatingTextInfos[lastFloatingTextPos].moveToActive = true;
		}
	}

	public void SetLastFloatingTextPunchRotation( float rotAmount, float time )
	{
		if ( floatingTextInfos[lastFloatingTextPos].lifetime > 0.0f )
		{
			// Shakes the text about the z axis by rotAmount degrees.
			iTween.PunchRotation( floatingTextInfos[lastFloatingTextPos].textMesh.gameObject, new Vector3(0.0f, 0.0f, rotAmount), time);
		}
	}

    public void AddSystemMessage(string message)
    {
    }

    public void AddSystemMessageWithOptions(string message, int posY, float timer)
    {
    }

    protected void DrawSystemMessage()
    {
    }

	protected virtual void DrawDebug()
	{
		//FPS counter
		if ( fpsObj == null )
		{
			// Built lazily on the first call. Later calls only refresh the number.
			GameObject textObj = GameObject.Instantiate(textMeshPrefab) as GameObject;
			textObj.name = "fpsObj";

			fpsObj = textObj.GetComponent<tk2dTextMesh>();
			fpsObj.text = string.Empty;
			fpsObj.useGradient = true;
			fpsObj.textureGradient = 0;
			fpsObj.color = Color.white;
			fpsObj.color2 = Color.cyan;
			fpsObj.transform.position = new Vector3( -2.6f, 4.9f, theCameraScript.cam_hudObj.transform.position.z + 0.5f );
			fpsObj.scale = new Vector3( 0.6f, 0.6f, 1.0f );

			// Slides the counter in from x = -3.5 after a 0.5 s delay.
			iTween.MoveFrom ( fpsObj.gameObject, iTween.Hash ( "x", -3.5f, "easeType", "easeOutSine", "delay", 0.5, "time", 0.5f));
		}

		fpsObj.text = string.Empty + fps;
		fpsObj.Commit();
	}

    /// <summary>
    /// The base version has only a default case, so it returns false for every object.
    /// </summary>
    public virtual bool ComputeClickableActivation(GameObject obj)
    {
        bool isActivated = false;
		switch( obj.name )
		{
		default:
			break;
		}
		return isActivated;
	}

	public virtual void ActivateHover( GameObject obj, bool enabled )
	{
		switch ( obj.name )
		{
		default:
			break;
		}
	}
}
