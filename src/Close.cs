/*
 * Each time it is enabled, shrinks the target's RectTransform to zero scale and then disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Close : MonoBehaviour {
	public GameObject thing;
	// Use this for initialization
	void OnEnable () {
		thing.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
		this.enabled = false;
		this.gameObject.GetComponent<Close>().enabled = false;
	}
}
