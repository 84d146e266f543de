using UnityEngine;

/// <summary>
/// Flies a bolt along its negative forward axis at 100 units per second. On any collision it spawns
/// particles at its Emitter child, passing on the gravity it last saw. It also damages and pushes
/// an Enemy-tagged target, then is removed in the following LateUpdate. Otherwise it expires after
/// two seconds.
/// </summary>
public class Laser : MonoBehaviour {
    private Player playerScript;
    private Transform source;

    public Object Particles;
    public float pushForce = 10;
    public bool gravity;
    public Vector3 gDir;

    private bool dead = false;

    void Start () {
        Destroy(this.gameObject, 2);
        gravity = false;
        gDir = new Vector3(0, 0, 0);
	    source = this.gameObject.transform.FindChild ("Emitter");
    }
	

	void Update () {
        transform.position += transform.forward * Time.deltaTime * -100;
    }

    void OnCollisionEnter (Collision col){
        dead = true;
        // The particles inherit the gravity state gathered by OnTriggerStay, so they fall the same
        // way.
        GameObject particles = Instantiate(Particles, source.position, this.gameObject.transform.rotation) as GameObject;

        ParticleGravity particleScript = particles.GetComponent<ParticleGravity>();
        particleScript.inTrigger = gravity;
        particleScript.gravity = gDir;

        if (col.gameObject.tag == "Enemy"){
            if (col.gameObject.GetComponent<CubeInfo>()){
                CubeInfo objInfo = col.gameObject.GetComponent<CubeInfo>();
                objInfo.HP -= 10;

                Vector3 forceDir = this.gameObject.transform.forward;
                Rigidbody objRigid = col.gameObject.GetComponent<Rigidbody>();
                // The push goes opposite to forward, which is the way the bolt travels.
                objRigid.AddForce(-forceDir.normalized * pushForce);
            }
        }
    }

    void OnTriggerStay (Collider col){
        if (col.gameObject.tag == "BoxGravity"){
            gravity = true;
            gDir = col.gameObject.transform.up;
        }
        if (col.gameObject.tag == "Planet"){
            gravity = true;
            gDir = (transform.position - col.transform.position).normalized;
        }
    }

    /// <summary>
    /// Leaving any trigger clears gravity until OnTriggerStay sets it again.
    /// </summary>
    void OnTriggerExit(){
        gravity = false;
    }

    void LateUpdate(){
        if (dead){
            Destroy (this.gameObject);
        }
    }
}
