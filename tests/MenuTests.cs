/*
 * Checks the main menu scene through the Play base class: its start-up settings, the orbiting
 * camera, the spawn points and the buttons pressed with Program.Click. Tests that touch static
 * state (Console.Out and Application.quitting) restore it in finally, so a failed assert does not
 * leak into later tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Play
{
	[Fact]
	public void MenuStartResetsTimeVolumeAndCursor()
	{
		// All three are set away from their defaults, so the menu's start-up reset can be seen.
		Time.timeScale = 0.5f;
		AudioListener.volume = 0;
		Cursor.visible = false;
		Load("MainMenu");
		Run(1 / 60f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Cursor.visible);
		Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
	}

	[Fact]
	public void MenuCameraLooksAtTheOriginDragsAndZoomsWithinLimits()
	{
		Load("MainMenu");
		Run(1 / 60f);
		Transform cam = Camera.main.transform;
		// A cross product near zero means the camera's forward points straight at the origin.
		Assert.True(Vector3.Cross(cam.forward, -cam.position.normalized).magnitude < 0.01f);

		Input.Set("Fire1", 1);
		Input.Set("Mouse X", 1);
		Run(1 / 60f);
		Assert.True(cam.position.x < -1);
		Input.Set("Fire1", 0);

		Input.Set("Mouse ScrollWheel", 1);
		Run(0.5f);
		// Zooming in stops between 75 and 110 units from the origin, and zooming out stops between
		// 200 and 235.
		Assert.InRange(cam.position.magnitude, 75, 110);
		Input.Set("Mouse ScrollWheel", -1);
		Run(0.5f);
		Assert.InRange(cam.position.magnitude, 200, 235);
	}

	[Fact]
	public void SpawnPointsKeepNineteenCubesASideEveryFiveSeconds()
	{
		Load("MainMenu");
		Run(1 / 60f);
		Assert.Equal(19, Count("Enemy"));
		Assert.Equal(19, Count("Friend"));

		foreach (GameObject cube in GameObject.FindGameObjectsWithTag("Enemy").Take(10))
			Object.Destroy(cube);
		Run(1);
		// After ten of the nineteen Enemy cubes are destroyed, there are at most nine after one
		// second, and the count is back to 19 within 300 frames, five seconds.
		Assert.True(Count("Enemy") <= 9);
		Assert.Contains(19, Enumerable.Range(0, 300).Select(i => { Engine.Step(1 / 60f); return Count("Enemy"); }));
	}

	[Fact]
	public void HelpShowsThePanelAndCloseHidesIt()
	{
		Load("MainMenu");
		Run(1 / 60f);
		Transform panel = GameObject.Find("Help").GetComponent<How2Play>().thing.transform;
		Program.Click("Help");
		Assert.Equal(1, panel.localScale.x);
		Program.Click("Close");
		Assert.Equal(0, panel.localScale.x);
		Program.Click("Help");
		Assert.Equal(1, panel.localScale.y);
	}

	[Fact]
	public void PlayLoadsTheLevelWithAClickSound()
	{
		Load("MainMenu");
		Run(1 / 60f);
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		Program.Click("Play");
		var sound = GameObject.Find("Play").GetComponent<AudioSource>();
		try
		{
			Run(1 / 60f);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("Cube", SceneManager.GetActiveScene().name);
		Assert.InRange(sound.pitch, 0.8f, 1.2f);
		// The click sound's pitch is randomised and must differ from 1.
		Assert.NotEqual(1, sound.pitch);
		Assert.DoesNotContain("Error", log.ToString());
	}

	[Fact]
	public void QuitButtonAndEscapeQuit()
	{
		// Counts quit events through a static handler, which finally removes again.
		int quits = 0;
		Action count = () => quits++;
		Application.quitting += count;
		try
		{
			Load("MainMenu");
			Run(1 / 60f);
			Program.Click("Quit");
			Run(1 / 60f);
			Assert.Equal(1, quits);
			Input.Set("Escape", 1);
			Run(0.5f);
			Assert.Equal(2, quits);
		}
		finally
		{
			Application.quitting -= count;
		}
	}
}
