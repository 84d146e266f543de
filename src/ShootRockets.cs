/*
 * Launches at most two rockets from a cube while its FindEnemy target is between 15 and 50 units
 * away. The first launch waits a random time of up to 1000 seconds, and each launch after that
 * waits at least 15 seconds. Each rocket is placed one unit along the Cube component's gravity
 * vector and aimed at the target with gravity as its up. It is then set up by tag: Enemy cubes
 * make red RedRocket rockets that seek Friend, and other cubes make BluRocket rockets that seek
 * Enemy.
 */
using UnityEngine;

public class ShootRockets : MonoBehaviour {
	float delay;
	FindEnemy findScript;
	RocketScript rocketScript;
	Cube cubeScript;

	public GameObject rocketPrefab;
	private int ammo = 2;

	// Use this for initialization
	void Start () {
		delay = Random.Range(0, 1000f);
		findScript = gameObject.GetComponent<FindEnemy>();
	}
	
	// Update is called once per frame
	void Update () {
		if(findScript.nearestEnemy && findScript.nearestHeading.magnitude > 15f && findScript.nearestHeading.magnitude < 50f && ammo > 0 && Time.time > delay) {
			ammo--;
			cubeScript = gameObject.GetComponent<Cube>();
			GameObject rocket = Object.Instantiate(rocketPrefab);
			rocket.transform.position = gameObject.transform.position + cubeScript.gravity.normalized;
			rocket.transform.rotation = Quaternion.LookRotation(findScript.nearestHeading, cubeScript.gravity);
			rocketScript = rocket.GetComponent<RocketScript>();

			if(tag == "Enemy") {
				rocketScript.gameObject.GetComponent<FindEnemy>().enemyTag = "Friend";
				rocketScript.gameObject.tag = "RedRocket";

				rocket.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
				rocket.GetComponentInChildren<ParticleSystem>().gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
				rocket.GetComponentInChildren<ParticleSystem>().gameObject.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
			} else {
				rocketScript.gameObject.tag = "BluRocket";
				rocketScript.gameObject.GetComponent<FindEnemy>().enemyTag = "Enemy";
			}

			delay = Time.time + 15;
		}
	}
}
