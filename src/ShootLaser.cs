/*
 * Fires lasers from a shooter cube at the nearest target found by its FindEnemy component, at
 * random intervals of 0.2 to 1 second. The tag picks the prefab: RedLaser for Enemy and Laser for
 * Friend. Any other tag leaves laser unset. Each shot gets a random spread of up to 4 degrees on
 * each axis and a slightly varied sound pitch.
 */
using UnityEngine;

public class ShootLaser : MonoBehaviour {
    Object laser;
	FindEnemy findScript;
	private float delay = 0.4f;

	private float min = -4f;
	private float max = 4f;
    
    // Use this for initialization
    void Start () {
		findScript = gameObject.GetComponent<FindEnemy>();
		switch (gameObject.tag) {
			case "Enemy":
				laser = Resources.Load("RedLaser", typeof(GameObject));
				break;
			case "Friend":
				laser = Resources.Load("Laser", typeof(GameObject));
				break;
			}
	}
	
	// Update is called once per frame
	void Update () {
		if(delay < Time.time && findScript.nearestEnemy != null) {
			delay = Random.Range(0.2f, 1f);
			delay += Time.time;

			Quaternion rand = Quaternion.Euler(new Vector3(
				Random.Range(min, max), Random.Range(min, max), Random.Range(min, max)));
			
			// Spawns two units along minus nearestHeading. The rotation looks along
			// nearestHeading, and a RedLaser bolt moves along its negative forward axis, so the
			// bolt travels the same way.
			Instantiate(laser, gameObject.transform.position + findScript.nearestHeading.normalized * -2,
			Quaternion.LookRotation(findScript.nearestHeading.normalized) * rand);

			var sound = gameObject.GetComponent<AudioSource>();
			sound.pitch = Random.Range(0.9f, 1f);
			sound.Play();
		}

    }
}
