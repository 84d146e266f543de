/*
 * Orbits the camera around a player. Update adds mouse yaw and pitch to running totals and applies
 * scroll zoom to the distance. LateUpdate then puts the pivot above the player, takes the rotation
 * of the object tagged Orientor, applies the yaw and pitch, and backs off by the distance. When
 * the player is gone, the camera drifts and spins away from its last position. Staying in contact
 * with colliders tagged neither BoxGravity nor Planet shortens the distance.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour {
	
	public GameObject player;
	private BoxGravity gravityScript;

	float colDist;
	float distance = 5;
	float xSens = 2;
	float ySens = 1;
	float yMin = -50;
	float yMax = 50;
	float xAxis, yAxis, zAxis;
	float zoom;
	public Vector3 offset;
    public Vector3 oldOffset;

	Vector3 forward;



	bool lerpActive;
	float lerp;
	float colLerp;
	Vector3 playerPos;


    void Start()
    {
        AudioListener.volume = 1;
		offset = new Vector3 (0.0f, 1f, 0.0f);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
		gravityScript = player.GetComponent<BoxGravity>();
    }

	void Update ()
	{
		// The offset follows the camera's own up axis and replaces the one set in Start, so the
		// pivot is one unit above the player along that axis.
		offset = gameObject.transform.up;

		xAxis += Input.GetAxis ("Mouse X") * xSens;
		yAxis += Input.GetAxis ("Mouse Y") * -ySens;
		zoom = Input.GetAxis ("Mouse ScrollWheel") * -1f;

		distance += zoom * 10;
		// Scroll input is scaled by -10, then the distance is kept between 2 and 10.
		distance = Mathf.Clamp (distance, 2, 10);
	}


	void LateUpdate()
	{
        if (player)
        {
            transform.position = player.transform.position + offset;
            // The lookup runs every frame, and an object tagged Orientor must exist or this line
            // throws.
            transform.rotation = GameObject.FindGameObjectWithTag ("Orientor").transform.rotation;
            transform.Rotate (yAxis, xAxis, 0);
            transform.position = transform.position - transform.forward * distance;
            playerPos = player.transform.position;
        }
		else
		{
			// The camera slerps from its current spot toward the last player position using
			// lerp*5, which reaches 1 after 2 seconds; lerp itself reaches 1 after 10 seconds,
			// when Translate moves the camera back 20 units each frame.
			Vector3 oldPlayerPos = transform.position;
			lerp = lerp + Time.deltaTime/10;
			lerp = Mathf.Clamp(lerp, 0, 1);
			transform.position = Vector3.Slerp(oldPlayerPos, playerPos, lerp*5);
			transform.rotation = transform.rotation * Quaternion.Euler(0, Time.deltaTime * -5, Time.deltaTime * 5);
			transform.Translate(0, 0, lerp * -20);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Each new contact sets the flag, so OnTriggerStay resets colLerp once for that contact.
		lerpActive = true;
	}

	void OnTriggerStay(Collider col)
	{
		if (col.tag != "BoxGravity" && col.tag != "Planet")
		{
			if (lerpActive == true)
			{
				lerpActive = false;
				colLerp = 0;
			}

			colLerp = colLerp + Time.deltaTime * 1;
			// Lerp from distance to distance-1 subtracts colLerp, capped at 1, on every call, so
			// the pull-in speeds up the longer contact lasts; the clamp in Update raises the
			// distance back to 2 on the next frame.
			distance = Mathf.Lerp(distance, distance - 1, colLerp);
		}
	}
}
