/*
 * Colours a fragment red or cyan from its parent's tag, detaches it, blasts it away from the
 * parent's position and destroys it after five seconds.
 */
using UnityEngine;

public class CubeChildren : MonoBehaviour {

    public bool red = true;
    private GameObject parent;
    private Rigidbody CubeRigid;
    private float scale;
    private float lerp;
    
    void Start () {
        parent = transform.parent.gameObject;

	    // A parent with a tag other than Red or Blue leaves red at its inspector value.
	    switch (parent.tag){
            case "Red":
                red = true;
                break;
            case "Blue":
                red = false;
                break;
        }

        if (red){
            GetComponent<Renderer>().material.SetColor ("_EmissionColor", Color.red);
            GetComponent<Renderer>().material.SetColor("_Color", Color.red);
        }
        else{
            GetComponent<Renderer>().material.SetColor ("_EmissionColor", Color.cyan);
            GetComponent<Renderer>().material.SetColor("_Color", Color.cyan);
        }
        NoHealth();
    }
	
    void NoHealth (){
	    // Detaching lets the fragment move freely; the parent is kept only for the explosion
	    // centre.
	    transform.parent = null;
        CubeRigid = gameObject.GetComponent<Rigidbody>();
	    CubeRigid.AddExplosionForce (500f, parent.transform.position, 10f);

        if (!red){
            // Only blue fragments need the particle material recoloured.
            GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", Color.cyan);
            GetComponent<ParticleSystemRenderer>().material.SetColor("_Color", Color.cyan);
        }        
        Destroy (gameObject, 5f);
    }
}
