/*
 * Moves a laser bolt along its negative forward axis at 100 units per second and removes it after
 * two seconds or on its first collision. On impact it spawns the Particles effect at the Emitter
 * child and passes on the gravity state the bolt gathered from trigger zones. It also damages and
 * pushes hit objects tagged Friend that have a CubeInfo. The dead flag delays destruction until
 * LateUpdate.
 */
using UnityEngine;

public class RedLaser : MonoBehaviour {
	public float pushForce = 10f;
	private Player playerScript;
	Transform source;
	public Object Particles;

    private bool dead;
	public bool gravity;
	public Vector3 gDir;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, 2);
		gravity = false;
		gDir = new Vector3(0f, 0f, 0f);
		source = gameObject.transform.FindChild("Emitter");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * Time.deltaTime * -100;
    }

	void OnCollisionEnter(Collision col) {
        dead = true;
		GameObject Bang = Instantiate(Particles, source.position, gameObject.transform.rotation) as GameObject;

		var script = Bang.GetComponent<ParticleGravity>();
		script.inTrigger = gravity;
        script.gravity = gDir;


		if(col.gameObject.tag == "Friend" && col.gameObject.GetComponent<CubeInfo>()) {
			CubeInfo infoScript = col.gameObject.GetComponent<CubeInfo>();
			// Each hit takes 10 HP.
			infoScript.HP -= 10;
            
            Vector3 heading = gameObject.transform.forward;
            Rigidbody rigid = col.gameObject.GetComponent<Rigidbody>();
            // The push goes along minus forward, which is the bolt's direction of travel.
            rigid.AddForce(-heading.normalized * pushForce);
            
        }
	}

    void OnTriggerStay(Collider col) {
        if(col.gameObject.tag == "BoxGravity" || col.gameObject.tag == "Planet") {
            gravity = true;
            gDir = col.gameObject.transform.up;
        }

		// For planets, this overrides the zone's up direction with the outward direction from the
		// planet's centre.
		if(col.gameObject.tag == "Planet") {
			gravity = true;
			gDir = (transform.position - col.transform.position).normalized;
		}
    }

    /// <summary>
    /// Leaving any trigger clears the gravity state.
    /// </summary>
    void OnTriggerExit() {
        gravity = false;
    }

    void LateUpdate() {
        if (dead) {
            Destroy(gameObject);
        }
    }
}
