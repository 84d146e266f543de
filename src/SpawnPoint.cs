/*
 * Keeps a team topped up to 19 cubes. At most every five seconds, it counts objects with the
 * team's tag and spawns the shortfall at random offsets around the spawn point. Start sets the
 * prefab and team tag from the BluSpawn or RedSpawn tag.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {
    private GameObject cube;
    private Object cubeLoad;
    private string cubeTag;

    private int cubeNumber = 20;
    private float delay;

    /// <summary>
    /// xRange is never assigned and stays 0, so spawned cubes share the spawn point's x offset.
    /// </summary>
    private float xRange;
    private float yRange = 20;
    private float zRange = 100;

    // Use this for initialization
    void Start () {
        if(tag == "BluSpawn") {
            cubeLoad = Resources.Load("Blue Shooter Cube") as GameObject;
            cubeTag = "Friend";
        }
        if (tag == "RedSpawn") {
            cubeLoad = Resources.Load("Red Shooter Cube") as GameObject;
            cubeTag = "Enemy";
        }
        cube = cubeLoad as GameObject;
    }

    void Update() {
        GameObject[] cubeList = GameObject.FindGameObjectsWithTag(cubeTag);
        if (cubeList.Length < cubeNumber - 1 && Time.time > delay) {
            delay = Time.time + 5;
            // The count is taken once before the loop; for example, with 15 cubes present, 4 are
            // spawned.
            for (int i = 0; i < (cubeNumber - 1) - cubeList.Length; i++) {
                Instantiate(cube, transform.position + 
                    new Vector3(Random.Range(-xRange, xRange), 
                    Random.Range(-yRange, yRange), 
                    Random.Range(-zRange, zRange)), transform.rotation);
            }
        }
    }
}
