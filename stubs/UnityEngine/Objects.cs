// Stand-in for the Unity engine (UnityEngine): objects, components and the value types that the game's scripts use.
// No renderer and no audio device: sprites and clips are named placeholders, and a playing clip is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object equals null and tests false.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Clone(source, parent, copies);
			copy.name = source.name + "(Clone)";
			foreach (var pair in copies)
			{
				if (pair.Key is Component from && !(from is Transform))
				{
					// Only public instance fields are copied, and a plain object such as an Other
					// is shared with the original, unlike Unity, which also copies private
					// SerializeField fields and duplicates serializable class values.
					foreach (var field in from.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
					{
						field.SetValue(pair.Value, Copy(field.GetValue(from), copies));
					}
				}
			}
			EngineLoop.Awaken(copy);
			return (T)copies[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject(source.name);
			copy.transform.parent = parent;
			copy.transform.position = source.transform.position;
			copy.activeSelf = source.activeSelf;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (var component in source.components.Where(c => !(c is Transform)))
			{
				copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
			}
			foreach (Transform child in source.transform)
			{
				Clone(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static object Copy(object value, Dictionary<object, object> copies)
		{
			if (value == null)
			{
				return null;
			}
			if (copies.TryGetValue(value, out var copy))
			{
				return copy;
			}
			if (value is Array array)
			{
				var items = (Array)array.Clone();
				for (int i = 0; i < items.Length; i++)
				{
					items.SetValue(Copy(array.GetValue(i), copies), i);
				}
				return items;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var items = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
				{
					items.Add(Copy(item, copies));
				}
				return items;
			}
			return value;
		}

		/// <summary>
		/// Takes effect at once here, unlike Unity, which delays destruction until after the
		/// current Update loop; the object leaves searches and tests false immediately.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.parent = null;
				EngineLoop.roots.Remove(go.transform);
				go.MarkDestroyed();
			}
			else if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.LiveComponents().OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			EngineLoop.roots.Add(transform);
		}

		public Transform transform { get; }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			EngineLoop.Awaken(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			var component = Attach((Component)Activator.CreateInstance(componentType, true));
			EngineLoop.Awaken(this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			transform.children.ForEach(t => t.gameObject.MarkDestroyed());
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// A plain position that does not follow the parent: moving a parent leaves its children
		/// where they were, unlike Unity.
		/// </summary>
		public Vector3 position;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				(parentTransform is null ? EngineLoop.roots : parentTransform.children).Remove(this);
				parentTransform = value;
				(parentTransform is null ? EngineLoop.roots : parentTransform.children).Add(this);
			}
		}

		/// <summary>
		/// Matches direct children by exact name only, unlike Unity, where a name containing / is a
		/// path into deeper children.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(t => t.name == n);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		bool muted;

		public bool mute
		{
			get => muted;
			set
			{
				muted = value;
				Debug.Log(value ? "Music: muted" : "Music: on");
			}
		}

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Music: " + clip.name + (mute ? " (muted)" : ""));
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && this == v;

		public override int GetHashCode() => (x, y, z).GetHashCode();

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these two keys exist here, so the host's key command rejects every other Unity
		/// KeyCode name.
		/// </summary>
		None,
		T
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class HideInInspectorAttribute : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
