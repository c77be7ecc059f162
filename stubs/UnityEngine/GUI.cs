// Stand-in for the Unity engine (4.x API): textures, fonts, Resources and the immediate-mode GUI.
// Each frame's GUI calls are recorded in order (Engine.screen); a tap made this frame is the click
// that the first button under it takes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public enum TextureFormat { RGBA32 = 4 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Reads a PNG's size from its header; false for bytes that are not a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			// Unlike Unity, which also decodes JPEG data and fills in the pixels, this stub only
			// reads the width and height from a PNG header and gives the texture no pixel data.
			var size = PngSize(data);
			if (size == null) return false;
			width = size.Value.Key; height = size.Value.Value;
			return true;
		}
		internal static KeyValuePair<int, int>? PngSize(byte[] d)
		{
			if (d == null || d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return null;
			Func<int, int> be = i => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
			return new KeyValuePair<int, int>(be(16), be(20));
		}
	}

	public class Font : Object { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		// where it shows: the position's x and y are fractions of the screen from the bottom left
		internal Rect ScreenRect()
		{
			var p = transform.position;
			var s = transform.lossyScale;
			float w = pixelInset.width + s.x * Screen.width, h = pixelInset.height + s.y * Screen.height;
			float x = p.x * Screen.width + pixelInset.x - s.x * Screen.width / 2;
			float y = p.y * Screen.height + pixelInset.y - s.y * Screen.height / 2;
			return new Rect(x, Screen.height - y - h, w, h);
		}
	}

	public static class Resources
	{
		/// <summary>The folder the placeholder art is read from; by default the Resources folder beside the program.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			Object o;
			if (cache.TryGetValue(key, out o) && (ReferenceEquals(o, null) || !o.destroyed)) return o;
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null)
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				string name = Path.GetFileName(path);
				if (ext == ".png" || ext == ".jpg")
				{
					// A .jpg, or any file without a PNG header, gets a 2 by 2 texture here rather
					// than the image's own size, since only PNG headers are read.
					var size = Texture2D.PngSize(File.ReadAllBytes(file)) ?? new KeyValuePair<int, int>(2, 2);
					var tex = new Texture2D(size.Key, size.Value) { name = name };
					// Asking for a GUITexture builds a prefab object straight from the image file,
					// with a GUITexture and an Animation, a zero scale and an inset that centres
					// the picture on its own size, where Unity would load a saved prefab asset.
					if (type == typeof(GUITexture))
					{
						var go = Engine.Prefab(new GameObject(name));
						go.transform.position = new Vector3(0.5f, 0.5f, 0);
						var g = go.AddComponent<GUITexture>();
						go.AddComponent<Animation>();
						g.texture = tex;
						g.pixelInset = new Rect(-tex.width / 2f, -tex.height / 2f, tex.width, tex.height);
						go.transform.localScale = Vector3.zero;
						o = g;
					}
					else o = tex;
				}
				else if (ext == ".ttf" || ext == ".otf") o = new Font { name = name };
				else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") o = new AudioClip { name = name };
			}
			if (o != null && !type.IsInstanceOfType(o)) o = null;
			return cache[key] = o;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0, 0, 0, 1);
	}


	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyle() { }
		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }

		// text measured as fixed-width glyphs of about half the font size
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 16;
			if (content.image != null) return new Vector2(content.image.width, content.image.height);
			var lines = (content.text ?? "").Split('\n');
			return new Vector2(lines.Max(l => l.Length) * size * 0.6f, lines.Length * size * 1.2f);
		}
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" }, textField = new GUIStyle { name = "textfield" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle GetStyle(string styleName)
		{
			var s = FindStyle(styleName);
			if (s == null) { Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'"); return new GUIStyle(); }
			return s;
		}
		public GUIStyle FindStyle(string styleName)
		{
			foreach (var s in new[] { label, button, textField }.Concat(customStyles))
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public enum EventType { MouseDown, MouseUp, Repaint, Used }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public static Event current { get; internal set; }
		public void Use() { type = EventType.Used; }
	}

	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin currentSkin;
		public static GUISkin skin { get { return currentSkin ?? defaultSkin; } set { currentSkin = value; } }
		static bool tapSpent;

		internal static void Reset() { currentSkin = null; defaultSkin = new GUISkin { name = "default" }; GUILayout.y = 0; }
		internal static void BeginFrame()
		{
			tapSpent = false; GUILayout.y = 0; currentSkin = null;
			Event.current = Input.guiEvent ?? new Event { type = EventType.Repaint };
		}

		static void Record(string kind, string name, string text, Rect r) { Engine.drawing.Add(new Engine.Drawn { kind = kind, name = name, text = text, rect = r }); }

		public static void DrawTexture(Rect position, Texture image) { if (image != null) Record("texture", image.name, null, position); }
		/// <summary>
		/// texCoords is ignored, so the whole texture is recorded, while Unity draws only the part
		/// those coordinates select.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", style != null && style.normal.background != null ? style.normal.background.name : null, text, position); }

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			// a button is named after its picture, else its style's background (or pressed background)
			string name = content.image != null ? content.image.name
				: style == null ? null
				: style.normal.background != null ? style.normal.background.name
				: style.active.background != null ? style.active.background.name : null;
			Record("button", name, content.text, position);
			return Clicked(position);
		}

		internal static bool Clicked(Rect screenRect)
		{
			if (tapSpent || Input.tap == null || !screenRect.Contains(Input.tap.Value)) return false;
			tapSpent = true;
			Event.current.Use();
			return true;
		}

		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			// what the player typed goes into the first text field drawn after it
			if (Input.typedText != null) { text = Input.typedText; Input.typedText = null; }
			if (maxLength > 0 && text != null && text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("textfield", style != null && style.normal.background != null ? style.normal.background.name : null, text, position);
			return text;
		}
	}

	/// <summary>Automatic layout: each item goes under the one before it.</summary>
	public static class GUILayout
	{
		internal static float y;
		static int horizontal;
		static float x, rowHeight;
		const float lineHeight = 22, width = 600;

		static Rect Next(GUIContent content, GUIStyle style)
		{
			var size = style.CalcSize(content);
			float w = horizontal > 0 ? size.x : Math.Max(size.x, 1);
			var r = new Rect(x, y, Math.Min(w, width), Math.Max(lineHeight, size.y));
			if (horizontal > 0) { x += r.width + 4; rowHeight = Math.Max(rowHeight, r.height); }
			else y += r.height + 4;
			return r;
		}
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(new GUIContent(text), GUI.skin.label), text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(new GUIContent(text), GUI.skin.button), text); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { horizontal++; x = 0; rowHeight = 0; }
		public static void EndHorizontal()
		{
			horizontal = Math.Max(0, horizontal - 1);
			if (horizontal == 0) { y += rowHeight + 4; x = 0; rowHeight = 0; }
		}
	}
	public class GUILayoutOption { }
}
