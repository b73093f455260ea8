// Plain stand-in for the Unity engine, not the engine: time, screen, input, application,
// preferences and the immediate-mode GUI, all driven by the host through Host.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float realtimeSinceStartup { get { return Host.frames * deltaTime; } }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		/// <summary>The monitor; the host may set another.</summary>
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.up.Contains(key); }
		public static bool GetMouseButton(int button) { return Host.mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return Host.mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return Host.mouseUp[button]; }
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? Host.wheel : 0; }
		public static bool anyKeyDown { get { return Host.down.Count > 0 || Host.mouseDown[0] || Host.mouseDown[1] || Host.mouseDown[2]; } }
	}

	public static class Application
	{
		/// <summary>Set by the host; GameMaterial is at dataPath/../../GameMaterial.</summary>
		public static string dataPath;

		/// <summary>The scene changes after the current frame.</summary>
		public static void LoadLevel(string name) { Host.pending = name; }

		public static void Quit()
		{
			foreach (MonoBehaviour m in Host.scripts.ToArray()) Host.Send(m, "OnApplicationQuit");
			Host.Quitting = true;
		}

		/// <summary>
		/// The renderer's picture stand-in: a blank black PNG of the screen's size.
		/// </summary>
		public static void CaptureScreenshot(string path)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[Screen.width + 1];
				for (int y = 0; y < Screen.height; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			byte[] head = new byte[13];
			Int(head, 0, Screen.width);
			Int(head, 4, Screen.height);
			head[8] = 8; // 8-bit greyscale
			Chunk(png, "IHDR", head);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			File.WriteAllBytes(path, png.ToArray());
		}

		static void Int(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] b = new byte[data.Length + 12];
			Int(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Int(b, b.Length - 4, (int)~crc);
			png.Write(b);
		}
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key) { return values.TryGetValue(key, out object v) ? (string)v : string.Empty; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public bool richText;
		public bool wordWrap;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public string tooltip;
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	/// <summary>The GUI event being handled: the host calls OnGUI once a frame, as the repaint.</summary>
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public enum EventType { Repaint }

	/// <summary>One draw call of the frame, kept for the host to show.</summary>
	public class Drawn
	{
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
		public Color color;

		public override string ToString()
		{
			return kind + " " + rect + " " + (texture != null ? texture.width + "x" + texture.height : "'" + text + "'")
				+ (color.Equals(Color.white) ? string.Empty : " color " + color);
		}
	}

	/// <summary>
	/// Draw calls are listed, not rendered. A button answers mouse button 0 released inside its
	/// rect this frame, and sets the tooltip while the mouse is over it.
	/// </summary>
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static string tooltip = string.Empty;

		static void Draw(string kind, Rect rect, string text, Texture texture, GUIStyle style)
		{
			Host.Drawn.Add(new Drawn { kind = kind, rect = rect, text = text, texture = texture, color = style != null && texture == null ? style.normal.textColor : color });
		}

		public static void Box(Rect rect, string text) { Draw("Box", rect, text, null, null); }
		public static void Label(Rect rect, string text, GUIStyle style) { Draw("Label", rect, text, null, style); }
		public static void Label(Rect rect, Texture image, GUIStyle style) { Draw("Label", rect, null, image, null); }
		public static void DrawTexture(Rect rect, Texture image) { Draw("Texture", rect, null, image, null); }
		public static bool Button(Rect rect, string text) { return Button(rect, new GUIContent(text, string.Empty), null); }

		public static bool Button(Rect rect, GUIContent content, GUIStyle style)
		{
			Draw("Button", rect, content.text, content.image, style);
			bool over = rect.Contains(Host.mouse);
			if (over) tooltip = content.tooltip;
			return over && Host.mouseUp[0];
		}
	}
}
