using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test lays out what it needs and lets its inputs go.
public abstract class Play : IDisposable
{
	protected Play() { Program.Setup(); }

	public void Dispose()
	{
		foreach (string name in new[] { "Fire1", "Cancel", "Escape", "Vertical", "Horizontal", "Jump", "Dampen", "Mouse X", "Mouse Y", "Mouse ScrollWheel" })
			Input.Set(name, 0);
		Time.timeScale = 1;
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			Engine.Step(1 / 60f);
	}

	protected static void Load(string scene) { SceneManager.LoadScene(scene); }

	// The level without its waves, so that only the test's own cubes fight.
	protected static GameObject QuietLevel()
	{
		Load("Cube");
		foreach (WaveSpawn spawn in Object.FindObjectsOfType<WaveSpawn>())
			spawn.enabled = false;
		Run(1 / 60f);
		return GameObject.Find("Player");
	}

	protected static GameObject Spawn(string asset, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(Resources.Load(asset) as GameObject, position, rotation);
	}

	// A still cube of one side, with no scripts of its own but its HP.
	protected static GameObject Target(string tag, Vector3 position)
	{
		var target = new GameObject("Target") { tag = tag };
		target.transform.position = position;
		target.AddComponent<CubeInfo>();
		target.AddComponent<Rigidbody>();
		target.AddComponent<BoxCollider>();
		return target;
	}

	protected static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

	protected static float HP(GameObject cube) { return cube.GetComponent<CubeInfo>().HP; }

	protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
}
