/*
 * At start, gives this object's AudioSource a random pitch between min and max, 0.8 to 1.2 by
 * default.
 */
using UnityEngine;

public class RandPitch : MonoBehaviour {
    public float min = 0.8f;
    public float max = 1.2f;

    // Use this for initialization
    void Start () {
        AudioSource sound = gameObject.GetComponent<AudioSource>();
        sound.pitch = Random.Range(min, max);
    }
}
