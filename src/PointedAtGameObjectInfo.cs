/*
 * Draws a label next to the mouse cursor for the PhotonView on the object that
 * InputToEvent.goPointedAt reports: its view ID, whether it is a scene view, and either "mine" or
 * its owner's ID.
 */
using UnityEngine;

/// <summary>
/// This component shows the ViewID of a PhotonView by "raycasting" into the scene
/// from the main camera (under mouse cursor).
/// </summary>
/// <remarks>
/// It helps to identify networked GameObjects in the scene.
///
/// It requires the InputToEvent Component, which passes along the current object to look at.
/// </remarks>
[RequireComponent(typeof (InputToEvent))]
public class PointedAtGameObjectInfo : MonoBehaviour
{
    void OnGUI()
    {
        if (InputToEvent.goPointedAt != null)
        {
            PhotonView view = InputToEvent.goPointedAt.GetPhotonView();
            if (view != null)
            {
                // GUI coordinates start at the top left while Input.mousePosition starts at the
                // bottom left, so y is flipped with Screen.height; the label sits 5 pixels right
                // of and 15 pixels above the cursor.
                GUI.Label(new Rect(Input.mousePosition.x + 5, Screen.height - Input.mousePosition.y - 15, 300, 30), string.Format("ViewID {0} {1}{2}", view.viewID, ((view.isSceneView) ? "scene " : string.Empty), ((view.isMine) ? "mine" : "owner: " + view.ownerId)));
            }
        }
    }
}
