using UnityEngine;

/// <summary>
/// Each LateUpdate rebuilds the list of possible targets and records the closest one along with the
/// vector from it to this object. Cubes target opposing cubes plus opposing rockets; rockets target
/// opposing cubes only. When sightRequired is true, a raycast drops targets that are not directly
/// visible. Other scripts read nearestEnemy and nearestHeading in a later Update.
/// </summary>
public class FindEnemy : MonoBehaviour {

    public string enemyTag;
    public string rocketTag;

    public Vector3 enemyHeading;
    public Vector3 nearestHeading;

    public GameObject[] enemyList;
    private GameObject [] enemyArray;
    private GameObject[] rocketList;
    
    public GameObject nearestEnemy;
    
    public bool sightRequired = true;

    Vector3 cubePos;
    Vector3 enemyPos;
    float nearestDist;
    float enemyDist;
    bool inSight = true;

    
    void Start()
    {
        // Rocket tags match neither case, so a rocket's enemyTag comes from the inspector.
        switch (this.gameObject.tag){
            case "Enemy":
                enemyTag = "Friend";
                rocketTag = "BluRocket";
                break;
            case "Friend":
                enemyTag = "Enemy";
                rocketTag = "RedRocket";
                break;
        }
    }

    void LateUpdate(){
        cubePos = this.gameObject.transform.position;
        if (tag == "BluRocket" || tag == "RedRocket"){
            enemyList = GameObject.FindGameObjectsWithTag (enemyTag);
        }
        else{
            enemyArray = GameObject.FindGameObjectsWithTag(enemyTag);
            rocketList = GameObject.FindGameObjectsWithTag(rocketTag);
            // Opponents come first, then rockets: 3 cubes and 2 rockets give 5 entries, with the
            // rockets at 3 and 4.
            enemyList = new GameObject[enemyArray.Length + rocketList.Length];

            for (int i = 0; i < enemyArray.Length; i++){
                enemyList[i] = enemyArray[i];
            }
            for (int i = 0; i < rocketList.Length;i++){
                enemyList[enemyArray.Length + i] = rocketList[i];
            }
        }
			
	    // Squared distances are compared, so only targets within about 316 units can win.
	    nearestDist = 100000f;
	    // If no target qualifies, nearestEnemy stays null while nearestHeading keeps its last
	    // value.
	    nearestEnemy = null;

	    for (int i = 0; i < enemyList.Length; i++){
			
		    enemyPos = enemyList[i].transform.position;
            enemyHeading = cubePos - enemyPos;
            enemyDist = enemyHeading.sqrMagnitude;
			if (sightRequired){
                CheckLOS(i);
            }else{
                inSight = true;
            }
			if (enemyDist < nearestDist && inSight){
				nearestDist = enemyDist;
				nearestHeading = enemyHeading;
				nearestEnemy = enemyList[i];
			}
        }
    }

    void CheckLOS(int index){
        RaycastHit hit;
        // The ray skips this object's own layer so colliders on that layer never block it;
        // triggers are ignored as well.
        LayerMask mask = 1 << this.gameObject.layer;
        
        bool hitSomething = Physics.Raycast(transform.position, -enemyHeading, out hit, 1000000f, ~mask, QueryTriggerInteraction.Ignore);
        inSight = false;

        if (hitSomething){
            // A target counts as seen only if it is the first collider hit; a miss leaves inSight
            // false.
            if (hit.transform == enemyList[index].transform){
                inSight = true;
            }

            if (hit.transform != enemyList[index].transform){
                inSight = false;
            }
        }
    }
    
}
