// Engine stand-in: a plain replacement for the parts of the Unity engine that the scripts in src/ and
// the example call, written from those callers. It draws, plays and simulates nothing. Host is the
// engine's own side: it loads the scenes that the example builds in code and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	#region Objects
	//------------------------------------------------------------------
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		//True while it lives
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static void DestroyImmediate(Object obj)
		{
			// Only a GameObject is accepted here; Unity's DestroyImmediate also takes a component
			// and then removes just that component.
			Host.Destroy((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		//Prefabs are engine assets: a copy by name
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			// Unity copies the original with all its components and children. Here the copy is an
			// empty object named after the original plus "(Clone)", and any T other than
			// GameObject comes back null.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.parent = parent;
			return copy as T;
		}

		//The live components of that type, on active objects
		public static Object[] FindObjectsOfType(Type type)
		{
			return Host.Components().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
		}
	}

	//------------------------------------------------------------------
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);

			if (inScene)
				Host.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);

			// During a scene load, Awake waits until the whole scene is built; Unity sends Awake
			// as soon as a component is added to an active object.
			if (!Host.loading && activeInHierarchy)
				Host.Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;

			if (was != activeInHierarchy)
				Host.Activate(this, !was);
		}
	}

	//------------------------------------------------------------------
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}
	}

	//------------------------------------------------------------------
	public class Transform : Component
	{
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The local position is kept, so the world position moves with the new parent;
				// Unity's parent setter keeps the world position.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		//Children move with their parent
		public Vector3 position
		{
			// Position only adds the parents' offsets; Unity also applies their rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}
	}
	#endregion

	#region Values
	//------------------------------------------------------------------
	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
	#endregion

	#region Services
	//------------------------------------------------------------------
	public static class Random
	{
		private static System.Random random = new System.Random();

		//Both ends included
		public static float Range(float min, float max)
		{
			return min + (max - min) * random.Next(0x1000001) / 0x1000000;
		}

		//The top left out
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame counts as exactly frameTime, not the real time Unity measures.
		/// </summary>
		public static float deltaTime { get { return Host.frameTime * timeScale; } }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> saved = new Dictionary<string, object>();

		/// <summary>
		/// Values are kept in memory only, unlike Unity, which writes them to disk.
		/// </summary>
		public static int GetInt(string key) { return saved.TryGetValue(key, out object value) ? (int)value : 0; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static string GetString(string key) { return saved.TryGetValue(key, out object value) ? (string)value : ""; }
		public static void SetString(string key, string value) { saved[key] = value; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void LoadLevel(string name)
		{
			// The scene is replaced before this call returns; in Unity the load completes on the
			// next frame.
			Host.Load(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		//A text file of the Resources folder beside the game, else a blank prefab
		public static Object Load(string path)
		{
			// Reads a file from a Resources folder beside the program. A missing path gives a
			// blank GameObject where Unity gives null, and a missing folder throws.
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
			if (files.Length > 0)
				return new TextAsset { name = path, text = File.ReadAllText(files[0]) };
			return new GameObject(path, false);
		}
	}
	#endregion

	#region Components
	//------------------------------------------------------------------
	public class Canvas : Behaviour { }

	public class BoxCollider2D : Behaviour { }

	public class Animator : Behaviour
	{
		public float speed = 1;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	#endregion

	#region GUI
	//------------------------------------------------------------------
	//Draws nothing, and no button is ever pressed
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
	}

	public class GUIStyle
	{
		public float fixedHeight;
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(string style) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Label(string text) { }
		public static void Space(float pixels) { }
		public static bool Button(string text) { return false; }
	}
	#endregion

	#region Host
	//------------------------------------------------------------------
	/// <summary>
	/// The engine's own side, called by the example and the tests: scenes, frames and quitting.
	/// </summary>
	public static class Host
	{
		//A power of two, so that time adds up exactly
		public const float frameTime = 1 / 32f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;

		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static List<Routine> routines = new List<Routine>();
		private static List<Action> later = new List<Action>();

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		//------------------------------------------------------------------
		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		//Ends what DontDestroyOnLoad did not keep, then builds the scene and wakes it
		internal static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!Root(go).kept)
					Destroy(go);

			Application.loadedLevelName = name;
			int first = objects.Count;
			loading = true;
			scenes[name]();
			loading = false;

			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go.activeInHierarchy)
					foreach (Component component in go.components.ToArray())
						Wake(component);
		}

		//An answer of a plug-in, given at the start of the next frame
		public static void Later(Action answer)
		{
			later.Add(answer);
		}

		//------------------------------------------------------------------
		public static void Frame()
		{
			Action[] answers = later.ToArray();
			later.Clear();
			foreach (Action answer in answers)
				answer();

			MonoBehaviour[] live = Components().OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour behaviour in live)
				if (Running(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}

			foreach (MonoBehaviour behaviour in live)
				if (Running(behaviour))
				{
					Send(behaviour, "Update");
					// OnGUI is sent once a frame here; Unity may send it several times a frame,
					// once for each GUI event.
					Send(behaviour, "OnGUI");
				}

			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && Running(routine.owner) && (routine.wait -= Time.deltaTime) <= 0)
					Advance(routine);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < seconds / frameTime; i++)
				Frame();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>().ToArray())
				Send(behaviour, "OnApplicationQuit");
		}

		//Ends every object and clears the saved data and the time scale, for a clean start
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Destroy(go);

			routines.Clear();
			later.Clear();
			PlayerPrefs.saved.Clear();
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		//------------------------------------------------------------------
		internal static IEnumerable<Component> Components()
		{
			return objects.SelectMany(go => go.components).ToArray();
		}

		internal static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (!behaviour)
				return;

			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}

			//A copy destroyed in its Awake gets no OnEnable
			if (behaviour && behaviour.enabled && !behaviour.onEnabled)
			{
				behaviour.onEnabled = true;
				Send(behaviour, "OnEnable");
			}
		}

		internal static void Activate(GameObject go, bool active)
		{
			if (loading)
				return;

			foreach (Component component in go.components.ToArray())
				if (active)
					Wake(component);
				else if (component is MonoBehaviour behaviour && behaviour.onEnabled)
					Disable(behaviour);

			for (int i = 0; i < go.transform.childCount; i++)
				if (go.transform.GetChild(i).gameObject.activeSelf)
					Activate(go.transform.GetChild(i).gameObject, active);
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed)
				return;

			for (int i = 0; i < go.transform.childCount; i++)
				Destroy(go.transform.GetChild(i).gameObject);

			go.destroyed = true;
			objects.Remove(go);

			foreach (Component component in go.components)
			{
				component.destroyed = true;
				if (component is MonoBehaviour behaviour && behaviour.onEnabled)
					Disable(behaviour);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		//------------------------------------------------------------------
		private static void Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				routines.Remove(routine);
			else
				routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
		}

		private static void Disable(MonoBehaviour behaviour)
		{
			behaviour.onEnabled = false;
			routines.RemoveAll(routine => routine.owner == behaviour);
			Send(behaviour, "OnDisable");
		}

		private static bool Running(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static GameObject Root(GameObject go)
		{
			return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
		}

		//Messages are found by name, private ones included
		private static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
	#endregion
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		/// <summary>
		/// There is always one EventSystem here; in Unity, current is the scene's active
		/// EventSystem component and can be null.
		/// </summary>
		public static EventSystem current = new EventSystem();

		public GameObject currentSelectedGameObject;
	}
}
