using UnityEngine;

/// <summary>
/// Destroys its object delay seconds after it starts.
/// </summary>
public class KillSelf : MonoBehaviour {
    public float delay = 5f;
	void Start () {
        Destroy(this.gameObject, delay);
    }
}
