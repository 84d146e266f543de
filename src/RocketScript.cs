/*
 * Homing rocket. Each frame it reads the nearest target from the FindEnemy component on the same
 * object, slerps toward it over two seconds, and moves along its local up axis at 10 units per
 * second; with no target it spins in place. Explode applies damage scaled by distance to tagged
 * targets and an explosion force to nearby rigidbodies, spawns the blast, detaches the trail and
 * destroys the rocket. It explodes after ten seconds, or on contact once its 0.2-second arming
 * delay has passed.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour {
    public GameObject enemy;
	GameObject lastEnemy;

	FindEnemy findScript;

    private Vector3 enemyHeading;
	private Quaternion startRot;
    public ParticleSystem boomParticles;
    private float lerp;

	private float rocketForce = 5000f;
	private float rocketTorque = 2000f;
    private float damageMult = 100;
    private float time;
    private float deathTime;
    private float switchDelay;

	private Rigidbody rigid;
    private AudioSource source;

    // Use this for initialization
    void Start () {
        startRot = transform.rotation;
		findScript = gameObject.GetComponent<FindEnemy>();

		rigid = gameObject.GetComponent<Rigidbody>();
        time = Time.time + 0.2f;
        deathTime = Time.time + 10;
        switchDelay = Time.time + 1f;
        source = gameObject.GetComponent<AudioSource>();
        source.pitch = 0.1f;
    }
	
	// Update is called once per frame
	void Update () {
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
        if (deathTime < Time.time) {
            Explode();
        }
        enemy = findScript.nearestEnemy;

        // A change of target restarts the turn at most once per second. lastEnemy is only updated
        // while a target exists.
        if (enemy != lastEnemy && Time.time > switchDelay) {
            switchDelay = Time.time + 1f;
            lerp = 0f;
            startRot = transform.rotation;
        }

        if (enemy) {
            // The pitch rises as the target gets closer: 20 units gives 0.5 and 5 units gives 2.
            // It is then clamped to 0.1 to 2.
            source.pitch = 10 / findScript.nearestHeading.magnitude;
            source.pitch = Mathf.Clamp(source.pitch, 0.1f, 2f);

            lastEnemy = findScript.nearestEnemy;
            enemyHeading = enemy.transform.position - transform.position;
            Debug.DrawRay(transform.position, enemyHeading);

            // The heading is used as the up vector, so the rocket's up axis, along which it
            // travels, points at the target.
            Quaternion rotTo = Quaternion.LookRotation(Vector3.Cross(transform.right ,enemyHeading.normalized), enemyHeading.normalized);
            transform.rotation = Quaternion.Slerp(startRot, rotTo, lerp);

            // lerp grows by 0.5 per second and reaches 1 after two seconds.
            lerp += Time.deltaTime / 2;
        } else {
            source.pitch = 0.1f;
            transform.rotation *= Quaternion.Euler(Time.deltaTime * 100, Time.deltaTime * 100, 0);
        }
        transform.Translate(Vector3.up * Time.deltaTime * 10);
    }

    void OnCollisionEnter(Collision col) {
        if(time < Time.time) {
            Explode();
        }
	}

	void OnTriggerEnter(Collider col) {
        if (time < Time.time) {
            // Gravity trigger volumes do not count as hits.
            if (col.tag != "Planet" && col.tag != "BoxGravity") {
                Explode();
            }
        } 
    }

    void Explode() {
        GameObject[] cubeArray = GameObject.FindGameObjectsWithTag(findScript.enemyTag);
		GameObject[] objList = FindObjectsOfType<GameObject>();

        for (int i = 0; i < cubeArray.Length; i++) {
            Vector3 dist = cubeArray[i].transform.position - transform.position;
            if (dist.magnitude < 20f && cubeArray[i].GetComponent<CubeInfo>()) {
                // Damage is 100 divided by distance, within 20 units: 5 units deals 20 HP and 10
                // units deals 10.
                cubeArray[i].GetComponent<CubeInfo>().HP -= damageMult / dist.magnitude;
            }
        }

		for (int i = 0; i < objList.Length; i++) {
			Vector3 dist = objList[i].transform.position - transform.position;
			if (dist.magnitude < 20f && objList[i].GetComponent<Rigidbody>()) {
				objList[i].GetComponent<Rigidbody>().AddExplosionForce(500f, transform.position, 15f);
			}
		}

		ParticleSystem boom = Instantiate(boomParticles, transform.position, transform.rotation);

		// A rocket seeking Friend belongs to the enemy side, so its blast is tinted red.
		if(findScript.enemyTag == "Friend") {
			boom.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
			boom.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
		}

		// The trail is detached so it is not destroyed along with the rocket.
		if(transform.FindChild("RocketTrail")) {
			transform.FindChild("RocketTrail").parent = null;

		}

		Destroy(gameObject);
	}
}
