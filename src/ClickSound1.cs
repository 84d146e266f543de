/*
 * Plays the Impact clip from Resources once through this object's AudioSource at start.
 */
using UnityEngine;

public class ClickSound1 : MonoBehaviour {

    // Use this for initialization
    void Start () {
        AudioClip SolnoLixClick = Resources.Load("Impact") as AudioClip;
        gameObject.GetComponent<AudioSource>().PlayOneShot(SolnoLixClick);
    }
}
