// Stand-in for the Unity engine: the built-in components, plain drawing and sound. No renderer and
// no sound output. Not Unity's code; written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }

		// Away from the centre, weaker with distance, nothing beyond the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude < explosionRadius)
				AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		// An axis-aligned box at the transform's position: BoxCollider.size (else 1) times localScale.
		internal void Box(out Vector3 min, out Vector3 max)
		{
			var box = this as BoxCollider;
			Vector3 size = box != null ? box.size : Vector3.one, scale = transform.localScale;
			var half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) / 2;
			min = transform.position - half;
			max = transform.position + half;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0, a1, b0, b1;
			Box(out a0, out a1);
			other.Box(out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// A 60 degree field of view over Screen.width by Screen.height pixels.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(30 * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2 - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;

		public void Play() { }

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null)
				Debug.LogError("PlayOneShot was called with a null AudioClip.");
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); }

		public void SetColor(string name, Color color) { colors[name] = color; }

		public Color GetColor(string name)
		{
			Color c;
			colors.TryGetValue(name, out c);
			return c;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		Particle[] particles = new Particle[0];

		public struct Particle
		{
			public Vector3 velocity;
		}

		public int GetParticles(Particle[] buffer)
		{
			int count = Math.Min(buffer.Length, particles.Length);
			Array.Copy(particles, buffer, count);
			return count;
		}

		public void SetParticles(Particle[] buffer, int count) { particles = buffer.Take(count).ToArray(); }
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] normals = new Vector3[0];

		// A copy each way, as in Unity.
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }

		// Normals and bounds serve the renderer, which the stand-in has not.
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	// Each text drawn in the frame's OnGUI pass goes into drawn; a button is clicked in the frame
	// whose text the host put in click.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static List<string> drawn = new List<string>();
		public static string click;

		public static void Label(Rect position, string text) { drawn.Add(text); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void Label(string text) { GUI.drawn.Add(text); }
		public static void Label(string text, GUIStyle style) { GUI.drawn.Add(text); }

		public static bool Button(string text)
		{
			GUI.drawn.Add(text);
			return text == GUI.click;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
