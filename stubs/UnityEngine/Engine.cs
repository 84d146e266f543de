// Stand-in for the Unity engine: the frame (host member Engine.Step), messages, physics, time,
// input, resources, scenes and the application. Not Unity's code; written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool inFrame;
		static Dictionary<KeyValuePair<Collider, Collider>, bool> contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Step(float seconds)
		{
			inFrame = true;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			// Unity calls Awake and OnEnable as soon as an active object is created, even when the
			// component is disabled. This stub calls them only inside Step, and only for enabled
			// components on active objects in the scene.
			List<MonoBehaviour> ready = pending.Where(Ready).ToList();
			foreach (MonoBehaviour b in ready.Where(b => !b.awoken))
			{
				b.awoken = true;
				Message(b, "Awake", null);
				Message(b, "OnEnable", null);
			}
			foreach (MonoBehaviour b in ready.Where(Ready))
			{
				pending.Remove(b);
				b.started = true;
				Message(b, "Start", null);
			}
			pending.RemoveAll(b => b.destroyed || !b.gameObject.inScene);

			// Moves bodies by velocity and drag only, once per frame. Unlike Unity, there is no
			// gravity, no pushing apart on contact and no FixedUpdate message.
			Simulate(Time.deltaTime);
			Send("Update");
			Send("LateUpdate");
			GUI.drawn.Clear();
			Send("OnGUI");
			GUI.click = null;

			foreach (var due in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(due);
				Kill(due.Key);
			}
			Input.EndFrame();
			inFrame = false;
			SceneManagement.SceneManager.LoadRequested();
		}

		static bool Ready(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy && b.enabled;
		}

		internal static void Kill(Object obj)
		{
			if (!obj)
				return;
			var go = obj as GameObject;
			if (go != null)
				go.Kill();
			else
			{
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		internal static IEnumerable<GameObject> Active()
		{
			return objects.Where(go => go.activeInHierarchy).ToList();
		}

		// Messages are found by name, public or private, with or without their one parameter.
		internal static void Message(Component target, string name, object arg)
		{
			string key = target.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		static bool Receives(Component c)
		{
			var b = c as MonoBehaviour;
			return b != null && b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void Send(string name)
		{
			foreach (GameObject go in Active())
				SendTo(go, name, null);
		}

		static void SendTo(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToList().Where(Receives))
				Message(c, name, arg);
		}

		static void Simulate(float dt)
		{
			List<Component> parts = Active().SelectMany(go => go.components).ToList();
			foreach (Rigidbody rb in parts.OfType<Rigidbody>())
			{
				rb.velocity *= Mathf.Clamp(1 - rb.drag * dt, 0, 1);
				rb.angularVelocity *= Mathf.Clamp(1 - rb.angularDrag * dt, 0, 1);
				rb.transform.position += rb.velocity * dt;
				float speed = rb.angularVelocity.magnitude;
				if (speed > 0)
					rb.transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			}

			Collider[] cols = parts.OfType<Collider>().Where(c => c.enabled).ToArray();
			bool[] moving = cols.Select(c => c.GetComponentInParent<Rigidbody>() != null).ToArray();
			var now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
			for (int i = 0; i < cols.Length; i++)
			{
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!(moving[i] || moving[j]) || a.transform.root == b.transform.root || !a.Overlaps(b))
						continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					bool trigger = a.isTrigger || b.isTrigger, began = !contacts.ContainsKey(pair);
					now[pair] = trigger;
					if (trigger && began)
						Both(pair, "OnTriggerEnter");
					if (trigger)
						Both(pair, "OnTriggerStay");
					else if (began)
					{
						// Only OnCollisionEnter is sent here, whereas Unity also sends
						// OnCollisionStay and OnCollisionExit.
						SendTo(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
						SendTo(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
					}
				}
			}
			foreach (var gone in contacts.Where(c => c.Value && !now.ContainsKey(c.Key)))
				Both(gone.Key, "OnTriggerExit");
			contacts = now;
		}

		static void Both(KeyValuePair<Collider, Collider> pair, string name)
		{
			if (pair.Key.gameObject)
				SendTo(pair.Key.gameObject, name, pair.Value);
			if (pair.Value.gameObject)
				SendTo(pair.Value.gameObject, name, pair.Key);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collision(GameObject other) { gameObject = other; }
	}

	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Transform transform;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest collider box on the ray; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore))
					continue;
				Vector3 min, max;
				c.Box(out min, out max);
				float near = 0, far = float.MaxValue;
				bool inside = true, miss = false;
				for (int k = 0; k < 3; k++)
				{
					inside &= origin[k] > min[k] && origin[k] < max[k];
					if (Math.Abs(d[k]) < 1e-9f)
					{
						miss |= origin[k] < min[k] || origin[k] > max[k];
						continue;
					}
					float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || miss || near > far || near > best)
					continue;
				best = near;
				found = true;
				hitInfo.point = origin + d * near;
				hitInfo.distance = near;
				hitInfo.collider = c;
				hitInfo.transform = c.transform;
			}
			return found;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	// Buttons, axes and keys share one table, set by the host.
	public static class Input
	{
		static Dictionary<string, float> values = new Dictionary<string, float>();
		static HashSet<string> down = new HashSet<string>();
		public static Vector3 mousePosition;

		public static void Set(string name, float value)
		{
			if (value != 0 && GetAxis(name) == 0)
				down.Add(name);
			values[name] = value;
		}

		internal static void EndFrame() { down.Clear(); }

		/// <summary>
		/// An unset name gives 0 here, where Unity throws ArgumentException for an axis that is not
		/// set up.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return values.TryGetValue(name, out v) ? v : 0;
		}

		public static bool GetButton(string name) { return GetAxis(name) != 0; }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
	}

	// The assets that the editor would have packed, added by the host.
	public static class Resources
	{
		static List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		public static void Add(string path, Object asset)
		{
			assets.RemoveAll(a => a.Key == path);
			assets.Add(new KeyValuePair<string, Object>(path, asset));
			var go = asset as GameObject;
			if (go != null)
				go.Leave();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			return assets.Where(a => a.Key == path && type.IsInstanceOfType(a.Value)).Select(a => a.Value).FirstOrDefault();
		}

		public static Object[] LoadAll(string folder)
		{
			return assets.Where(a => a.Key.StartsWith(folder + "/")).Select(a => a.Value).ToArray();
		}
	}

	public static class Application
	{
		public static event Action quitting;
		public static void Quit() { if (quitting != null) quitting(); }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// Raised after a scene's objects are gone; the host lays the new scene out here.
		public static event Action<Scene> sceneLoaded;
		static Scene active;
		static string requested;

		/// <summary>
		/// Outside a frame the load completes within this call, where Unity finishes LoadScene in
		/// the next frame.
		/// </summary>
		public static void LoadScene(string name)
		{
			if (requested == null)
				requested = name;
			if (!Engine.inFrame)
				LoadRequested();
		}

		public static void LoadSceneAsync(string name) { LoadScene(name); }

		// The active scene is the only one, which Unity does not unload.
		public static bool UnloadScene(string name) { return false; }

		public static Scene GetActiveScene() { return active; }

		internal static void LoadRequested()
		{
			if (requested == null)
				return;
			foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null && !go.kept).ToList())
				go.Kill();
			active = new Scene { name = requested };
			requested = null;
			Time.timeSinceLevelLoad = 0;
			if (sceneLoaded != null)
				sceneLoaded(active);
		}
	}
}
