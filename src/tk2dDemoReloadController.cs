using UnityEngine;


/// <summary>
/// Demo resources/controls.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
    // Scene reload
    void Reload()
    {
        // Reloads whichever scene is currently loaded, restarting all of its objects.
        Application.LoadLevel(Application.loadedLevel);
    }
}
