/*
 * Draws a small box at the top centre showing the Photon server timestamp minus the local
 * Environment.TickCount, both in milliseconds, and a button that asks for the server timestamp
 * again.
 */
using System;
using UnityEngine;


/// <summary>
/// Shows the offset between the Photon server's timestamp and the local tick count
/// and allows to fetch the server timestamp again.
/// </summary>
public class ServerTime : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(Screen.width/2 - 100, 0, 200, 30));
        GUILayout.Label(string.Format("Time Offset: {0}", PhotonNetwork.ServerTimestamp - Environment.TickCount));
        if (GUILayout.Button("fetch"))
        {
            PhotonNetwork.FetchServerTimestamp();
        }

        GUILayout.EndArea();
    }
}
