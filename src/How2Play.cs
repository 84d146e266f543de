/*
 * When enabled, restores the target's RectTransform to full scale, then disables itself and the
 * object's Close component.
 */
using UnityEngine;
using UnityEngine.UI;

public class How2Play : MonoBehaviour {
	public GameObject thing;
	// Use this for initialization
	void OnEnable () {
		thing.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		this.enabled = false;
		this.gameObject.GetComponent<Close>().enabled = false;
	}
}
