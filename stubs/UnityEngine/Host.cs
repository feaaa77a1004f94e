// Stand-in for the Unity player: the host API that the example and the tests drive. It loads
// scenes built in code, runs fixed-step frames (Update, coroutines and invokes, OnGUI), sends the
// scripts' messages, and prints the screen as text. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string name;
			public double wake;
			public int frame;
		}

		public const float step = 1 / 30f;

		/// <summary>The scenes by name: each builds what its scene file would hold.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static string scene { get; private set; }

		public static bool running { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
		internal static readonly List<(string text, Rect rect)> buttons = new List<(string, Rect)>();
		internal static readonly List<string> labels = new List<string>();
		static readonly List<string> log = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int logRead;
		internal static double time;
		internal static int frameCount, downFrame = -1, escapeFrame = -1;
		internal static bool building, clickUsed, quitting;
		internal static Vector3 mouse;
		internal static string levelToLoad;

		internal static void Log(string line) { log.Add(line); }

		/// <summary>The log lines written since the last call.</summary>
		public static List<string> TakeLog()
		{
			var lines = log.Skip(logRead).ToList();
			logRead = log.Count;
			return lines;
		}

		/// <summary>A new run: an empty world, the prefs read from their file, then the named scene.</summary>
		public static void Start(string sceneName)
		{
			foreach (var g in objects.ToList())
				Destroy(g);
			routines.Clear();
			invokes.Clear();
			time = 0;
			frameCount = 0;
			downFrame = escapeFrame = -1;
			quitting = false;
			levelToLoad = null;
			running = true;
			PlayerPrefs.Load();
			LoadScene(sceneName);
		}

		/// <summary>Keeps the object and its children out of the scene: not found, not updated.</summary>
		public static void MakePrefab(GameObject g)
		{
			g.prefab = true;
			foreach (var child in g.transform.children)
				MakePrefab(child.gameObject);
		}

		internal static IEnumerable<GameObject> Scene() { return objects.Where(g => !g.prefab).ToList(); }

		/// <summary>The scene's objects that are active with all their parents.</summary>
		internal static List<GameObject> Active() { return Scene().Where(g => g.activeInHierarchy).ToList(); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var g in Scene().Where(g => !Root(g).keep))
				Destroy(g);
			scene = name;
			int first = objects.Count;
			building = true;
			scenes[name]();
			building = false;
			var loaded = objects.Skip(first).Where(g => !g.prefab).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in loaded)
				Serialize(b, 0);
			foreach (var b in loaded)
				Load(b);
		}

		static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }

		/// <summary>A behaviour loads: UnityScript's load-time Main, then Awake.</summary>
		internal static void Load(MonoBehaviour b)
		{
			Call(b, "Main", null);
			Call(b, "Awake", null);
		}

		internal static void Destroy(GameObject g)
		{
			if (g.destroyed)
				return;
			foreach (var child in g.transform.children.ToList())
				Destroy(child.gameObject);
			g.transform.parent = null;
			g.destroyed = true;
			foreach (var c in g.components)
				c.destroyed = true;
			objects.Remove(g);
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		/// <summary>As Unity's serializer: public fields left null become empty arrays, new serializable objects, or "".</summary>
		internal static void Serialize(object o, int depth)
		{
			foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				var t = f.FieldType;
				bool serializable = t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && depth < 7;
				var value = f.GetValue(o);
				if (value == null)
				{
					value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : serializable ? Activator.CreateInstance(t, true) : null;
					f.SetValue(o, value);
				}
				if (serializable && value != null)
					Serialize(value, depth + 1);
				else if (value is object[] items && depth < 7)
					foreach (var item in items.Where(i => i != null && i.GetType().IsDefined(typeof(SerializableAttribute), false) && !(i is Object)))
						Serialize(item, depth + 1);
			}
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		/// <summary>Copies the hierarchy and its components' fields, points inner references at the copies, then loads it at once.</summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map, position - original.transform.position);
			copy.name = original.name + "(Clone)";
			copy.transform.rotation = rotation;
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				foreach (var f in Fields(c.GetType()))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out var inner))
						f.SetValue(c, inner);
			foreach (var b in map.Values.OfType<MonoBehaviour>().ToList())
				Load(b);
			return copy;
		}

		static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map, Vector3 shift)
		{
			var copy = new GameObject(g.name) { tag = g.tag, active = g.active };
			copy.transform.position = g.transform.position + shift;
			copy.transform.localScale = g.transform.localScale;
			copy.transform.rotation = g.transform.rotation;
			copy.transform.parent = parent;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (var c in g.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				foreach (var f in Fields(c.GetType()))
					f.SetValue(n, f.GetValue(c));
				copy.Attach(n);
				map[c] = n;
			}
			foreach (var child in g.transform.children)
				Clone(child.gameObject, copy.transform, map, shift);
			return copy;
		}

		/// <summary>Calls the named method, public or not, if the behaviour has it; an exception is logged.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null)
				return false;
			try
			{
				if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator e)
					StartCoroutine(b, e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner, routine = routine };
			routines.Add(r);
			Resume(r);
			return new Coroutine();
		}

		/// <summary>Runs to the next yield: null resumes next frame, WaitForSeconds after that much game time.</summary>
		static void Resume(Routine r)
		{
			try
			{
				if (!r.routine.MoveNext())
				{
					routines.Remove(r);
					return;
				}
				r.wake = time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
				r.frame = frameCount;
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + r.owner.GetType().Name);
			}
		}

		static bool Due(Routine r) { return frameCount > r.frame && time + 1e-4 >= r.wake; }

		/// <summary>One fixed step: Start and Update, due coroutines and invokes, OnGUI, then a pending level load or quit.</summary>
		public static void Frame()
		{
			if (!running)
				return;
			frameCount++;
			time += step;
			clickUsed = false;
			var behaviours = Behaviours();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (var b in behaviours.Where(b => b))
				Call(b, "Update", null);
			foreach (var r in routines.ToList().Where(r => routines.Contains(r) && Due(r)))
				if (r.owner)
					Resume(r);
				else
					routines.Remove(r);
			foreach (var r in invokes.ToList().Where(Due))
			{
				invokes.Remove(r);
				if (r.owner && !Call(r.owner, r.name, null))
					Debug.LogError("Trying to Invoke method: " + r.owner.GetType().Name + "." + r.name + " couldn't be called.");
			}
			buttons.Clear();
			labels.Clear();
			foreach (var b in Behaviours())
			{
				GUI.Reset();
				Call(b, "OnGUI", null);
			}
			if (levelToLoad != null)
			{
				var name = levelToLoad;
				levelToLoad = null;
				LoadScene(name);
			}
			if (quitting)
				Quit();
		}

		/// <summary>Lets this much game time pass.</summary>
		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++)
				Frame();
		}

		/// <summary>A tap at a screen point (pixels, y up): button down in the next frame, up in the one after.</summary>
		public static void Click(Vector2 point)
		{
			mouse = point;
			downFrame = frameCount + 1;
			Frame();
			Frame();
		}

		/// <summary>Taps the active object with this name where an enabled camera shows it.</summary>
		public static bool Tap(string name)
		{
			var g = GameObject.Find(name);
			var camera = g == null ? null : Cameras().FirstOrDefault(c => Shows(c, g.transform.position));
			if (camera == null)
				return false;
			Click(camera.WorldToScreenPoint(g.transform.position));
			return true;
		}

		/// <summary>Taps the GUI button showing this text in the last frame.</summary>
		public static bool Press(string text)
		{
			var b = buttons.FirstOrDefault(x => x.text == text);
			if (b.text == null)
				return false;
			Click(new Vector2(b.rect.x + b.rect.width / 2, Screen.height - (b.rect.y + b.rect.height / 2)));
			return true;
		}

		/// <summary>The Escape / back key, down in the next frame.</summary>
		public static void Escape()
		{
			escapeFrame = frameCount + 1;
			Frame();
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (var b in Behaviours())
				Call(b, "OnApplicationPause", paused);
			Frame();
		}

		/// <summary>Sends OnApplicationQuit, saves the prefs and ends the run.</summary>
		public static void Quit()
		{
			if (!running)
				return;
			foreach (var b in Behaviours())
				Call(b, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			running = false;
		}

		static IEnumerable<Camera> Cameras()
		{
			return Active().Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToList();
		}

		static bool Shows(Camera c, Vector3 p)
		{
			var s = c.WorldToScreenPoint(p);
			return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
		}

		/// <summary>The screen as text: the scene, each enabled camera's sprites as rows (top first), the texts shown, lines drawn, GUI buttons and labels.</summary>
		public static string Show()
		{
			var s = new StringBuilder("== " + scene + " ==\n");
			var shown = Active();
			foreach (var c in Cameras())
			{
				s.Append("camera " + c.gameObject.name + "\n");
				var sprites = shown.Select(g => g.GetComponent<SpriteRenderer>()).Where(r => r != null && r.enabled && r.sprite != null && Shows(c, r.transform.position));
				foreach (var row in sprites.GroupBy(r => Math.Round(r.transform.position.y, 1)).OrderByDescending(row => row.Key))
					s.Append(row.Key.ToString("f1").PadLeft(7) + "  " + string.Join(" | ", row.OrderBy(r => r.transform.position.x).Select(r => r.sprite.name + " @" + r.transform.position.x.ToString("f1"))) + "\n");
			}
			var texts = shown.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null && t.text != "");
			s.Append("texts: " + string.Join(" | ", texts.Select(t => t.gameObject.name + " " + t.text)) + "\n");
			var lines = shown.Where(g => g.GetComponent<LineRenderer>() != null && (g.transform.parent == null || g.transform.parent.GetComponent<LineRenderer>() == null));
			if (lines.Any())
				s.Append("lines: " + string.Join(", ", lines.Select(g => g.name)) + "\n");
			if (buttons.Count + labels.Count > 0)
				s.Append("gui: " + string.Join(" ", buttons.Select(b => "[" + b.text + "]").Concat(labels.Select(l => "'" + l + "'"))) + "\n");
			return s.ToString();
		}
	}
}
