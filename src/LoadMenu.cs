using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour {

    // Use this for initialization
    void Start () {
        SceneManager.UnloadScene(SceneManager.GetActiveScene().name);
    }
	
	// Update is called once per frame
	void Update () {
        SceneManager.LoadSceneAsync("MainMenu");
        enabled = false;
    }
}
