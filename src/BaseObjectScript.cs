/*
 * Gives every derived game script shared static references to the main scene scripts, filled
 * lazily the first time any subclass runs Start. Each lookup is skipped once its field is set, so
 * later objects reuse the first result. A missing object or component leaves the field null, and
 * the next Start call tries that lookup again. A subclass that overrides Start has to call
 * base.Start for its own Start to fill these references.
 */
using UnityEngine;

public class BaseObjectScript : MonoBehaviour
{
	// Reference to player script
	protected static PlayerScript_DR thePlayerScript = null;
	
	// Reference to opponent script
	protected static OpponentScript_DR theOpponentScript = null;
	
	// Reference to camera script
	protected static CameraScript_DR theCameraScript = null;
	
    // Reference to Hud script
    protected static HUDScript_DR theHudScript = null;
    
    // Reference to main script
    protected static MainScript_DR theMainScript = null;
    
    // Reference to objects controller
    protected static ObjectsController_DR theObjectsControllerScript = null;
    
    // Reference to board
    protected static BoardScript theBoardScript = null;
  	
    // Reference to misc functions
    protected static MiscFunctionsScript_DR miscFuncs = null;
	
	// Reference to achievement objects/scripts
	protected static GameObject AchievementObj = null;
	protected static GameObject LeaderboardObj = null;
	/// <summary>
	/// Both scripts are found by object name in Start rather than by tag.
	/// </summary>
	protected static AchievementClass theAchievementScript = null;
	protected static LeaderboardClass theLeaderboardScript = null;

    // Use this for initialization
    virtual protected void Start()
    {
        // One scratch variable, reused by every lookup below.
        GameObject objTemp;

        // The fields are static, so this check makes one scene search serve all instances.
        if (thePlayerScript == null)
        {
            objTemp = GameObject.FindWithTag("Player");

            // FindWithTag returns null when no active object carries the tag. GetComponent can
            // still give null if that object lacks the component.
            if (objTemp != null)
            {
                thePlayerScript = objTemp.GetComponent<PlayerScript_DR>();
            }
        }

        if (theOpponentScript == null)
        {
            objTemp = GameObject.FindWithTag("Opponent");

            if (objTemp != null)
            {
                theOpponentScript = objTemp.GetComponent<OpponentScript_DR>();
            }
        }

        if (theMainScript == null)
        {
            objTemp = GameObject.FindWithTag("MainGameObj");

            if (objTemp != null)
            {
                theMainScript = objTemp.GetComponent<MainScript_DR>();
            }
        }

        if (theCameraScript == null)
        {
            objTemp = GameObject.FindWithTag("MainCamera");

            if (objTemp != null)
            {
                theCameraScript = objTemp.GetComponent<CameraScript_DR>();
            }
        }
        
        if (theHudScript == null)
        {
            objTemp = GameObject.FindWithTag("HUD");

            if (objTemp != null)
            {
                theHudScript = objTemp.GetComponent<HUDScript_DR>();
            }
        }

        if (theObjectsControllerScript == null)
        {
            // Found by object name rather than by tag, so a renamed object leaves this reference
            // null.
            objTemp = GameObject.Find("ObjectsController");

            if (objTemp != null)
            {
                theObjectsControllerScript = objTemp.GetComponent<ObjectsController_DR>();
            }
        }

        if (theBoardScript == null)
        {
            objTemp = GameObject.FindWithTag("Board");

            if (objTemp != null)
            {
                theBoardScript = objTemp.GetComponent<BoardScript>();
            }
        }

        if (miscFuncs == null)
        {
            objTemp = GameObject.Find("MiscFunctions");

            if (objTemp != null)
            {
                miscFuncs = objTemp.GetComponent<MiscFunctionsScript_DR>();
            }
        }

		// The object name has to match the class name exactly for this lookup to succeed.
		if (theAchievementScript == null)
		{
			objTemp = GameObject.Find("AchievementClass");

			if (objTemp != null)
			{
				theAchievementScript = objTemp.GetComponent<AchievementClass>();
			}
		}
		
		if (theLeaderboardScript == null)
		{
			objTemp = GameObject.Find("LeaderboardClass");

			if (objTemp != null)
			{
				theLeaderboardScript = objTemp.GetComponent<LeaderboardClass>();
			}
		}

    } /// Start() 

	// Reinitialize the object
	virtual public void ResetObject()
	{
	}

} /// END CLASS
