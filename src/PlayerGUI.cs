/*
 * Handles the pause menu and the end-of-game screens. Cancel toggles the Menu object and the
 * cursor lock and visibility. The win text appears once the RedSpawn's WaveSpawn reaches wave 5,
 * and the menu opens once the Player object is gone. The branches form one else-if chain, so at
 * most one runs per frame and Cancel takes priority.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {
    GameObject Menu;
    GameObject winText;
    GameObject player;
    GameObject spawn;

    bool first = true;
    bool isEnabled;

    // Use this for initialization
    void Start () {
        // GameObject.Find only finds active objects, so Menu and WinText are looked up before they
        // are hidden.
        Menu = GameObject.Find("Menu");
        Menu.SetActive(false);

        winText = GameObject.Find("WinText");
        winText.SetActive(false);

        spawn = GameObject.FindGameObjectWithTag("RedSpawn");
        player = GameObject.Find("Player");
    }
	
	// Update is called once per frame
	void Update () {

        if(Input.GetButtonDown("Cancel") && isEnabled) {
            Menu.SetActive(false);
            isEnabled = false;
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            Time.timeScale = 1;
        }else if (Input.GetButtonDown("Cancel") && !isEnabled) {
            Menu.SetActive(true);
            isEnabled = true;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        } else if (spawn.GetComponent<WaveSpawn>().WaveNumber == 5 && first) {
            // first is shared by the win and death branches, so whichever happens first blocks the
            // other.
            first = false;
            winText.SetActive(true);
        } else if (!player && first) {
            first = false;
            Menu.SetActive(true);
            isEnabled = true;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }else if(Input.GetButton("Fire1") && !isEnabled) {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
	}
}
