/*
 * Plays the Cube level with its waves off, or the bare Test scene, and checks how the HUD, menu,
 * cursor, gravity, camera, obstacles and planet mesh respond. Time moves only through Run in 1/60
 * s frames, so Run(0.45f) is 27 frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : Play
{
	[Fact]
	public void HealthBarAndEnemyCountFollowTheFight()
	{
		GameObject player = QuietLevel();
		Spawn("Red Shooter Cube", new Vector3(0, 0, 300), Quaternion.identity);
		player.GetComponent<CubeInfo>().HP = 120;
		Run(1 / 60f);
		Assert.Equal(120, GameObject.Find("HealthBar").transform.localScale.x);
		Assert.Equal("Enemies left: 1", GameObject.Find("Enemies Left").GetComponent<Text>().text);
		player.GetComponent<CubeInfo>().HP = 0;
		Run(1 / 60f);
		Assert.Null(GameObject.Find("HealthBar"));
	}

	[Fact]
	public void CancelTogglesTheMenuAndFireLocksTheCursor()
	{
		QuietLevel();
		Assert.Null(GameObject.Find("Menu"));
		Assert.Null(GameObject.Find("WinText"));
		Input.Set("Cancel", 1);
		Run(1 / 60f);
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.True(Cursor.visible);
		// Cancel is released and pressed again so the next frame sees a fresh press, which closes
		// the menu and locks the cursor.
		Input.Set("Cancel", 0);
		Input.Set("Cancel", 1);
		Run(1 / 60f);
		Assert.Null(GameObject.Find("Menu"));
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

		Cursor.lockState = CursorLockMode.None;
		Input.Set("Fire1", 1);
		Run(1 / 60f);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void MenuOpensWhenThePlayerIsGone()
	{
		GameObject player = QuietLevel();
		Object.Destroy(player);
		// Destroy takes effect at the end of the frame, so a second frame lets the menu react to
		// the missing player.
		Run(2 / 60f);
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
	}

	[Fact]
	public void GravityZonesPullAndTurnTheOrientor()
	{
		GameObject player = QuietLevel();
		Transform zone = GameObject.FindGameObjectWithTag("BoxGravity").transform;
		// Turning the zone 90° about z points its up along -x, and the checks below measure
		// directions against that axis.
		zone.rotation = Quaternion.Euler(0, 0, 90);
		player.transform.position = zone.position;
		GameObject cube = Spawn("Red Shooter Cube", zone.position + new Vector3(5, 0, 0), Quaternion.identity);
		GameObject laser = Spawn("RedLaser", zone.position + new Vector3(-5, 0, 0), Quaternion.LookRotation(Vector3.up));
		// After 3 frames the cube's gravity lines up with the zone's up and the laser has switched
		// its gravity on.
		Run(0.05f);
		Assert.True(Dot(cube.GetComponent<Cube>().gravity, zone.up) > 0.99f);
		Assert.True(laser.GetComponent<RedLaser>().gravity);
		Run(0.45f);
		Assert.True(Dot(player.GetComponent<Rigidbody>().velocity, zone.up) < -0.5f);
		Run(0.6f);
		Assert.True(Dot(GameObject.FindGameObjectWithTag("Orientor").transform.up, zone.up) > 0.99f);

		Transform planet = GameObject.FindGameObjectWithTag("Planet").transform;
		// Moved 20 above the planet and stopped, the player falls with y velocity below -1 within
		// 0.5 s.
		player.transform.position = planet.position + new Vector3(0, 20, 0);
		player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Run(0.5f);
		Assert.True(player.GetComponent<PlanetGravity>().inGravity);
		Assert.True(player.GetComponent<Rigidbody>().velocity.y < -1);
	}

	[Fact]
	public void LaserHitInAZoneCarriesItsGravityToTheParticles()
	{
		Load("Test");
		var zone = new GameObject("Zone") { tag = "BoxGravity" };
		zone.transform.localScale = Vector3.one * 40;
		zone.AddComponent<BoxCollider>().isTrigger = true;
		Target("Enemy", new Vector3(0, 0, 10));
		Run(1 / 60f);
		Spawn("Laser", Vector3.zero, Quaternion.LookRotation(-Vector3.forward));
		Run(0.2f);
		var particles = GameObject.Find("Laser Hit(Clone)").GetComponent<ParticleSystem>();
		Assert.True(particles.GetComponent<ParticleGravity>().inTrigger);
		// A single zeroed particle is planted to measure the pull: ending near -5 after 0.5 s
		// works out to about 10 units per s² along -y.
		particles.SetParticles(new ParticleSystem.Particle[1], 1);
		Run(0.5f);
		var buffer = new ParticleSystem.Particle[1];
		particles.GetParticles(buffer);
		Assert.InRange(buffer[0].velocity.y, -5.1f, -4.9f);
	}

	[Fact]
	public void CameraOrbitsTheUpperPlayerZoomsPullsInAndDrifts()
	{
		GameObject player = QuietLevel();
		Transform cam = Camera.main.transform;
		Run(1 / 60f);
		Assert.Equal(-5, cam.position.z, 3);
		Assert.Equal(1, cam.position.y, 3);
		Input.Set("Mouse X", 45);
		Run(1 / 60f);
		Input.Set("Mouse X", 0);
		// 45 units of Mouse X in one frame turn the camera 90°, moving it round from z = -5 to x =
		// -5.
		Assert.Equal(90, cam.eulerAngles.y, 1);
		Assert.Equal(-5, cam.position.x, 3);

		Input.Set("Mouse ScrollWheel", -1);
		Run(1 / 60f);
		Input.Set("Mouse ScrollWheel", 0);
		// One notch of scroll out doubles the distance, from 5 to 10.
		Assert.Equal(-10, cam.position.x, 3);
		var box = new GameObject("Rock") { tag = "Obstacle" };
		box.AddComponent<BoxCollider>();
		// An obstacle on the camera's spot makes it pull in, ending with x between -9.5 and -2.
		box.transform.position = cam.position;
		Run(0.5f);
		Assert.InRange(cam.position.x, -9.5f, -2);

		Vector3 last = player.transform.position;
		Object.Destroy(player);
		Run(5);
		// With the player gone, the camera drifts but stays between 9 and 11 from where the player
		// last stood.
		Assert.InRange((cam.position - last).magnitude, 9, 11);
	}

	[Fact]
	public void ObstaclesFlashOnContactAndDimTheirCoreWithHp()
	{
		QuietLevel();
		GameObject obstacle = GameObject.FindGameObjectWithTag("Obstacle");
		Spawn("Laser", obstacle.transform.position - new Vector3(0, 0, 8), Quaternion.LookRotation(-Vector3.forward));
		Run(0.1f);
		Assert.True(obstacle.GetComponent<Renderer>().material.GetColor("_Color").r < 0.5f);
		Run(1.1f);
		Assert.Equal(Color.white, obstacle.GetComponent<Renderer>().material.GetColor("_Color"));

		Load("Test");
		GameObject cube = Spawn("Red Shooter Cube", new Vector3(0, 100, 0), Quaternion.identity);
		Run(0.5f);
		Spawn("Laser", new Vector3(0, 90, 0), Quaternion.LookRotation(-Vector3.up));
		Run(0.2f);
		Assert.Equal(0.8f, cube.transform.FindChild("Core").GetComponent<Renderer>().material.GetColor("_EmissionColor").r, 3);
	}

	[Fact]
	public void PlanetIsRoughenedOnceAndGivenToItsCollider()
	{
		Load("Cube");
		Mesh mesh = GameObject.Find("Planet").GetComponent<MeshFilter>().mesh;
		// ToArray copies the vertices before any frame runs, so the later comparison sees the
		// first frame's changes.
		Vector3[] smooth = mesh.vertices.ToArray();
		Run(1 / 60f);
		Vector3[] rough = mesh.vertices.ToArray();
		Assert.Contains(rough.Select((v, i) => (v - smooth[i]).magnitude), d => d > 0.01f);
		Assert.Same(mesh, GameObject.Find("Planet").GetComponent<MeshCollider>().sharedMesh);
		Run(0.5f);
		// Another 0.5 s leaves the vertices as they were, so the roughening happens only once.
		Assert.Equal(rough, mesh.vertices);
	}
}
