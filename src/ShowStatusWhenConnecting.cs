/*
 * Draws a centred box each GUI pass with a "Connecting" label whose dots animate and the detailed
 * connection state, applying the optional skin first. Once the client is in a room, the component
 * disables itself, which ends its OnGUI calls.
 */
using UnityEngine;



/// <summary>
/// Displays status of connection while the client is connecting or connected, but not in a room.
/// </summary>
/// <remarks>
/// When in a room, generally the 3d scene or a proper ui (e.g. for the lobby), replace this.
///
/// It includes a GUISKin as a separate file (the PUN_GUI_Skin). Including a skin for GUI is generally optional. If you include it,
/// it easily allows to keep consistent GUI styles or a loose theme when compared to default. In context of these GUIs here, it also allows
/// to have GUI inputs, which have the characters visible when typed into (due to the scaling of UI, this is not the the case with default GUI).
///
/// In case this overwrites an already existing custom GUISkin, make sure this is your intention, too.
/// </remarks>
public class ShowStatusWhenConnecting : MonoBehaviour
{
    /// <summary>Optional skin to use for this GUI.</summary>
    public GUISkin Skin;

    void OnGUI()
    {
        if (this.Skin != null)
        {
            GUI.skin = this.Skin;
        }

        float height = 100;
        float width = 400;

        Rect centerRect = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
        GUILayout.BeginArea(centerRect, GUI.skin.box);

        // The active skin must have at least one custom style, or indexing customStyles[0] throws.
        GUILayout.Label("Connecting" + GetConnectingDots(), GUI.skin.customStyles[0]);
        GUILayout.Label("Status: " + PhotonNetwork.connectionStateDetailed);
        GUILayout.EndArea();

        if (PhotonNetwork.inRoom)
        {
            this.enabled = false;               // disable this GUI when a room was joined
        }
    }

    private string GetConnectingDots()
    {
        string dots = string.Empty;
        // 0 to 3 dots, changing three times a second.
        for (int i = Mathf.FloorToInt(Time.timeSinceLevelLoad * 3 % 4); i > 0; i--)
        {
            dots += " .";
        }
        return dots;
    }
}
