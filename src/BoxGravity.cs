/*
 * While this object stays in a trigger tagged BoxGravity and has a Rigidbody, each trigger
 * callback pushes it with a force of 10 along that trigger's down axis; leaving any trigger resets
 * gravity to this object's own transform.
 */
using UnityEngine;

public class BoxGravity : MonoBehaviour {

	public Transform gravity;

	void OnTriggerStay(Collider col)
	{
		if ((col.gameObject.tag == "BoxGravity") && (gameObject.GetComponent<Rigidbody>() != null))
		{
			gravity = col.gameObject.transform;
			gameObject.GetComponent<Rigidbody>().AddForce(gravity.up * -10);
		}
	}

    void OnTriggerExit()
    {
        gravity = gameObject.transform;
    }
}
