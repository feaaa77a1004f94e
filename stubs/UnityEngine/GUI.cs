// Stand-in for Unity's engine (UnityEngine.dll): immediate-mode GUI and PlayerPrefs. Nothing is
// drawn: each frame's buttons and labels are kept for the host. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public TextAnchor alignment;

		public int fontSize;

		/// <summary>
		/// The style name is ignored and a blank style comes back, unlike Unity, which looks the
		/// name up in the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public class Event
	{
		public static Event current { get; } = new Event();

		/// <summary>The mouse in the current group's GUI coordinates (y down).</summary>
		public Vector2 mousePosition { get { return GUI.FromScreen(GUI.MouseGui()); } }
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();

		static GUISkin currentSkin;

		static readonly Stack<(Vector2 offset, Rect clip)> groups = new Stack<(Vector2, Rect)>();

		public static Color color = Color.white;

		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>Null means the default skin.</summary>
		public static GUISkin skin { get { return currentSkin ?? defaultSkin; } set { currentSkin = value; } }

		/// <summary>The state each OnGUI call starts with.</summary>
		internal static void Reset()
		{
			currentSkin = null;
			color = Color.white;
			matrix = Matrix4x4.identity;
			groups.Clear();
			groups.Push((new Vector2(0, 0), new Rect(0, 0, Screen.width, Screen.height)));
		}

		internal static Vector2 MouseGui() { return new Vector2(Host.mouse.x, Screen.height - Host.mouse.y); }

		internal static Vector2 FromScreen(Vector2 p)
		{
			var o = groups.Peek().offset;
			return new Vector2((p.x - matrix.translation.x) / matrix.scale.x - o.x, (p.y - matrix.translation.y) / matrix.scale.y - o.y);
		}

		static Rect ToScreen(Rect r)
		{
			var o = groups.Peek().offset;
			return new Rect(matrix.translation.x + matrix.scale.x * (o.x + r.x), matrix.translation.y + matrix.scale.y * (o.y + r.y), matrix.scale.x * r.width, matrix.scale.y * r.height);
		}

		static Rect Clip(Rect r)
		{
			var c = groups.Peek().clip;
			float x = Math.Max(r.x, c.x), y = Math.Max(r.y, c.y);
			return new Rect(x, y, Math.Min(r.x + r.width, c.x + c.width) - x, Math.Min(r.y + r.height, c.y + c.height) - y);
		}

		/// <summary>
		/// The text and style are ignored, unlike Unity, which draws them as the group's
		/// background; only the offset and clip are kept.
		/// </summary>
		public static void BeginGroup(Rect position, string text, GUIStyle style)
		{
			var o = groups.Peek().offset;
			groups.Push((new Vector2(o.x + position.x, o.y + position.y), Clip(ToScreen(position))));
		}

		public static void EndGroup() { groups.Pop(); }

		/// <summary>True when the frame's click falls inside the visible part of the button; the first such button takes the click.</summary>
		public static bool Button(Rect position, string text)
		{
			var r = Clip(ToScreen(position));
			if (r.width <= 0 || r.height <= 0)
				return false;
			Host.buttons.Add((text, r));
			if (Host.frameCount != Host.downFrame || Host.clickUsed || !r.Contains(MouseGui()))
				return false;
			Host.clickUsed = true;
			return true;
		}

		public static bool Button(Rect position, Texture image) { return Button(position, image.name); }

		public static void Label(Rect position, string text)
		{
			var r = Clip(ToScreen(position));
			if (r.width > 0 && r.height > 0 && text != "" && (Host.labels.Count == 0 || Host.labels[Host.labels.Count - 1] != text))
				Host.labels.Add(text);
		}

		public static void Label(Rect position, Texture image) { Label(position, "image " + image.name); }

		public static void DrawTexture(Rect position, Texture image) { Label(position, image); }
	}

	/// <summary>
	/// Int, float and string keys kept in a plain text file, one "key:type=value" a line; the
	/// PLAYERPREFS setting names the file (default playerprefs.txt in the current folder).
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string path { get { var p = Environment.GetEnvironmentVariable("PLAYERPREFS"); return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p; } }

		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(path))
				return;
			foreach (var line in File.ReadAllLines(path))
			{
				int colon = line.IndexOf(':'), equals = line.IndexOf('=');
				if (colon < 0 || equals < colon)
					continue;
				string key = line.Substring(0, colon), type = line.Substring(colon + 1, equals - colon - 1), value = line.Substring(equals + 1);
				prefs[key] = type == "int" ? int.Parse(value, CultureInfo.InvariantCulture) : type == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(path, prefs.OrderBy(p => p.Key).Select(p => p.Key + ":" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }

		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void SetFloat(string key, float value) { prefs[key] = value; }

		public static void SetString(string key, string value) { prefs[key] = value; }
	}
}
