/*
 * Keeps this object on the player's position and turns it smoothly to match the current gravity
 * source. In a BoxGravity zone it slerps toward the zone's rotation, starting from the rotation it
 * had when the zone changed. There is a separate path through a 180-degree Z turn when moving from
 * a zone rotated 90 or 270 degrees about Z into one with Euler angles (0, 180, 180). Inside a
 * planet's field it slerps toward an orientation whose down is the gravity direction. Both cases
 * share lerp and startRot, which are reset whenever the zone or the planet state changes.
 */
using UnityEngine;

public class PlayerOrientation : MonoBehaviour {
    private GameObject player;
	private BoxGravity script;
	private PlanetGravity planetScript;
    private float lerp;
    private float rotSpeed = 1f;
    private Transform gravity;
    private Quaternion startRot;
    private bool isX;
    private bool active;
    private bool inPlanet;

    // Use this for initialization
    void Start () {
		player = GameObject.Find("Player");
		script = player.GetComponent<BoxGravity>();
		planetScript = player.GetComponent<PlanetGravity>();

	}
	
	// Update is called once per frame
	void Update () {
        if (player) {
            transform.position = player.transform.position;
        }
		if (script && script.gravity) {
            // A new zone restarts the slerp from the current rotation.
            if(gravity != script.gravity) {
                lerp = 0;
                startRot = transform.rotation;
                gravity = script.gravity;
            }

            // isX is only updated further down, so this check sees whether the previous zone was
            // one of the 90 or 270 degree Z zones.
            if (gravity.rotation.eulerAngles.AlmostEquals(new Vector3(0, 180, 180), 1) && isX) {
                active = true;
            }

            if (active) {
                transform.rotation = Quaternion.Slerp(startRot, Quaternion.Euler(0, 0, 180), lerp);
                // Once the special turn finishes, active is cleared, and lerp is already 1 or
                // more, so the normal slerp below does not restart.
                if (lerp >= 1f) {
                    active = false;
                }
            }

            if (lerp < 1f && !active) {
                transform.rotation = Quaternion.Slerp(startRot, gravity.rotation, lerp);
            }
            // With rotSpeed at 1, each slerp takes about one second.
            lerp += Time.deltaTime * rotSpeed;

            if (script.gravity.rotation.eulerAngles.AlmostEquals(new Vector3(0, 0, 90), 1)
            || script.gravity.rotation.eulerAngles.AlmostEquals(new Vector3(0, 0, 270), 1)) {
                isX = true;
            } else {
                isX = false;
            }
        } else if (script) {
            // On leaving a zone, any unfinished special turn is dropped and the slerp state is
            // reset.
            if (active) {
                lerp = 0;
                startRot = transform.rotation;
                gravity = script.gravity;
                active = false;
            }
            lerp += Time.deltaTime * rotSpeed;
        }

        // Compares against last frame's planet state, stored at the end of Update, and restarts
        // the slerp on entry or exit.
        if(inPlanet != planetScript.inGravity) {
            startRot = transform.rotation;
            lerp = 0;
        }

        if (planetScript && planetScript.inGravity) {
            Vector3 gDir = planetScript.gravityDir;
            // Up is set to minus the gravity direction so that down faces the planet; forward is
            // the cross product of gravity and the current right, which keeps it perpendicular to
            // gravity.
            Quaternion rotTo = Quaternion.LookRotation(Vector3.Cross(gDir.normalized, transform.right), -gDir.normalized);
            transform.rotation = Quaternion.Slerp(startRot, rotTo, lerp);
            lerp += Time.deltaTime * rotSpeed;
        }
        inPlanet = planetScript.inGravity;
	}
}
