/*
 * Quits the application on the frame the Escape key goes down, checked every Update.
 */
using UnityEngine;

/// <summary>Leaves the game when the escape key is pressed (on Windows or Linux).</summary>
public class QuitOnEscapeOrBack : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
