using UnityEngine;

/// <summary>
/// Orbits a camera that always faces the world origin. Holding Fire1 moves it sideways and up or
/// down with the mouse, the scroll wheel zooms within limits, and roll is cleared each frame.
/// </summary>
public class MainMenuCam : MonoBehaviour {
    void Update() {
        transform.rotation = Quaternion.LookRotation(-transform.position.normalized, transform.up);
        
        
        if (Input.GetButton("Fire1")){
            // Drag is scaled by distance, so at 100 units a mouse step moves twice as far as at
            // 50.
            transform.Translate(Vector3.up * -Input.GetAxis("Mouse Y") * (transform.position.magnitude /50.0f));
            transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") * (transform.position.magnitude /50.0f));
        }

        // Zooming in is allowed only beyond 110 units and zooming out only inside 200, so a single
        // step can pass either bound.
        if (transform.position.magnitude > 110f && Input.GetAxis("Mouse ScrollWheel") > 0f)
        {//forward max limit
            transform.Translate(Vector3.forward * Input.GetAxis("Mouse ScrollWheel")* 30.0f);
        }
        if (transform.position.magnitude < 200f && Input.GetAxis("Mouse ScrollWheel") < 0f)
        {//backward max limit
            transform.Translate(Vector3.forward * Input.GetAxis("Mouse ScrollWheel")* 30.0f);
        }
        // Subtracting the current z angle leaves no roll.
        transform.Rotate(0f, 0f, -transform.eulerAngles.z);
    }
}
