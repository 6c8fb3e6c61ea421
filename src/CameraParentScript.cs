using UnityEngine;

public class CameraParentScript : BaseObjectScript
{
	// Use this for initialization
	override protected void Start()
	{
		// Without this call the override would skip the shared reference lookups.
		base.Start();
	}
}
