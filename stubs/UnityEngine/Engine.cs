// Stand-in for the Unity engine: the host's frame loop, scenes, time, input, preferences and logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	/// <summary>
	/// What the engine host does: keeps the objects, loads scenes from registered builders and
	/// runs frames of 0.02 seconds.
	/// </summary>
	internal static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; }

		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		internal static bool building;
		internal static Action<string> Log = Console.WriteLine;
		static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static object pendingScene;
		internal static int sceneIndex = -1;

		internal static void Scene(int index, string name, Action build) => scenes[index] = (name, build);
		internal static void RequestLoad(object scene) => pendingScene = scene;

		internal static void Load(object scene)
		{
			int index = scene is int i ? i : scenes.First(s => s.Value.name == (string)scene || s.Key.ToString() == (string)scene).Key;
			Log("scene: load " + index + " " + scenes[index].name);
			pendingScene = null;
			foreach (GameObject g in all.ToList())
				if (!Root(g).persistent) Kill(g);
			destroyQueue.Clear();
			sceneIndex = index;
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (GameObject g in all.ToList())
				if (g.transform.parent == null) Wake(g);
		}

		internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
		internal static bool IsLive(GameObject g) => !g.destroyed && !Root(g).prefab && g.activeInHierarchy;
		internal static int version;
		static int liveVersion = -1;
		static List<GameObject> live;
		/// <summary>The live objects, counted anew only after objects are made, moved, shown, hidden or destroyed.</summary>
		internal static IEnumerable<GameObject> Live()
		{
			if (liveVersion != version) { live = all.Where(IsLive).ToList(); liveVersion = version; }
			return live;
		}
		static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken && !b.destroyed).ToList();

		/// <summary>A builder marks its templates, which stay out of the scene until copied.</summary>
		internal static GameObject Prefab(GameObject g) { g.prefab = true; version++; return g; }

		internal static void Wake(GameObject g)
		{
			if (!IsLive(g)) return;
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
				if (!b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake", null); }
			foreach (Transform child in g.transform) Wake(child.gameObject);
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a method by name; a script's exception is logged and the frame goes on.</summary>
		internal static bool Call(Component c, string name, object value, bool hasValue = false)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { hasValue ? value : null });
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name);
			}
			return true;
		}

		internal static void Send(GameObject g, string name, object value, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			foreach (GameObject t in broadcast ? Tree(g) : new[] { g })
				if (IsLive(t))
					foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>())
						received |= Call(b, name, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

		internal static bool Advance(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		/// <summary>One frame: input, FixedUpdate, physics, Update, coroutines and invokes, LateUpdate, destroys, scene load.</summary>
		internal static void Step()
		{
			Input.Apply();
			Phase("FixedUpdate");
			Physics.Step();
			Phase("Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || r.owner.go.destroyed) { routines.Remove(r); continue; }
				if (IsLive(r.owner.go) && Time.time >= r.due - 1e-4f && !Advance(r)) routines.Remove(r);
			}
			foreach (Invocation i in invokes.OrderBy(i => i.due).ToList())
			{
				if (i.owner.destroyed || i.owner.go.destroyed) { invokes.Remove(i); continue; }
				while (Time.time >= i.due - 1e-4f && invokes.Contains(i))
				{
					if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
					Call(i.owner, i.method, null);
				}
			}
			Phase("LateUpdate");
			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject g) Kill(g);
				else if (o is Component c) { c.go.components.Remove(c); c.destroyed = true; }
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			Time.time += Time.deltaTime;
			if (pendingScene != null) { object s = pendingScene; pendingScene = null; Load(s); }
		}

		static void Phase(string name)
		{
			for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0;)
				foreach (MonoBehaviour b in fresh)
					if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && !b.destroyed && IsLive(b.go)) Call(b, name, null);
		}

		static void Kill(GameObject g)
		{
			foreach (GameObject t in Tree(g).ToList())
			{
				t.destroyed = true;
				foreach (Component c in t.components) c.destroyed = true;
				all.Remove(t);
			}
			version++;
			g.transform.SetParentLocal(null);
		}

		/// <summary>
		/// Copies a whole hierarchy: new component instances with their public and serialized
		/// fields, and references inside the copy pointing at the copies.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			// Copies made while a scene is building are not woken here, only later by Load. Unity
			// runs Awake on an active clone during Instantiate.
			if (!building) Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			g.tag = source.tag;
			g.layer = source.layer;
			if (!source.activeSelf) g.SetActive(false);
			g.transform.SetParentLocal(parent);
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					// Private fields of types in this assembly are copied even without
					// SerializeField, whereas Unity copies only serialized fields.
					if (t.Assembly != typeof(Host).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			// Each copy gets its own new Material here, where a Unity clone keeps a reference to
			// the original's material.
			if (to is Renderer r && r.mat != null) r.mat = new Material(r.mat);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame is exactly 0.02 seconds here, while Unity's deltaTime follows the real frame
		/// time.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480, unlike Unity, which reports the actual screen or window size.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { None, Escape, Space, Menu }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host sets fingers, the mouse, keys and tilt; each frame turns them into phases.</summary>
	public static class Input
	{
		internal static Vector2[] fingers = new Vector2[0];
		internal static bool mouseHeld;
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static bool wasHeld, down, up;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches => current.ToArray();
		public static int touchCount => current.Length;
		public static Touch GetTouch(int i) => current[i];
		/// <summary>
		/// Only button 0 exists here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int b) => b == 0 && down;
		public static bool GetMouseButtonUp(int b) => b == 0 && up;
		/// <summary>
		/// A key queued in pendingKeys counts for one frame only, so GetKey and GetKeyDown agree.
		/// In Unity, GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) => keys.Contains(k);
		public static bool GetKeyDown(KeyCode k) => keys.Contains(k);

		internal static void Apply()
		{
			List<Touch> next = new List<Touch>();
			for (int i = 0; i < Math.Max(fingers.Length, current.Length); i++)
			{
				bool was = i < current.Length && current[i].phase != TouchPhase.Ended, now = i < fingers.Length;
				if (now && !was) next.Add(new Touch { position = fingers[i], phase = TouchPhase.Began });
				else if (now)
				{
					Vector2 delta = fingers[i] - current[i].position;
					next.Add(new Touch { position = fingers[i], deltaPosition = delta, phase = delta.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary });
				}
				else if (was) next.Add(new Touch { position = current[i].position, phase = TouchPhase.Ended });
			}
			current = next.ToArray();
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
			keys = pendingKeys;
			pendingKeys = new HashSet<KeyCode>();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Log(message?.ToString());
		public static void LogError(object message) => Host.Log("error: " + message);
	}

	public static class Application
	{
		static string dataPath = "data";
		public static string persistentDataPath
		{
			get => dataPath;
			// Unity's persistentDataPath is read-only and set by the platform. Here the host sets
			// it, which creates the folder and forces prefs to be read again.
			internal set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.values = null; }
		}
		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Host.Log("open url: " + url);
		public static void LoadLevel(int index) => Host.RequestLoad(index);
		public static void LoadLevel(string name) => Host.RequestLoad(name);
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() => level;
		/// <summary>
		/// Only stores and logs the level and ignores applyExpensiveChanges; Unity also applies
		/// that level's rendering settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
			Host.Log("quality: " + index);
		}
	}

	/// <summary>Kept in a file in persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values;
		static string File => Path.Combine(Application.persistentDataPath, "prefs.txt");

		internal static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (System.IO.File.Exists(File))
				foreach (string[] p in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')))
					values[p[0]] = p[1] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)int.Parse(p[2]);
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			// The whole file is rewritten on every set, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + (p.Value is float f ? "f\t" + f.ToString(System.Globalization.CultureInfo.InvariantCulture) : "i\t" + p.Value)));
		}

		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values().TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int index) => Host.RequestLoad(index);
	}
}
