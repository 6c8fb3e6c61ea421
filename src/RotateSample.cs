using UnityEngine;

/**
 * This example will cause an object to rotate upon x 45 degrees, then counter rotate. Simple as that.
 */
public class RotateSample : MonoBehaviour {

	void Start(){
		// iTween's RotateBy takes fractions of a full turn, so 0.25 turns 90 degrees along x and
		// back forever.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
