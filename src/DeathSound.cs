/*
 * Plays one random clip from the "deaths" resources at a random pitch between 0.8 and 1.2, then
 * removes itself after five seconds.
 */
using UnityEngine;

public class DeathSound : MonoBehaviour {
    
    void Start () {
        Object[] sounds = Resources.LoadAll("deaths");
        int rand = Random.Range(0, sounds.Length);

        AudioSource soundSource = this.gameObject.GetComponent<AudioSource>();
        soundSource.pitch = Random.Range(0.8f, 1.2f);
        soundSource.PlayOneShot(sounds[rand] as AudioClip);
        Destroy(this.gameObject, 5f);
    }
}
