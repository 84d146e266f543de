// The game's start: does the Unity player's part for src/. It packs the assets and prefabs that
// the editor would have made, lays out the scenes "MainMenu" and "Cube" as they load, feeds typed
// input and runs frames on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Static state only: Setup registers the assets once, Main drives the read loop, and Layout
/// rebuilds each scene's objects and the buttons table whenever SceneManager raises sceneLoaded.
/// </summary>
public static class Program
{
	/// <summary>
	/// Maps a button name to its click action. Layout clears and refills it on each scene load, so
	/// only the current scene's buttons can be clicked.
	/// </summary>
	static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	/// <summary>
	/// ready makes Setup run only once. quit is set from Application.quitting and stops both the
	/// read loop and a batch of frames that is running.
	/// </summary>
	static bool ready, quit;

	public static void Main()
	{
		// Setup must run before LoadScene. It subscribes Layout to sceneLoaded, and LoadScene
		// called outside a frame loads at once, so a later subscription would miss the first
		// scene's layout.
		Setup();
		Application.quitting += () => quit = true;
		SceneManager.LoadScene("MainMenu");
		Console.WriteLine("Type Name=value to hold an input, a button's name to click it, or seconds to run.");
		string line;
		// The loop ends when the game quits or input runs out, since ReadLine gives null at the
		// end of input.
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			float seconds;
			// Only the text before the first '=' and the text between the first and second '=' are
			// used, and a value float.Parse cannot read throws out of Main. A value stays held
			// across frames until it is set again. A press for GetButtonDown is recorded only when
			// the value goes from zero to nonzero, and it lasts until the next Step ends.
			if (line.Contains("="))
				Input.Set(line.Split('=')[0], float.Parse(line.Split('=')[1], CultureInfo.InvariantCulture));
			else if (buttons.ContainsKey(line))
				Click(line);
			else if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				// Runs fixed 1/60 s frames. "2" runs 120 Steps and "0.5" runs 30, while "0.001"
				// rounds to none and only prints. The loop stops early if a frame quits the game.
				for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
					Engine.Step(1 / 60f);
				Print();
			}
			else if (line != "")
				Console.WriteLine("Unknown: " + line + " (buttons: " + string.Join(", ", buttons.Keys) + ")");
		}
		if (quit)
			Console.WriteLine("The game quit.");
	}

	// Clicks a button of the current scene as Unity's UI would.
	public static void Click(string name)
	{
		// Throws KeyNotFoundException for a name the current scene has not registered, which is
		// why Main checks ContainsKey before calling.
		buttons[name]();
	}

	/// <summary>
	/// Reports the state after a run: the scene and time, the Player's HP and position if one
	/// exists, and a count of objects by name, so four pieces show as "Piece x4".
	/// </summary>
	static void Print()
	{
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
		GameObject player = GameObject.Find("Player");
		if (player)
			Console.WriteLine("Player HP " + player.GetComponent<CubeInfo>().HP.ToString("F0", CultureInfo.InvariantCulture) + " at " + player.transform.position);
		var counts = Object.FindObjectsOfType<GameObject>().GroupBy(go => go.name).Select(g => g.Key + " x" + g.Count());
		Console.WriteLine("Objects: " + string.Join(", ", counts));
		foreach (Text text in Object.FindObjectsOfType<Text>())
			Console.WriteLine("Text: " + text.text);
		// Engine.Step clears GUI.drawn just before sending OnGUI, so this lists only what the last
		// frame drew.
		foreach (string drawn in GUI.drawn)
			Console.WriteLine("GUI: " + drawn);
		Console.WriteLine("Cursor: " + (Cursor.visible ? "visible, " : "hidden, ") + Cursor.lockState);
	}

	/// <summary>
	/// Every object the host builds goes through here, as a named, tagged GameObject that is
	/// optionally parented.
	/// </summary>
	static GameObject Make(string name, string tag, Vector3 position, GameObject parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Effect(string name)
	{
		GameObject go = Make(name, "Untagged", Vector3.zero);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticleSystemRenderer>();
		return go;
	}

	// The assets that src/ loads by name, and the prefabs that they point at.
	public static void Setup()
	{
		// Without this guard, a second call would subscribe Layout again and lay every scene out
		// twice.
		if (ready)
			return;
		ready = true;
		SceneManager.sceneLoaded += Layout;

		Resources.Add("Impact", new AudioClip { name = "Impact" });
		// These are numbered paths under one folder, so Resources.LoadAll("deaths") returns all
		// ten clips in the order they were added. The four explosions below work the same way.
		for (int i = 1; i <= 10; i++)
			Resources.Add("deaths/" + i, new AudioClip { name = "death " + i });
		for (int i = 1; i <= 4; i++)
			Resources.Add("Explosions/" + i, new AudioClip { name = "explosion " + i });

		GameObject boom = Effect("Boom");
		boom.AddComponent<KillSelf>().delay = 2;
		Resources.Add("Effects/Boom", boom);
		GameObject rocket = Make("Rocket", "Untagged", Vector3.zero);
		// A layer of their own, which a rocket's sight rays pass through.
		rocket.layer = 8;
		// The rocket holds the Boom prefab's own ParticleSystem, the one registered as
		// "Effects/Boom".
		rocket.AddComponent<RocketScript>().boomParticles = boom.GetComponent<ParticleSystem>();
		rocket.AddComponent<FindEnemy>();
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<BoxCollider>().size = new Vector3(0.3f, 1, 0.3f);
		rocket.AddComponent<AudioSource>();
		rocket.AddComponent<Renderer>();
		// The trail is a child of the rocket, so it is part of the same prefab.
		GameObject trail = Make("RocketTrail", "Untagged", Vector3.zero, rocket);
		trail.AddComponent<ParticleSystem>();
		trail.AddComponent<ParticleSystemRenderer>();
		trail.AddComponent<AudioSource>();
		trail.AddComponent<RocketParticles>();
		Resources.Add("Effects/Rocket", rocket);

		// Both shooter prefabs come from one build. Only the tag differs (Red gets "Enemy" and
		// Blue gets "Friend"), along with the prefab name and the laser type.
		foreach (string side in new[] { "Red", "Blue" })
		{
			GameObject cube = Make(side + " Shooter Cube", side == "Red" ? "Enemy" : "Friend", Vector3.zero);
			cube.AddComponent<CubeInfo>();
			cube.AddComponent<Cube>();
			cube.AddComponent<FindEnemy>();
			cube.AddComponent<ShootLaser>();
			cube.AddComponent<ShootRockets>().rocketPrefab = rocket;
			cube.AddComponent<Obstacle>();
			cube.AddComponent<Rigidbody>();
			cube.AddComponent<BoxCollider>();
			cube.AddComponent<AudioSource>();
			cube.AddComponent<Light>();
			cube.AddComponent<Renderer>();
			Make("Core", "Untagged", Vector3.zero, cube).AddComponent<Renderer>();
			Resources.Add(side + " Shooter Cube", cube);

			// Red uses RedLaser and "Effects/RedLaser Hit", while Blue uses Laser and
			// "Effects/Laser Hit".
			string name = side == "Red" ? "RedLaser" : "Laser";
			GameObject hit = Effect(name + " Hit");
			hit.AddComponent<ParticleGravity>();
			hit.AddComponent<KillSelf>().delay = 1;
			Resources.Add("Effects/" + name + " Hit", hit);
			GameObject laser = Make(name, "Untagged", Vector3.zero);
			if (side == "Red")
				laser.AddComponent<RedLaser>().Particles = hit;
			else
				laser.AddComponent<Laser>().Particles = hit;
			laser.AddComponent<Rigidbody>();
			laser.AddComponent<BoxCollider>();
			// The laser is built at the origin, so the emitter starts 0.75 behind it on z.
			Make("Emitter", "Untagged", new Vector3(0, 0, -0.75f), laser);
			Resources.Add(name, laser);
		}

		GameObject playDeath = Make("PlayDeath", "Untagged", Vector3.zero);
		playDeath.AddComponent<AudioSource>();
		playDeath.AddComponent<DeathSound>();
		Resources.Add("PlayDeath", playDeath);

		GameObject babies = Make("Babies", "Untagged", Vector3.zero);
		babies.AddComponent<BabyController>();
		for (int i = 0; i < 4; i++)
		{
			// i % 2 and the integer division i / 2 give the corners of a square. For i = 0..3 they
			// yield (-0.5, -0.5), (0.5, -0.5), (-0.5, 0.5) and (0.5, 0.5) in x and z, which the
			// factor 0.6 scales to ±0.3.
			GameObject baby = Make("Baby", "Untagged", new Vector3(i % 2 - 0.5f, 0, i / 2 - 0.5f) * 0.6f, babies);
			baby.AddComponent<CubeChildren>();
			baby.AddComponent<Rigidbody>();
			baby.AddComponent<ParticleSystemRenderer>();
		}
		Resources.Add("Babies", babies);

		Resources.Add("FireTrail", Effect("FireTrail"));
		GameObject sparks = Make("Sparks", "Untagged", Vector3.zero);
		sparks.AddComponent<ParticleSystem>();
		sparks.AddComponent<KillSelf>().delay = 0.5f;
		Resources.Add("Sparks", sparks);
	}

	/// <summary>
	/// Runs from sceneLoaded after the old scene's root objects that are not kept have been killed.
	/// </summary>
	static void Layout(Scene scene)
	{
		buttons.Clear();
		if (scene.name == "MainMenu")
		{
			GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0, 0, -150));
			cam.AddComponent<Camera>();
			cam.AddComponent<MainMenuCam>();
			GameObject menu = Make("MainMenu", "Untagged", Vector3.zero);
			menu.AddComponent<MainMenu>();
			menu.AddComponent<QuitOnEscapeOrBack>();
			Make("BluSpawn", "BluSpawn", new Vector3(-60, 0, 0)).AddComponent<SpawnPoint>();
			Make("RedSpawn", "RedSpawn", new Vector3(60, 0, 0)).AddComponent<SpawnPoint>();

			// How2Play and Close are added disabled. Engine.Step gives a disabled component no
			// messages, so the Help and Close buttons work by enabling them.
			GameObject help = Make("Help", "Untagged", Vector3.zero);
			GameObject panel = Make("Help Panel", "Untagged", Vector3.zero);
			panel.AddComponent<RectTransform>().localScale = Vector3.zero;
			How2Play how = help.AddComponent<How2Play>();
			how.thing = panel;
			how.enabled = false;
			Close close = help.AddComponent<Close>();
			close.thing = panel;
			close.enabled = false;
			buttons["Help"] = () => how.enabled = true;
			buttons["Close"] = () => close.enabled = true;

			// Play and Quit start inactive and a click activates them, so their components first
			// run on the next Step.
			GameObject play = Make("Play", "Untagged", Vector3.zero);
			play.AddComponent<LoadLevel1>();
			play.AddComponent<AudioSource>();
			play.AddComponent<ClickSound1>();
			play.AddComponent<RandPitch>();
			play.SetActive(false);
			buttons["Play"] = () => play.SetActive(true);
			// This local hides the static quit flag inside Layout. Each button's lambda captures
			// the GameObject, not the flag.
			GameObject quit = Make("Quit", "Untagged", Vector3.zero);
			quit.AddComponent<CloseGame>();
			quit.SetActive(false);
			buttons["Quit"] = () => quit.SetActive(true);
		}
		else if (scene.name == "Cube")
		{
			Make("DoStuff", "Untagged", Vector3.zero).AddComponent<DoStuff>();

			// The player is tagged "Friend", the same tag as the Blue shooter prefab.
			GameObject player = Make("Player", "Friend", Vector3.zero);
			player.AddComponent<CubeInfo>();
			player.AddComponent<Player>();
			player.AddComponent<Rigidbody>();
			player.AddComponent<BoxCollider>();
			player.AddComponent<AudioSource>();
			player.AddComponent<Light>();
			player.AddComponent<Renderer>();
			player.AddComponent<BoxGravity>();
			player.AddComponent<PlanetGravity>();
			player.AddComponent<Obstacle>();
			for (int i = 0; i < 4; i++)
			{
				// Uses the same corner pattern as the babies, scaled by 0.5 to ±0.25, with each
				// piece shrunk to 0.3.
				GameObject piece = Make("Piece", "Untagged", new Vector3(i % 2 - 0.5f, 0, i / 2 - 0.5f) * 0.5f, player);
				piece.transform.localScale = Vector3.one * 0.3f;
				piece.AddComponent<PlayerChildren>();
				piece.AddComponent<BoxCollider>();
				piece.AddComponent<Renderer>();
			}
			GameObject light = Make("Player Light", "Untagged", Vector3.zero, player);
			light.AddComponent<Light>();
			light.AddComponent<ChangeTheColor>();

			GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0, 1, -5));
			cam.AddComponent<Camera>();
			cam.AddComponent<CameraOrbit>().player = player;
			// In Engine.Simulate a pair is tested only if at least one collider sits under a
			// Rigidbody. Being a trigger turns the camera's overlaps into OnTriggerEnter,
			// OnTriggerStay and OnTriggerExit messages instead of collisions.
			cam.AddComponent<BoxCollider>().isTrigger = true;
			cam.AddComponent<Rigidbody>();
			Make("Orientor", "Orientor", Vector3.zero).AddComponent<PlayerOrientation>();

			// Blue first: a wave starts only while no enemy is left.
			Make("BluSpawn", "BluSpawn", new Vector3(0, 0, -120)).AddComponent<WaveSpawn>();
			Make("RedSpawn", "RedSpawn", new Vector3(0, 0, 120)).AddComponent<WaveSpawn>();

			Make("HealthBar", "Untagged", Vector3.zero).AddComponent<HealthBar>();
			GameObject left = Make("Enemies Left", "Untagged", Vector3.zero);
			left.AddComponent<Text>();
			left.AddComponent<EnemysLeft>();
			Make("PlayerGUI", "Untagged", Vector3.zero).AddComponent<PlayerGUI>();
			GameObject menu = Make("Menu", "Untagged", Vector3.zero);
			GameObject back = Make("Main Menu", "Untagged", Vector3.zero, menu);
			back.AddComponent<LoadMenu>();
			back.SetActive(false);
			buttons["Main Menu"] = () => back.SetActive(true);
			GameObject quit = Make("Quit", "Untagged", Vector3.zero, menu);
			quit.AddComponent<CloseGame>();
			quit.SetActive(false);
			buttons["Quit"] = () => quit.SetActive(true);
			Make("WinText", "Untagged", Vector3.zero).AddComponent<Text>().text = "You win!";

			GameObject zone = Make("Gravity Zone", "BoxGravity", new Vector3(0, -60, 0));
			zone.transform.localScale = Vector3.one * 40;
			zone.AddComponent<BoxCollider>().isTrigger = true;
			GameObject planet = Make("Planet", "Planet", new Vector3(80, 0, 0));
			planet.transform.localScale = Vector3.one * 20;
			var mesh = new Mesh { name = "Planet" };
			// Bits 0, 1 and 2 of i pick x, y and z, giving the eight corners of a unit cube
			// centred on the origin. For example, i = 5 (binary 101) gives (1, 0, 1) - 0.5 = (0.5,
			// -0.5, 0.5).
			mesh.vertices = Enumerable.Range(0, 8).Select(i => new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1) - Vector3.one / 2).ToArray();
			// Each normal points from the centre through its corner, so (0.5, -0.5, 0.5) gives
			// about (0.58, -0.58, 0.58).
			mesh.normals = mesh.vertices.Select(v => v.normalized).ToArray();
			planet.AddComponent<MeshFilter>().mesh = mesh;
			planet.AddComponent<MeshCollider>();
			planet.AddComponent<PlanetObstacles>();
			// A second, trigger box around the planet. It is the planet's only BoxCollider, so the
			// next line finds it and sets its size to 3.
			planet.AddComponent<BoxCollider>().isTrigger = true;
			planet.GetComponent<BoxCollider>().size = Vector3.one * 3;
			GameObject obstacle = Make("Obstacle", "Obstacle", new Vector3(-20, 0, 20));
			obstacle.transform.localScale = Vector3.one * 4;
			obstacle.AddComponent<Obstacle>();
			obstacle.AddComponent<Renderer>();
			obstacle.AddComponent<BoxCollider>();
		}
	}
}
