using UnityEngine;

/// <summary>
/// Sets up the menu scene with normal time, full volume and a visible, confined cursor. It also
/// provides helpers that place prefabs, loaded by name, at random positions. SpawnCubes fills x
/// from -xRange to -50 and SpawnRedCubes fills x from 50 to xRange, so the two calls leave a
/// 100-unit gap around x = 0.
/// </summary>
public class MainMenu : MonoBehaviour {
    float lastSpawn;
    
    Vector3 randPos;
    /// <summary>
    /// Indices 0 and 1 are the red prefabs, and 2 and 3 the blue ones.
    /// </summary>
    string[] cube = {"Red Cube", "Red Shooter Cube", "Blue Cube", "Blue Shooter Cube"};
    string[] obstacles = {"Obstacle1", "Obstacle2", "Obstacle3"};

	void Start () {
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Confined;
	}
	
	void Update () {
	    if (Input.GetButtonDown ("Cancel")){
        }

        GameObject[] enemiesList = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] friendList = GameObject.FindGameObjectsWithTag("Friend");
	    

    }

    void SpawnCubes(int number, int index, float xRange, float yRange, float zRange){
        for (int i = 0; i < number; i++){
            GameObject newCube = Instantiate(Resources.Load(cube[index])) as GameObject;

            // With xRange 150, x lands between -150 and -50.
            newCube.transform.position = new Vector3(Random.Range(-xRange, -50f), Random.Range(-yRange, yRange), Random.Range(-zRange, zRange));
        }
    }

    void SpawnRedCubes(int number, int index, float xRange, float yRange, float zRange){
        for (int i = 0; i < number; i++){
            GameObject newCube = Instantiate(Resources.Load(cube[index])) as GameObject;

            // With xRange 150, x lands between 50 and 150.
            newCube.transform.position = new Vector3(Random.Range(50f, xRange), Random.Range(-yRange, yRange), Random.Range(-zRange, zRange));
        }
    }

    void SpawnObstacles(int number, int index, float xRange, float yRange, float zRange){
        for (int i = 0; i < number; i++){
            GameObject obstacle = Instantiate(Resources.Load(obstacles[index])) as GameObject;
            // Obstacles use the full symmetric box on every axis.
            randPos = new Vector3(Random.Range(-xRange, xRange), Random.Range(-yRange, yRange), Random.Range(-zRange, zRange));
            obstacle.transform.position = randPos;
            
            // Obstacle3 is lowered about 6 units with a small jitter and, half the time, turned 90
            // degrees about y.
            if (obstacles[index] == "Obstacle3") {
                obstacle.transform.Translate(0f, -6 + Random.Range(-.1f, .1f), 0f);
                if (Random.value>.5f)
                    obstacle.transform.Rotate(0f, 90f, 0f);
            }
        }
    }
}
