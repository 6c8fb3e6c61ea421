using UnityEngine;

/**
 * 	This example will cause an object to shift upon x by 2 units, then shift back. Simple as that.
 */
public class MoveSample : MonoBehaviour
{
	void Start()
	{
		// Moves 2 units along x and back forever (ping-pong), after a 0.1 s delay.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
