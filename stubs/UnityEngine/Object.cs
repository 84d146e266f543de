// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// Transform) with Instantiate and Destroy. Not Unity's code; written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copies = new List<GameObject>();
			GameObject root = CloneTree(source, map, copies);
			foreach (Object copy in map.Values)
				Remap(copy, map);
			root.transform.parentTransform = null;
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (GameObject copy in copies)
				copy.Enter();
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> copies)
		{
			var copy = (GameObject)source.MemberwiseClone();
			map[source] = copy;
			copies.Add(copy);
			foreach (Component c in source.components)
				map[c] = (Object)c.MemberwiseClone();
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map, copies);
			return copy;
		}

		// Fields that point into the cloned hierarchy point at the clones, as Unity's serialisation does;
		// each renderer gets its own material.
		static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					Object target;
					if (value is Object && map.TryGetValue((Object)value, out target))
						f.SetValue(copy, target);
					else if (value is Material)
						f.SetValue(copy, new Material((Material)value));
					else if (value is IList && value.GetType().IsGenericType)
					{
						var list = (IList)Activator.CreateInstance(value.GetType());
						foreach (Object item in (IList)value)
							list.Add(map[item]);
						f.SetValue(copy, list);
					}
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Marks the hierarchy's root even when a child is passed, unlike Unity, where
			// DontDestroyOnLoad works only on root objects.
			go.transform.root.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Active().SelectMany(go => new Object[] { go }.Concat(go.components)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, inScene, kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Enter();
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		internal void Enter()
		{
			inScene = true;
			Engine.objects.Add(this);
			foreach (MonoBehaviour c in components.OfType<MonoBehaviour>())
			{
				c.awoken = c.started = false;
				Engine.pending.Add(c);
			}
		}

		internal void Leave()
		{
			inScene = false;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Leave();
		}

		internal void Kill()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.Kill();
			if (transform.parentTransform != null)
				transform.parentTransform.children.Remove(transform);
			Leave();
		}

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Only sets the flag, unlike Unity, where SetActive also sends OnEnable or OnDisable to
		/// the object's behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(need.type) == null)
					AddComponent(need.type);
			}
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			var t = c as Transform;
			if (t != null)
			{
				t.localPosition = transform.localPosition;
				t.localRotation = transform.localRotation;
				t.localScale = transform.localScale;
				t.parentTransform = transform.parentTransform;
				t.children = transform.children;
				if (t.parentTransform != null)
					t.parentTransform.children[t.parentTransform.children.IndexOf(transform)] = t;
				foreach (Transform child in t.children)
					child.parentTransform = t;
				components[components.IndexOf(transform)] = t;
				transform = t;
			}
			else
				components.Add(c);
			// The new behaviour waits in Engine.pending, unlike Unity, where AddComponent calls
			// Awake at once on an active object.
			if (inScene && c is MonoBehaviour)
				Engine.pending.Add((MonoBehaviour)c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>()
		{
			return transform.GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Active().FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Active().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>(gameObject.components.OfType<T>());
			foreach (Transform child in transform.children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentTransform)
			{
				T c = t.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		// Turning a behaviour on sends OnEnable at once.
		public bool enabled
		{
			get { return on; }
			// Turning off sends no OnDisable here, unlike Unity.
			set
			{
				bool was = on;
				on = value;
				if (value && !was && gameObject.inScene && gameObject.activeInHierarchy)
				{
					if (!awoken)
					{
						awoken = true;
						Engine.Message(this, "Awake", null);
					}
					Engine.Message(this, "OnEnable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Ignores the parent's scale, unlike Unity, whose world position scales the local
			// offset by the parents' scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// A new parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform
	{
	}
}
