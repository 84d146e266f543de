/*
 * Runs waves of cubes. When no Enemy-tagged objects remain and the wait has passed, Spawn creates
 * cubeNumber copies of the team prefab at random offsets. The next time the field is empty, the
 * wave counter advances, the count grows by half and a new ten-second wait begins. Spawning stops
 * at wave 5, which PlayerGUI treats as the win.
 */
using UnityEngine;

public class WaveSpawn : MonoBehaviour {
    private GameObject cube;
    private Object cubeLoad;
    private string cubeTag;

    private GameObject[] cubeList;
    public int WaveNumber = 1;
    private int cubeNumber = 4;

    public float xRange;
    public float yRange = 20;
    public float zRange = 100;
    /// <summary>
    /// The first wave spawns after ten seconds.
    /// </summary>
    private float delay = 10;
    private bool waveEnd = true;
    private bool delayStart = false;

    // Use this for initialization
    void Start () {
        delay = 10;
        waveEnd = true;
        if (tag == "BluSpawn") {
            cubeLoad = Resources.Load("Blue Shooter Cube") as GameObject;
            cubeTag = "Friend";
            cubeNumber = 2;
        }
        if (tag == "RedSpawn") {
            cubeLoad = Resources.Load("Red Shooter Cube") as GameObject;
            cubeTag = "Enemy";
        }
        cube = cubeLoad as GameObject;
    }

    // Update is called once per frame
    void Update () {
        // Always counts the Enemy tag, even on a BluSpawn.
        cubeList = GameObject.FindGameObjectsWithTag("Enemy");
        if (cubeList.Length == 0) {
            waveEnd = true;
        } else {
            waveEnd = false;
        }

        // This runs before the spawn check, so on the frame a wave is cleared the new delay blocks
        // spawning for ten seconds.
        if(delayStart && waveEnd) {
            delay = Time.time + 10;
            // Integer growth: 4 becomes 6, then 9, then 13; a blue spawn's 2 becomes 3, then 4,
            // then 6.
            cubeNumber += cubeNumber/2;
            WaveNumber++;
            delayStart = false;
        }

        if (Time.time > delay && waveEnd && WaveNumber != 5) {
            Spawn();
            delayStart = true;
        }
	}

    void Spawn() {
        for (int i = 0; i < cubeNumber; i++) {
            Instantiate(cube, transform.position +
                new Vector3(Random.Range(-xRange, xRange),
                Random.Range(-yRange, yRange),
                Random.Range(-zRange, zRange)), transform.rotation);
        }
    }
}
