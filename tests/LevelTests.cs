/*
 * Checks the Cube level and its player through the Play base class: scenes come from Load or
 * QuietLevel, input is faked with Input.Set, time is advanced with Run or Engine.Step, and menu
 * buttons are pressed with Program.Click. An input set with Input.Set stays in force until the
 * test sets it back to 0, which is why tests reset their axes between phases.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Play
{
	[Fact]
	public void LevelStartsAtFullSpeedAndItsMenuGoesBackToTheMainMenu()
	{
		// The scale is set off 1 beforehand, so the check below can see the level resetting it.
		Time.timeScale = 0.5f;
		QuietLevel();
		Assert.Equal(1, Time.timeScale);
		Input.Set("Cancel", 1);
		Run(1 / 60f);
		Program.Click("Main Menu");
		Run(1 / 60f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PlayerPushesAlongTheCameraTurnsBrakesAndRams()
	{
		GameObject player = QuietLevel();
		var body = player.GetComponent<Rigidbody>();
		Input.Set("Vertical", 1);
		Input.Set("Horizontal", 1);
		Run(0.5f);
		Assert.True(Dot(body.velocity, Camera.main.transform.forward) > 0.5f);
		Assert.True(body.velocity.x > 0.5f);
		Assert.True(body.angularVelocity.magnitude > 1);
		Input.Set("Vertical", 0);
		Input.Set("Horizontal", 0);

		float speed = body.velocity.magnitude;
		Input.Set("Dampen", 1);
		Run(0.5f);
		// Holding Dampen for half a second must cut the speed to under half.
		Assert.True(body.velocity.magnitude < speed / 2);

		// An Enemy placed 0.9 units ahead on z rams the player, who must then move faster than 10
		// along +z.
		Target("Enemy", player.transform.position + new Vector3(0, 0, 0.9f));
		Run(1 / 60f);
		Assert.True(body.velocity.z > 10);
	}

	[Fact]
	public void PlayerInAGravityZoneOnlyTurns()
	{
		GameObject player = QuietLevel();
		player.transform.position = GameObject.FindGameObjectWithTag("BoxGravity").transform.position;
		var body = player.GetComponent<Rigidbody>();
		Run(1 / 60f);
		Input.Set("Vertical", 1);
		Input.Set("Jump", 1);
		Run(0.5f);
		Assert.True(body.angularVelocity.magnitude > 1);
		// Inside the gravity zone the thrust input only turns the player: z speed stays about zero
		// while the player falls.
		Assert.Equal(0, body.velocity.z, 3);
		Assert.True(body.velocity.y < 0);
	}

	[Fact]
	public void PlayerFiresLasersAheadEveryFifthOfASecondWhileAlive()
	{
		GameObject player = QuietLevel();
		Run(0.2f);
		Input.Set("Fire1", 1);
		Run(0.5f);
		Laser[] lasers = Object.FindObjectsOfType<Laser>();
		// Half a second of firing gives three shots, at about 0, 0.2 and 0.4 seconds.
		Assert.Equal(3, lasers.Length);
		Assert.All(lasers, l => Assert.True(Dot(-l.transform.forward, Camera.main.transform.forward) > 0.99f));
		Assert.Equal(Color.cyan, GameObject.Find("Player Light").GetComponent<Light>().color);
		Assert.NotNull(GameObject.Find("Sparks(Clone)"));

		Input.Set("Fire1", 0);
		Run(0.3f);
		player.GetComponent<CubeInfo>().HP = 0;
		Input.Set("Fire1", 1);
		Run(1 / 60f);
		// With HP at 0 the held fire button adds no more lasers to the three.
		Assert.Equal(3, Object.FindObjectsOfType<Laser>().Length);
	}

	[Fact]
	public void PlayerAimsAtWhatTheCameraRayHits()
	{
		GameObject player = QuietLevel();
		Run(0.2f);
		var wall = new GameObject("Wall");
		wall.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(0, 1, 3);
		wall.transform.localScale = new Vector3(10, 10, 1);
		Input.Set("Fire1", 1);
		Run(1 / 60f);
		// With BoxCollider size 1 and localScale z of 1, the wall's front face is at z = 2.5, and
		// the shot starts half a unit above the player.
		Vector3 toHit = new Vector3(0, 1, 2.5f) - (player.transform.position + Vector3.up / 2);
		Assert.True(Dot(-Object.FindObjectsOfType<Laser>().Single().transform.forward, toHit.normalized) > 0.995f);
	}

	[Fact]
	public void WavesGrowUntilTheFourthThenTheWinTextShows()
	{
		Load("Cube");
		int blue = 0;
		// Each pair holds the Enemy count for that wave and the number of Friends it adds; the
		// adds accumulate in blue, and one Friend that was there before the waves is left out of
		// the comparison.
		foreach (int[] wave in new[] { new[] { 4, 2 }, new[] { 6, 3 }, new[] { 9, 4 }, new[] { 13, 6 } })
		{
			int frames = 0;
			while (Count("Enemy") == 0 && frames++ < 700)
				Engine.Step(1 / 60f);
			if (blue > 0)
				Assert.InRange(frames, 595, 610);
			Assert.Equal(wave[0], Count("Enemy"));
			Assert.Equal(blue += wave[1], Count("Friend") - 1);
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
				Object.Destroy(enemy);
			Run(1 / 60f);
		}
		Run(11);
		Assert.Equal(0, Count("Enemy"));
		Assert.Equal(5, GameObject.FindGameObjectWithTag("RedSpawn").GetComponent<WaveSpawn>().WaveNumber);
		Assert.NotNull(GameObject.Find("WinText"));
	}
}
