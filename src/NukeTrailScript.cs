/*
 * Drives the visuals of a nuclear strike: twelve trail objects that callers switch on one at a
 * time by number, and a particle explosion fired at a marker. Start hides every trail, so each
 * strike builds its trail from an empty state. The explosion size only changes how fast the
 * particles launch.
 */
using UnityEngine;

public class NukeTrailScript : MonoBehaviour {
	public ParticleSystem fx_explosion;
	public GameObject marker_nukeObj;
	
	[HideInInspector]
	public bool isBusy = false;
	
	public GameObject trailObj_a;
	public GameObject trailObj_b;
	public GameObject trailObj_c;
	public GameObject trailObj_d;
	public GameObject trailObj_e;
	public GameObject trailObj_f;
	public GameObject trailObj_g;
	public GameObject trailObj_h;
	public GameObject trailObj_i;
	public GameObject trailObj_j;
	public GameObject trailObj_k;
	public GameObject trailObj_l;
	
	void Start () {
		HideTrail();
	}
	
	/// <summary>
	/// Numbers run from 1 (trailObj_a) to 12 (trailObj_l). Any other value, including 0 or 13,
	/// matches no case and changes nothing.
	/// </summary>
	public void SetTrailNumEnabled(int trailNum, bool enabled){
		switch (trailNum) {
		case 1:
			trailObj_a.gameObject.SetActive(enabled);
			break;
		case 2:
			trailObj_b.gameObject.SetActive(enabled);
			break;
		case 3:
			trailObj_c.gameObject.SetActive(enabled);
			break;
		case 4:
			trailObj_d.gameObject.SetActive(enabled);
			break;
		case 5:
			trailObj_e.gameObject.SetActive(enabled);
			break;
		case 6:
			trailObj_f.gameObject.SetActive(enabled);
			break;
		case 7:
			trailObj_g.gameObject.SetActive(enabled);
			break;
		case 8:
			trailObj_h.gameObject.SetActive(enabled);
			break;
		case 9:
			trailObj_i.gameObject.SetActive(enabled);
			break;
		case 10:
			trailObj_j.gameObject.SetActive(enabled);
			break;
		case 11:
			trailObj_k.gameObject.SetActive(enabled);
			break;
		case 12:
			trailObj_l.gameObject.SetActive(enabled);
			break;
		}
	}
	
	/// <summary>
	/// Start calls this, so all twelve trails begin hidden. Callers can also use it to clear a
	/// trail before building the next one.
	/// </summary>
	public void HideTrail	(){
		trailObj_a.gameObject.SetActive(false);
		trailObj_b.gameObject.SetActive(false);
		trailObj_c.gameObject.SetActive(false);
		trailObj_d.gameObject.SetActive(false);
		trailObj_e.gameObject.SetActive(false);
		trailObj_f.gameObject.SetActive(false);
		trailObj_g.gameObject.SetActive(false);
		trailObj_h.gameObject.SetActive(false);
		trailObj_i.gameObject.SetActive(false);
		trailObj_j.gameObject.SetActive(false);
		trailObj_k.gameObject.SetActive(false);
		trailObj_l.gameObject.SetActive(false);
	}
	
	public void TriggerExplosionFX(bool bigExplosion){
		
		// Nothing happens unless both the particle system and the marker are assigned. A missing
		// reference makes the call silently do nothing.
		if (fx_explosion != null && marker_nukeObj != null) {
			if (fx_explosion.animation != null) {
				fx_explosion.animation.Play();
			}
			
			// Big bursts get a start speed between 4.5 and 5.5, small ones between 2 and 2.5, so
			// particles move roughly twice as fast.
			if (bigExplosion == true) {
				fx_explosion.startSpeed = Random.Range(4.5f, 5.5f);
			}
			else {
				fx_explosion.startSpeed = Random.Range(2f, 2.5f);
			}
			
			// The burst is moved to the marker's current world position before Play, so it always
			// appears wherever the marker is at that moment.
			fx_explosion.transform.position = new Vector3(marker_nukeObj.transform.position.x, marker_nukeObj.transform.position.y, marker_nukeObj.transform.position.z);
			fx_explosion.Play();
		}
	}
}
