using UnityEngine;

public class DoStuff : MonoBehaviour{

    bool start = true;

    Vector3 randPos;
    string[] cube = {"Red Cube", "Red Shooter Cube"};
    string[] obstacles = {"Obstacle1", "Obstacle2", "Obstacle3"};
    
    void Start (){ 
        Time.timeScale = 1.0f;
    }

    void Update (){

        if (Time.time > 0.1f && start){
            start = false;
        }

        if (Input.GetButtonDown("Cancel")){
        }
    }

    void SpawnCubes(int number, int index, float xRange, float yRange, float zRange){
        for (int i = 0; i < number; i++){
            GameObject robot = Instantiate(Resources.Load(cube[index])) as GameObject;

            robot.transform.position = new Vector3(Random.Range(-xRange, xRange), Random.Range(-yRange, yRange), Random.Range(-zRange, zRange));
        }
    }


    void SpawnObstacles(int number, int index, float xRange, float yRange, float zRange){
        for (int i = 0; i < number; i++){
            GameObject robot = Instantiate(Resources.Load(obstacles[index])) as GameObject;
            randPos = new Vector3(Random.Range(-xRange, xRange), Random.Range(-yRange, yRange), Random.Range(-zRange, zRange));
            robot.transform.position = randPos;
            
            if (obstacles[index] == "Obstacle3") {
                robot.transform.Translate(0f,-6+Random.Range(-.1f,.1f),0f);
                if (Random.value>.5f)
                robot.transform.Rotate(0f, 90f, 0f);
            }
        }
    }
}
