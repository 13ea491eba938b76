// Stand-in for the Unity engine, which can't run here: only the members that src/ and example/
// call, written from those calls. Engine is its host side, the player loop that Unity runs; what
// Unity would play or show prints one line instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class SerializeField : Attribute { }

	/// <summary>
	/// The player loop: Step runs one frame, starting with a pending scene load.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new();
		public static bool quit;
		internal static string scene, pending;
		internal static AsyncOperation loading;
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();

		public static void Step(float seconds)
		{
			if (pending != null)
				Load(pending);
			Time.deltaTime = seconds * Time.timeScale;
			var scripts = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var b in scripts.Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in scripts.Where(b => b.gameObject.activeInHierarchy))
				b.Call("Update");
			// Every routine advances one step each frame whatever it yielded. Unity instead waits
			// on yield instructions such as WaitForSeconds.
			foreach (var r in routines.ToList())
				if (!r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext())
					routines.Remove(r);
			// Progress grows a fixed 0.3 per frame, so a load finishes on the third frame. In
			// Unity it follows the real loading work.
			if (loading != null && (loading.progress += 0.3f) >= 0.9f)
			{
				loading.isDone = true;
				pending = loading.scene;
			}
		}

		/// <summary>
		/// Drops every object that DontDestroyOnLoad does not keep, builds the scene and wakes it.
		/// </summary>
		static void Load(string name)
		{
			pending = null;
			loading = null;
			foreach (var g in Objects.Where(g => g.transform.parent == null && !g.kept).ToList())
				Object.Destroy(g);
			int first = Objects.Count;
			SceneManager.scenes[name]();
			scene = name;
			Console.WriteLine($"scene {name} loaded");
			foreach (var g in Objects.Skip(first).Where(g => g.transform.parent == null).ToList())
				Wake(g);
		}

		/// <summary>
		/// Awake (the first time) then OnEnable on the active scripts under root.
		/// </summary>
		internal static void Wake(GameObject root)
		{
			foreach (var g in Objects.Where(g => g.activeInHierarchy && g.IsUnder(root)).ToList())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!b.awoken)
					{
						b.awoken = true;
						b.Call("Awake");
					}
					if (b.enabled)
						b.Call("OnEnable");
				}
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject can be passed here; a component fails the cast. In Unity, passing a
		/// component keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>
		/// The object is removed at once, along with its children. Unity delays destruction until
		/// after the current Update loop and also accepts components.
		/// </summary>
		public static void Destroy(Object target)
		{
			((GameObject)target).destroyed = true;
			Engine.Objects.RemoveAll(g => !g.alive);
		}

		/// <summary>
		/// Only the exact type matches here. Unity also returns objects of derived types.
		/// </summary>
		public static Object FindObjectOfType(Type type) =>
			Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => c.GetType() == type);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		internal bool kept, destroyed;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool alive => !destroyed && (transform.parent == null || transform.parent.gameObject.alive);
		internal bool IsUnder(GameObject root) => this == root || transform.parent != null && transform.parent.gameObject.IsUnder(root);

		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Engine.Wake(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine to its first yield now, then one step a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add((this, routine));
		}

		internal void Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory for the process. Unity saves them to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new();

		static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out var value) && value is T t ? t : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static int FloorToInt(float value) => (int)Math.Floor(value);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("open " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) => Console.WriteLine($"quality level {index}");
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new(1, 1, 1, 1);
		public static Color gray => new(0.5f, 0.5f, 0.5f, 1);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Animator : Behaviour { }

	public class AudioSource : Behaviour
	{
		float sourceVolume = 1;
		public AudioClip clip;
		public float volume { get => sourceVolume; set => sourceVolume = Mathf.Clamp01(value); }

		public void Play() => Console.WriteLine($"{gameObject.name} plays {clip?.name} at volume {volume}");
		public void Stop() => Console.WriteLine($"{gameObject.name} stops");
		public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"{gameObject.name} plays {oneShot?.name} once at volume {volume}");
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress;
		public bool isDone;
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Slider : MonoBehaviour
	{
		float sliderValue;
		public readonly SliderEvent onValueChanged = new();

		/// <summary>Held in 0..1; onValueChanged fires when it changes.</summary>
		public float value
		{
			get => sliderValue;
			set
			{
				value = Mathf.Clamp01(value);
				if (value == sliderValue)
					return;
				sliderValue = value;
				onValueChanged.Invoke(value);
			}
		}

		public class SliderEvent
		{
			Action<float> listeners;
			public void AddListener(Action<float> listener) => listeners += listener;
			public void Invoke(float value) => listeners?.Invoke(value);
		}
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
		/// <summary>Scene name to the code that builds it, as Unity's build settings list scenes.</summary>
		public static readonly Dictionary<string, Action> scenes = new();

		/// <summary>Takes effect at the start of the next frame.</summary>
		public static void LoadScene(string name) => Engine.pending = name;

		public static AsyncOperation LoadSceneAsync(string name) => Engine.loading = new AsyncOperation { scene = name };

		public static Scene GetActiveScene() => new Scene { name = Engine.scene };
	}
}

namespace UnityEngine.Purchasing
{
}
