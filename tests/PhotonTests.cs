/*
 * Checks the team and score kept on a Photon player, and the labels that GUI scripts leave in
 * GUI.drawn. The GUI tests load the Test scene, add their component, then step whole 1/60 s frames
 * with Run before reading the labels.
 */
using UnityEngine;
using Xunit;

public class PhotonTests : Play
{
	[Fact]
	public void TeamIsKeptInTheLocalPlayersProperties()
	{
		// The local player is shared by all tests, so its properties are emptied first to make the
		// team start unset.
		PhotonNetwork.player.customProperties.Clear();
		Assert.Equal(PunTeams.Team.none, PhotonNetwork.player.GetTeam());
		PhotonNetwork.player.SetTeam(PunTeams.Team.red);
		Assert.Equal(PunTeams.Team.red, PhotonNetwork.player.GetTeam());
		// Red is stored under the key team as the byte 1.
		Assert.Equal((byte)1, PhotonNetwork.player.customProperties["team"]);
	}

	[Fact]
	public void ScoreIsSetAddedAndReadBack()
	{
		var player = new PhotonPlayer(2);
		Assert.Equal(0, player.GetScore());
		// Scores add up, 5 + 3 = 8, and SetScore then replaces the total.
		player.AddScore(5);
		player.AddScore(3);
		Assert.Equal(8, player.GetScore());
		player.SetScore(2);
		Assert.Equal(2, player.GetScore());
	}

	[Fact]
	public void ServerTimeShowsTheOffsetAndFetches()
	{
		Load("Test");
		new GameObject("Time").AddComponent<ServerTime>();
		// The button labelled fetch is pressed in the next frame; drawn[0] is the offset label and
		// drawn[1] the button.
		GUI.click = "fetch";
		Run(1 / 60f);
		Assert.Equal("fetch", GUI.drawn[1]);
		// The prefix is 13 characters, which the next line skips to parse the offset.
		Assert.StartsWith("Time Offset: ", GUI.drawn[0]);
		// The stand-in server's clock is this machine's; the two reads may lie a pause apart.
		Assert.InRange(int.Parse(GUI.drawn[0].Substring(13)), -100, 100);
	}

	[Fact]
	public void ConnectingStatusShowsDotsAndTheState()
	{
		Load("Test");
		var skin = new GUISkin { customStyles = new[] { new GUIStyle() } };
		new GameObject("Status").AddComponent<ShowStatusWhenConnecting>().Skin = skin;
		// Half a second is 30 frames and shows one dot; 0.2 s more adds a second dot.
		Run(0.5f);
		Assert.Equal(new[] { "Connecting .", "Status: Disconnected" }, GUI.drawn);
		Run(0.2f);
		Assert.Equal("Connecting . .", GUI.drawn[0]);
	}

	[Fact]
	public void SupportLoggersShareOneLoggerThatOutlivesTheScene()
	{
		Load("Test");
		// After the reload only one PunSupportLogger object remains, and it still holds the false
		// set through A.
		new GameObject("A").AddComponent<SupportLogger>().LogTrafficStats = false;
		new GameObject("B").AddComponent<SupportLogger>();
		Run(1 / 60f);
		Load("Test");
		GameObject[] loggers = System.Array.FindAll(Object.FindObjectsOfType<GameObject>(), g => g.name == "PunSupportLogger");
		Assert.Single(loggers);
		Assert.False(loggers[0].GetComponent<SupportLogging>().LogTrafficStats);
	}

	[Fact]
	public void PointedAtObjectShowsItsViewId()
	{
		Load("Test");
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		var cube = new GameObject("Cube");
		cube.AddComponent<BoxCollider>();
		PhotonView view = cube.AddComponent<PhotonView>();
		view.viewID = 1001;
		view.ownerId = PhotonNetwork.player.ID;
		GameObject info = new GameObject("Info");
		info.AddComponent<PointedAtGameObjectInfo>();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Run(1 / 60f);
		Assert.Equal(new[] { "ViewID 1001 mine" }, GUI.drawn);
		Input.mousePosition = Vector3.zero;
		view.ownerId = 0;
		Run(1 / 60f);
		Assert.Empty(GUI.drawn);
	}
}
