// Stand-in for the Unity engine (namespace UnityEngine): objects, components, messages, coroutines,
// frames, scenes, Resources and PlayerPrefs, as far as the game's scripts, the host and the tests
// call them. Nothing is drawn. EngineHost is the stand-in's own entry for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// This stub destroys at once, with OnDestroy and removal from every list, while Unity
		/// waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o) { EngineHost.Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.persistent = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c) && c.gameObject.activeInHierarchy);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied. The copy gets the name with "(Clone)", the tag, the
			// layer and the given pose, but none of the components or children that Unity's
			// Instantiate clones.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, persistent, asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			this.asset = asset;
			if (!asset) EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<Component> before = EngineHost.InTree(this).Where(c => c.gameObject.activeInHierarchy).ToList();
			active = value;
			foreach (Component c in EngineHost.InTree(this))
			{
				bool now = c.gameObject.activeInHierarchy;
				if (now && !before.Contains(c)) { if (!EngineHost.building) EngineHost.Wake(c); }
				else if (!now && before.Contains(c) && c.awoken && EngineHost.Enabled(c)) EngineHost.Call(c, "OnDisable");
			}
			if (!value) EngineHost.coroutines.ForEach(r => r.done |= !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			EngineHost.components.Add(c);
			if (!EngineHost.building && activeInHierarchy) EngineHost.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		/// <summary>
		/// Searches the whole tree with inactive objects included, while Unity by default skips
		/// components on inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() { return EngineHost.InTree(this).OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return EngineHost.InTree(this).OfType<T>().ToArray(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls the method of that name on every script of the object; a method returning
		/// IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (MonoBehaviour c in components.OfType<MonoBehaviour>().ToList())
			{
				object result = EngineHost.Call(c, method, value);
				if (result is IEnumerator) c.StartCoroutine((IEnumerator)result);
			}
		}

		public static GameObject Find(string name)
		{
			// Matches the exact name only; Unity's GameObject.Find also accepts a path with
			// slashes.
			return EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			EngineHost.Advance(c);
			if (!c.done) EngineHost.coroutines.Add(c);
			return c;
		}
		public Coroutine StartCoroutine(string method)
		{
			return StartCoroutine((IEnumerator)EngineHost.Call(this, method));
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal string scene;
		internal int frames;
		public float progress;
		public bool isDone;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Like Unity, a new parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Keeps the world position and rotation but leaves localScale as it was, while Unity
			// also keeps the world scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			// Parent scale is ignored: a child at local (1, 0, 0) under a parent scaled by 2 stays
			// 1 unit away, where Unity places it 2 units away.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		/// <summary>
		/// Looks only at direct children by exact name; Unity's FindChild also follows a path such
		/// as "a/b".
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position, Vector3.up); }
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Holds what the host set for the current frame only.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseDown;
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		/// <summary>
		/// Only the left button (0) is ever reported; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// Always 800 by 600, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public enum SystemLanguage { Arabic, Chinese, English, French, German, Indonesian, Japanese, Korean, Portuguese, Spanish, Unknown }

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Follows the culture of the machine (or of the calling thread).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				// Takes the first word of the UI culture's English name: "Korean (Korea)" gives
				// Korean, and a culture whose first word is not in the enum gives Unknown.
				string english = System.Globalization.CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
				return Enum.TryParse(english, out language) ? language : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Loads the scene immediately, inside the call, while Unity completes the load in the next
		/// frame.
		/// </summary>
		public static void LoadLevel(string scene) { EngineHost.LoadScene(scene); }
		public static AsyncOperation LoadLevelAsync(string scene)
		{
			EngineHost.loading = new AsyncOperation { scene = scene };
			return EngineHost.loading;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/ beside the program: .csv, .txt and .bytes give a TextAsset with the
		/// file's text; any other file gives a blank asset of the asked type (by its extension when no
		/// type is asked; a component comes on a blank prefab) named after the file; no file gives null.</summary>
		public static Object Load(string path, Type type = null)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string extension = Path.GetExtension(file);
			if (extension == ".csv" || extension == ".txt" || extension == ".bytes")
				return new TextAsset { name = name, text = File.ReadAllText(file) };
			if (type == null)
				type = extension == ".prefab" ? typeof(GameObject) : extension == ".anim" ? typeof(AnimationClip) : extension == ".asset" ? typeof(LightProbes) : typeof(Texture2D);
			if (type == typeof(GameObject)) return new GameObject(name, true);
			if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true).AddComponent(type);
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
	}

	/// <summary>Kept in PlayerPrefs.txt under Application.persistentDataPath, one "key=value" a line,
	/// written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		internal static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (loadedFrom != file)
				{
					loadedFrom = file;
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		/// <summary>
		/// Rewrites the whole file on every change, while Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	/// <summary>The stand-in's own entry for the host: scene builders, frames with a fixed step,
	/// input for one frame, and the object, message and coroutine bookkeeping.</summary>
	public static class EngineHost
	{
		public const float Step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		internal static AsyncOperation loading;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Destroys every object, persistent ones too, and reads the save again, as a fresh
		/// start of the program.</summary>
		public static void Reset()
		{
			objects.Where(o => o.transform.parent == null).ToList().ForEach(Destroy);
			PlayerPrefs.loadedFrom = null;
			coroutines.Clear();
			loading = null;
			Time.time = 0;
		}

		/// <summary>Destroys the scene's objects, then builds the new scene; its Awake and OnEnable
		/// run after the builder has made and wired every object.</summary>
		internal static void LoadScene(string name)
		{
			objects.Where(o => o.transform.parent == null && !o.persistent).ToList().ForEach(Destroy);
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			Application.loadedLevelName = name;
			foreach (Component c in components.ToList())
				if (!c.awoken && Object.Alive(c) && c.gameObject.activeInHierarchy) Wake(c);
		}

		public static void SetInput(Touch[] touches, bool mouseDown, float wheel)
		{
			Input.touches = touches;
			Input.mouseDown = mouseDown;
			Input.axes["Mouse ScrollWheel"] = wheel;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Step)); i++) Frame();
		}

		/// <summary>One frame: Start, Update, coroutines in the order started, LateUpdate, scene
		/// loading (progress climbs to 0.9 over three frames, holds a frame, then the scene loads);
		/// then the input set for this frame is cleared.</summary>
		public static void Frame()
		{
			// Every frame lasts exactly Step (0.02 s), so time moves in fixed steps rather than
			// Unity's measured frame time; Run(1) gives 50 frames.
			Time.deltaTime = Step;
			Time.time += Step;
			foreach (Component c in Live())
			{
				if (c.started || !Object.Alive(c) || !c.gameObject.activeInHierarchy || !Enabled(c)) continue;
				c.started = true;
				object result = Call(c, "Start");
				if (result is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			}
			foreach (Component c in Live()) if (Object.Alive(c)) Call(c, "Update");
			foreach (Coroutine r in coroutines.ToList())
			{
				if (r.done) continue;
				if (!Object.Alive(r.owner) || !r.owner.gameObject.activeInHierarchy) r.done = true;
				else if (Ready(r)) Advance(r);
			}
			coroutines.RemoveAll(r => r.done);
			foreach (Component c in Live()) if (Object.Alive(c)) Call(c, "LateUpdate");
			if (loading != null)
			{
				AsyncOperation op = loading;
				if (++op.frames > 4)
				{
					loading = null;
					LoadScene(op.scene);
					op.isDone = true;
				}
				else op.progress = Math.Min(0.9f, op.progress + 0.3f);
			}
			SetInput(new Touch[0], false, 0);
		}

		static List<Component> Live()
		{
			return components.Where(c => c.awoken && Enabled(c) && c.gameObject.activeInHierarchy).ToList();
		}

		static bool Ready(Coroutine r)
		{
			object wait = r.routine.Current;
			if (wait is WaitForSeconds) return Time.time >= r.resumeAt - 0.0001f;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		internal static void Advance(Coroutine r)
		{
			try
			{
				if (!r.routine.MoveNext()) r.done = true;
				else if (r.routine.Current is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)r.routine.Current).seconds;
			}
			catch (Exception e)
			{
				r.done = true;
				Report(e);
			}
		}

		internal static bool Enabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).enabled; }

		internal static IEnumerable<Component> InTree(GameObject go)
		{
			return go.components.Concat(go.transform.children.ToList().SelectMany(t => InTree(t.gameObject))).ToList();
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (Enabled(c)) Call(c, "OnEnable");
		}

		internal static void Destroy(Object o)
		{
			if (!Object.Alive(o)) return;
			GameObject go = o as GameObject;
			List<Component> tree = go != null ? InTree(go).ToList() : new List<Component> { (Component)o };
			foreach (Component c in tree)
			{
				if (!Object.Alive(c)) continue;
				if (c.awoken && Enabled(c) && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			if (go == null) return;
			foreach (Transform t in tree.OfType<Transform>())
			{
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>Calls a script's method by name, private ones too, with or without its one
		/// argument; an exception is printed, as Unity logs it, and the frame goes on.</summary>
		internal static object Call(Component c, string name, object value = null)
		{
			MethodInfo m;
			string key = c.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	public class ExecuteInEditMode : Attribute { }
}
