// Stand-in for Photon Unity Networking (PUN) and its server: an offline client that never
// connects. Not PUN's code; written from what src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
	}
}

public class PhotonPlayer
{
	public int ID;
	public Hashtable customProperties = new Hashtable();

	public PhotonPlayer(int id) { ID = id; }

	// There is no room to send them to, so the properties are only merged here.
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		foreach (KeyValuePair<object, object> property in propertiesToSet)
			customProperties[property.Key] = property.Value;
	}
}

public enum ClientState { Disconnected }

public static class PhotonNetwork
{
	public static PhotonPlayer player = new PhotonPlayer(1);
	static int serverOffset;

	public static bool connectedAndReady { get { return false; } }
	public static bool inRoom { get { return false; } }
	public static ClientState connectionStateDetailed { get { return ClientState.Disconnected; } }

	// In milliseconds: the local tick count plus the last measured offset to the server's clock.
	public static int ServerTimestamp { get { return Environment.TickCount + serverOffset; } }

	// The stand-in server's clock is this machine's tick count.
	public static void FetchServerTimestamp()
	{
		int serverClock = Environment.TickCount;
		serverOffset = serverClock - Environment.TickCount;
	}
}

public class PhotonView : MonoBehaviour
{
	public int viewID, ownerId;

	public bool isSceneView { get { return ownerId == 0; } }
	public bool isMine { get { return ownerId == PhotonNetwork.player.ID; } }
}

public static class PhotonExtensions
{
	public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }

	public static bool AlmostEquals(this Vector3 target, Vector3 second, float sqrMagnitudePrecision)
	{
		return (target - second).sqrMagnitude < sqrMagnitudePrecision;
	}
}

public class PunTeams : MonoBehaviour
{
	public enum Team : byte { none, red, blue }
}

// Each frame, the object under the mouse, seen from the main camera.
public class InputToEvent : MonoBehaviour
{
	public static GameObject goPointedAt;

	void Update()
	{
		RaycastHit hit;
		Camera cam = Camera.main;
		goPointedAt = null;
		if (!cam)
			return;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray.origin, ray.direction, out hit, float.MaxValue, ~0, QueryTriggerInteraction.UseGlobal))
			goPointedAt = hit.transform.gameObject;
	}
}

public class SupportLogging : MonoBehaviour
{
	public bool LogTrafficStats;
}
