using UnityEngine;

/// <summary>
/// Pooled floating-text label, created once and reused by the HUD.
/// </summary>
public struct FloatingTextInfo
{
	public tk2dTextMesh textMesh;
	public float lifetime;			// How long the text is visible
	public float lifetimeMax;		// Total time this activity takes
	public Vector2 textSpeed;		// How fast the text moves and in which directions (in screen space).
	public bool moveToActive;		// If it moves to an active position
	
	public void Init( GameObject textMeshPrefab, int num )
	{
		GameObject textMeshObj = (GameObject)GameObject.Instantiate( textMeshPrefab );
		textMeshObj.name = "floatingText_"+num;
		// Needs an object named "_TEXT_CONTAINER" in the scene, otherwise Find returns null and
		// this line throws.
		textMeshObj.transform.parent = GameObject.Find( "_TEXT_CONTAINER" ).transform;
		textMesh = textMeshObj.GetComponent<tk2dTextMesh>();
		textMesh.text = string.Empty;
		textMesh.useGradient = true;
		textMesh.color = new Color( 1f, 1f, 1f, 1f );
		textMesh.color2 = new Color( 1f, 1f, 1f, 1f );
		// Parked far off screen until the HUD places it.
		textMesh.transform.position = new Vector3( -200f, -2000f, 0f );
		
		lifetime = 1f;
		lifetimeMax = 1.5f;
		textSpeed = new Vector2( 0f, 0f );
		moveToActive = false;
		
		textMesh.Commit();
	}
}
