/*
 * While Fire1 is held, turns this object's Light cyan and spawns the "Sparks" prefab from
 * Resources at its position every frame.
 */
using UnityEngine;

public class ChangeTheColor : MonoBehaviour {

	void Start () {
	
	}


	void Update ()
	{
		if (Input.GetButton("Fire1"))
		{
			gameObject.GetComponent<Light>().color = Color.cyan;
			Instantiate(Resources.Load("Sparks") as GameObject, gameObject.transform.position, gameObject.transform.rotation);
		}
	}
}
