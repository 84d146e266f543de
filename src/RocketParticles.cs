/*
 * Once detached from its parent, plays one of the Explosions clips at a random pitch, stops
 * looping, and is destroyed a second later.
 */
using UnityEngine;

public class RocketParticles : MonoBehaviour {
	bool start = true;
	
	// Update is called once per frame
	void Update () {
		if(!transform.parent && start) {
			start = false;
			AudioSource source = GetComponent<AudioSource>();
			source.pitch = Random.Range(0.8f, 1.2f);
			
			Object[] LoadList = Resources.LoadAll("Explosions");

			// The integer overload excludes the maximum, so the index is 0 to 3.
			int index = Random.Range(0,4);
			source.PlayOneShot(LoadList[index] as AudioClip);

			var ps = GetComponent<ParticleSystem>();

			ps.loop = false;
			Destroy(gameObject, 1);
		}
	}
}
