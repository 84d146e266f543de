using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SceneManager.LoadScene("Cube");
    }

}
