/*
 * Drives the player cube. Each frame, input applies camera-relative torque to the Rigidbody, and
 * also thrust while the cube is outside gravity zones, and the Dampen button bleeds off velocity
 * and spin. LateUpdate handles death once the HP in CubeInfo drops to zero, and fires rate-limited
 * lasers along the camera's aim. Trigger callbacks set the gravity flag that suppresses thrust,
 * and collisions with enemies push the cube toward the enemy. Start must run before the movement
 * methods, which use the cached CubeInfo, camera and Rigidbody.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	private float rotForce = 500f;
	private float colForce = 2000f;
	private float moveForce = 100f;
	/// <summary>
	/// Holds the absolute Time.time before which no shot may fire, so the first shot is possible
	/// after 0.1 seconds.
	/// </summary>
	private float delay = 0.1f;
	public RaycastHit hit;
	private float lerp;
	public Vector3 enemyDir;
	private Rigidbody cubeRigid;
    public Camera Cam;
	private Quaternion laserRot;
	public Vector3 laserHeading;
	private Vector3 forward;

	private bool gravity;

	private CubeInfo info;

	private float min = -2f;
	private float max = 2f;

	private bool active = true;

    // Use this for initialization
    void Start() {
        info = gameObject.GetComponent<CubeInfo>();
		Cam = Camera.main;
        cubeRigid = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {
        ForwardMovement();
        HorizontalMovement();
        VerticalMovement();

		if(Input.GetButton("Dampen")) {
			Rigidbody cubeRigid = gameObject.GetComponent<Rigidbody>();
			cubeRigid.AddForce(-cubeRigid.velocity * 2f);
			cubeRigid.AddTorque(-cubeRigid.angularVelocity * 0.5f);
		}
    }

    private void LateUpdate() {
        if(info.HP <= 0) {
				var death = Resources.Load("PlayDeath", typeof(GameObject));
                // active lets the explosion force and death effect happen only once, while Destroy
                // is repeated each LateUpdate until the object goes after 0.1 seconds.
                if (active) {
                    cubeRigid.AddExplosionForce(1000, transform.position, 10);
                    Instantiate(death, transform.position, transform.rotation);
                    active = false;
                }
                Destroy(gameObject, 0.1f);
			}

		if (Input.GetButton("Fire1") && delay < Time.time && info.HP > 0) {
            // Cleared before the raycast so that the check below reads a distance of zero as a
            // miss.
            hit.distance = 0f;
			// Next shot is allowed 0.2 seconds from now; for example, firing at Time.time 3.0 sets
			// delay to 3.2.
			delay = 0.2f;
			delay += Time.time;

			var sound = gameObject.GetComponent<AudioSource>();
			sound.pitch = Random.Range(0.9f, 1f);
			sound.Play();

			// Layer mask 1 tests only layer 0, out to 1500 units, and ignores trigger colliders.
			Physics.Raycast(Cam.transform.position, Cam.transform.forward, out hit, 1500, 1, QueryTriggerInteraction.Ignore);
			
			if(hit.distance == 0) {
				// On a miss, the heading points back along the camera, matching the reversed
				// direction used for hits below.
				laserHeading = -Cam.transform.forward;
			} else {
				// Vector from the hit point to the muzzle point half a unit above the cube, so it
				// points from the target back toward the player.
				laserHeading = gameObject.transform.position + Cam.transform.up/2 - hit.point;
			}
			laserRot = Quaternion.LookRotation(laserHeading.normalized);
			
			var laser = Resources.Load("Laser", typeof(GameObject));
						
			// Random spread of up to 2 degrees either way on each axis, from min and max.
			Quaternion rand = Quaternion.Euler(new Vector3(
				Random.Range(min, max), Random.Range(min, max), Random.Range(min, max)));

			// Spawns the bolt two units ahead of the cube and half a unit up, along the camera's
			// axes.
			Instantiate(laser, gameObject.transform.position + Cam.transform.forward * 2 + Cam.transform.up/2, laserRot * rand);
		}
    }

    private void ForwardMovement() {
        if (Input.GetButton("Vertical") && info.HP > 0) {
            Vector3 Axis = Cam.transform.right;
            float forward = Input.GetAxis("Vertical");
            // Torque is scaled by Time.deltaTime so the push per second does not depend on frame
            // rate.
            cubeRigid.AddTorque(Axis * forward * rotForce * Time.deltaTime);

            if (!gravity) {
                cubeRigid.AddForce(Cam.transform.forward.normalized * forward * Time.deltaTime * moveForce);
            }
        }
    }

    private void HorizontalMovement() {
        if (Input.GetButton("Horizontal") && info.HP > 0) {
            Vector3 Axis = Cam.transform.forward;
            // The input is negated here and negated again in the thrust below, so positive input
            // thrusts along the camera's right.
            float Horizontal = Input.GetAxis("Horizontal") * -1;
            cubeRigid.AddTorque(Axis * Horizontal * rotForce * Time.deltaTime);

            if (!gravity) {
                cubeRigid.AddForce(-Cam.transform.right.normalized * Horizontal * moveForce * Time.deltaTime);
            }
        }
    }

    private void VerticalMovement() {
        if (Input.GetButton("Jump") && info.HP > 0) {
            float vertical = Input.GetAxis("Jump");

            if (!gravity) {
                cubeRigid.AddForce(Cam.transform.up.normalized * vertical * moveForce * Time.deltaTime);
            }
        }
    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Enemy") {
            enemyDir = ((col.transform.position) - gameObject.transform.position);
            cubeRigid.AddForce(enemyDir * colForce);
        }
    }

    /// <summary>
    /// The flag stays set while inside a BoxGravity or Planet trigger; leaving any trigger clears
    /// it.
    /// </summary>
    void OnTriggerStay(Collider col) {
        if (col.gameObject.tag == "BoxGravity" || col.gameObject.tag == "Planet") {
            gravity = true;
        }
    }

    void OnTriggerExit(Collider col) {
        if (gravity) {
            gravity = false;
        }
    }
}
