using UnityEngine;
using UnityEngine.UI;

public class EnemysLeft : MonoBehaviour {

    // Use this for initialization
    private float amount;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        GameObject[] cubeArray = GameObject.FindGameObjectsWithTag("Enemy");
        amount = cubeArray.Length;

        Text text = gameObject.GetComponent<Text>();
        text.text = "Enemies left: " + amount;

    }
}
