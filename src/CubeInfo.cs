/*
 * Holds a cube's hit points, which other scripts read and reduce.
 */
using UnityEngine;

public class CubeInfo : MonoBehaviour {
    public float HP;
    public Rigidbody boxRigid;

    void Start () {
        HP = 100f;
        boxRigid = this.gameObject.GetComponent<Rigidbody>();

        switch (this.gameObject.tag)
        {
            case "Enemy":
                HP = 50f;
                break;
            case "Friend":
                HP = 50f;
                break;
            default:
                break;
        }
        // This check runs after the tag switch, so the Player's 200 HP overrides it.
        if (this.gameObject.name == "Player"){
            HP = 200f;
        }
    }
} // end class cubeinfo
