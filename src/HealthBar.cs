using UnityEngine;

/// <summary>
/// Each frame scales this bar's x to the HP of the object named Player, and removes the bar once
/// that HP is zero or less.
/// </summary>
public class HealthBar : MonoBehaviour {

    public GameObject player;

    private CubeInfo playerScript;
    private float HP;
    private Transform bar;
    private float scale;
	
	void Start () {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent<CubeInfo>();
	    bar = this.gameObject.GetComponent <Transform>();
	}
	
	void Update () {
	    HP = playerScript.HP;

        if (HP <= 0){
            Destroy(this.gameObject);
        }
        
        // For example, HP 200 gives an x scale of 200; y and z stay at 10.
        scale = HP * 1f;
        bar.transform.localScale = new Vector3 (scale, 10, 10);
	}
}
