using UnityEngine;

/// <summary>
/// While inside a Planet trigger, pulls this Rigidbody toward the planet's centre with a constant
/// force of 10 on each physics step.
/// </summary>
public class PlanetGravity : MonoBehaviour {

    Rigidbody cubeRigid;
    public bool inGravity;
    public Vector3 gravityDir;

    void Start () {

    }

    void OnTriggerStay(Collider col){
        // The Rigidbody is fetched on every call, and objects without one are skipped.
        cubeRigid = this.GetComponent<Rigidbody>();
        if (col.tag == "Planet" && cubeRigid){
            inGravity = true;
            gravityDir = col.transform.position - this.transform.position;

            cubeRigid.AddForce(gravityDir.normalized * 10f);
        }
        
    }

    void OnTriggerExit(){
        inGravity = false;
    }
}
