using UnityEngine;
using UnityEngine.UI;

public class CloseGame : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Application.Quit ();
	}
}
