/*
 * Drives one combat cube: Start reads the sibling FindEnemy, Rigidbody and CubeInfo components and
 * picks the opposing tag from the cube's own tag. Each frame the cube steers toward the nearest
 * target that FindEnemy reports. Inside a gravity trigger it rolls around the gravity vector;
 * otherwise it tumbles and pushes through free space. Touching an opposing cube shoves this cube
 * back and costs the other 40 HP. When HP reaches zero, Update spawns death effects once and sets
 * dead, and LateUpdate then destroys the cube and its first child.
 */
using UnityEngine;

public class Cube : MonoBehaviour {

    private string enemyTag;
    private float colForce = 200f;
    private float nearestDist;
    private float enemyDist;    
    private float moveTorque = 10000f;
    private float moveSpeed = 100f;

    public Vector3 gravity;

    private Vector3 force;
    private Vector3 enemyDir;
    
    private CubeInfo info;
    private CubeInfo enemyInfo;
    private Rigidbody cubeRigid;
    private FindEnemy findScript;

    private bool dead = false;
    private bool inGravity;

    void Start () {

        findScript = this.gameObject.GetComponent<FindEnemy>();
        // With line of sight off, FindEnemy reports the nearest opponent even when it is behind
        // obstacles.
        findScript.sightRequired = false;
        cubeRigid = this.gameObject.GetComponent<Rigidbody>();
        info = this.gameObject.GetComponent<CubeInfo>();
        
        switch (this.gameObject.tag){
            case "Enemy":
                enemyTag = "Friend";
                break;
            case "Friend":
                enemyTag = "Enemy";
                break;    
        }
    }

    void Update () {

	    // Beyond 400 units from the world origin the cube loses 10 HP per second.
	    if (transform.position.magnitude > 400f){
            info.HP -= Time.deltaTime * 10f;
        }

        if (info.HP <= 0){
            // The dead flag keeps the effects from spawning again before LateUpdate removes the
            // object.
            if (!dead){
                Instantiate(Resources.Load("PlayDeath") as GameObject, this.gameObject.transform.position , this.gameObject.transform.rotation);

                GameObject baby = Instantiate(Resources.Load("Babies") as GameObject, this.gameObject.transform.position, this.gameObject.transform.rotation);

                // A cube hunting "Friend" targets is an Enemy, so its fragments are tagged "Red";
                // every other cube's fragments get "Blue".
                if (enemyTag == "Friend"){
                    baby.tag = "Red";
                }
                else{
                    baby.tag = "Blue";
                }

                dead = true;
            }
        }
        else if (findScript.nearestEnemy){
            // nearestHeading points from the target to this cube, so negating it gives the
            // direction toward the target.
            enemyDir = -(findScript.nearestHeading.normalized);

            // With y set to 0 and 1, the cross product is (-z, 0, x), a horizontal axis
            // perpendicular to the flat heading.
            Vector3 rotCross = Vector3.Cross(new Vector3(enemyDir.x, 0, enemyDir.z), new Vector3(enemyDir.x, 1, enemyDir.z));
            // Under gravity the cube rolls about gravity × heading, so it tumbles along the
            // surface toward the target.
            if (inGravity)
            cubeRigid.AddTorque(Vector3.Cross(gravity, enemyDir) * Time.deltaTime * moveTorque);
            else{
            cubeRigid.AddTorque(rotCross * Time.deltaTime * -moveTorque);
            cubeRigid.AddForce(findScript.nearestHeading * Time.deltaTime * -moveSpeed / 30);
            // Besides a weak pull toward the target, this force matches the target's velocity, so
            // the target is expected to carry a Rigidbody.
            cubeRigid.AddForce((findScript.nearestEnemy.gameObject.GetComponent<Rigidbody>().velocity - cubeRigid.velocity).normalized * Time.deltaTime * moveSpeed);
            }
        }

    }

    void OnCollisionEnter(Collision col){
        if (col.gameObject.tag == enemyTag){
            if (col.gameObject.GetComponent<CubeInfo>()){
                enemyInfo = col.gameObject.GetComponent<CubeInfo>();

                // The recoil pushes this cube away from the one it hit, with a force of 200.
                Vector3 forceDir = col.transform.position - this.gameObject.transform.position;
                force = forceDir.normalized * colForce;
                this.gameObject.GetComponent<Rigidbody>().AddForce(-force);
                enemyInfo.HP -= 40;
            }
        }
    }

    void LateUpdate(){
        if (dead){
            // The first child is removed too, so the cube is expected to have at least one child.
            Destroy(this.gameObject.transform.GetChild(0).gameObject);
            Destroy(this.gameObject);
        }
    }

    void OnTriggerStay(Collider col){
        if (col.tag == "BoxGravity"){
            inGravity = true;
            gravity = col.transform.up;
        }
        if (col.tag == "Planet"){
            inGravity = true;
            gravity = (this.transform.position - col.transform.position).normalized;
        }
    }

    /// <summary>
    /// Leaving any trigger clears gravity; OnTriggerStay sets it again on the next physics step if
    /// the cube is still inside a gravity volume.
    /// </summary>
    void OnTriggerExit(Collider col){
        if (inGravity){
            inGravity = false;
        }
    }
}
