// Stand-in for the Unity engine's player loop and scene manager: Awake, Start and Update, coroutines, key presses
// and scene loads at the end of a frame. A host drives it frame by frame and builds each scene's objects when it loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static int loading;
		static int frameCount;
		internal static string activeScene = string.Empty;
		internal static string pendingScene;

		// Builds the named scene's objects; the engine awakes them once the whole scene stands.
		public static Action<string> SceneBuilder;

		static bool Busy => pendingScene != null || coroutines.Count > 0 || Waiting().Any();

		static List<MonoBehaviour> Waiting() => LiveComponents().OfType<MonoBehaviour>().Where(b => b.awoken && !b.started && b.enabled).ToList();

		public static void Build(Action build)
		{
			loading++;
			try
			{
				build();
			}
			finally
			{
				loading--;
			}
			roots.ToList().ForEach(t => Awaken(t.gameObject));
		}

		public static void PressKey(KeyCode key) => keysDown.Add(key);

		public static void RunUntilIdle()
		{
			int frames = 0;
			do
			{
				Frame();
			}
			while (Busy && ++frames < 10000);
		}

		static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> waiting;
			while ((waiting = Waiting()).Count > 0)
			{
				foreach (var b in waiting)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in LiveComponents().OfType<MonoBehaviour>().Where(b => b.started && b.enabled))
			{
				Call(b, "Update");
			}
			keysDown.Clear();
			foreach (var c in coroutines.ToList())
			{
				if (c.frame < frameCount && Ready(c.routine.Current, c))
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			if (pendingScene != null)
			{
				var scene = pendingScene;
				pendingScene = null;
				roots.Where(t => !t.gameObject.kept).ToList().ForEach(t => Object.Destroy(t.gameObject));
				activeScene = scene;
				Build(() => SceneBuilder(scene));
			}
		}

		// A fresh engine, as a new start of the program has it.
		public static void Reset()
		{
			roots.ToList().ForEach(t => Object.Destroy(t.gameObject));
			coroutines.Clear();
			keysDown.Clear();
			activeScene = string.Empty;
			pendingScene = null;
			SceneBuilder = null;
			Time.time = 0;
			PlayerPrefs.values = null;
			GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
		}

		internal static IEnumerable<Component> LiveComponents()
		{
			var found = new List<Component>();
			void Walk(Transform t)
			{
				if (t.gameObject.activeSelf)
				{
					found.AddRange(t.gameObject.components);
					t.children.ForEach(Walk);
				}
			}
			roots.ToList().ForEach(Walk);
			return found;
		}

		internal static void Awaken(GameObject go)
		{
			if (loading > 0 || !go.activeInHierarchy)
			{
				return;
			}
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			go.transform.children.ToList().ForEach(t => Awaken(t.gameObject));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(object current, Coroutine c)
		{
			if (current is Coroutine inner)
			{
				return inner.done;
			}
			return Time.time >= c.resumeAt;
		}

		static void Step(Coroutine c)
		{
			try
			{
				c.done = !c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				c.done = true;
			}
			c.frame = frameCount;
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		static void Call(MonoBehaviour b, string method)
		{
			try
			{
				// A Start or other message declared to return IEnumerator is invoked, but its
				// routine never runs here, unlike Unity, which runs such a Start as a coroutine.
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static bool KeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at a thirtieth of a second per frame, unlike Unity, where it is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 30;

		public static float time { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => EngineLoop.KeyDown(key);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		public GameObject[] GetRootGameObjects() => EngineLoop.roots.Select(t => t.gameObject).Where(go => !go.kept).ToArray();
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => EngineLoop.pendingScene = sceneName;

		public static Scene GetActiveScene() => new Scene { name = EngineLoop.activeScene };
	}
}
