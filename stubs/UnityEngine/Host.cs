// Plain stand-in for the Unity engine, not the engine: the stand-in's own frame loop (not a
// Unity name). The host builds each scene through Builder, sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The active UI Images that show a picture, for the host to list.</summary>
		public static IEnumerable<UI.Image> Pictures()
		{
			foreach (GameObject o in objects)
				if (o.activeSelf && o.GetComponent<UI.Image>() is UI.Image i && i.sprite?.texture != null) yield return i;
		}

		/// <summary>Puts a scene's objects together by name, as a scene file would.</summary>
		public static Action<string> Builder;
		public static string Scene;
		/// <summary>Exceptions thrown by the scripts' messages, as Unity's console shows them.</summary>
		public static int Errors;
		public static bool Quitting;
		/// <summary>The last frame's draw calls.</summary>
		public static List<Drawn> Drawn = new List<Drawn>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static string pending;
		internal static int frames;

		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static readonly bool[] mouseHeld = new bool[3];
		internal static readonly bool[] mouseDown = new bool[3];
		internal static readonly bool[] mouseUp = new bool[3];
		/// <summary>GUI coordinates, top-left origin.</summary>
		internal static Vector2 mouse = new Vector2(-1, -1);
		internal static float wheel;

		/// <summary>A fresh engine: no objects, preferences, time or input.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects) Destroy(o);
			objects.Clear();
			scripts.Clear();
			PlayerPrefs.values.Clear();
			pending = null;
			frames = Errors = 0;
			Quitting = false;
			held.Clear();
			mouse = new Vector2(-1, -1);
			Array.Clear(mouseHeld);
			Screen.SetResolution(1280, 720, false);
			Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
			Clear();
		}

		/// <summary>Destroys the scene's objects, but those kept with DontDestroyOnLoad, and builds the new one.</summary>
		public static void Load(string name)
		{
			foreach (GameObject o in objects.ToArray())
			{
				if (o.kept) continue;
				Destroy(o);
				objects.Remove(o);
			}
			Scene = name;
			Builder(name);
		}

		static void Destroy(GameObject o)
		{
			o.destroyed = true;
			foreach (Component c in o.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour m) scripts.Remove(m);
			}
		}

		internal static void Send(MonoBehaviour m, string message)
		{
			MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try
			{
				method.Invoke(m, null);
			}
			catch (TargetInvocationException e)
			{
				Errors++;
				Console.WriteLine(e.InnerException);
			}
		}

		/// <summary>Every due Start, then every Update, then every OnGUI, in creation order.</summary>
		public static void Frame()
		{
			MonoBehaviour[] live = scripts.ToArray();
			foreach (MonoBehaviour m in live)
			{
				if (m.started || m.destroyed || !m.gameObject.activeSelf) continue;
				m.started = true;
				Send(m, "Start");
			}
			foreach (MonoBehaviour m in live)
				if (m.started && !m.destroyed && m.gameObject.activeSelf) Send(m, "Update");
			Drawn = new List<Drawn>();
			foreach (MonoBehaviour m in live)
			{
				if (!m.started || m.destroyed || !m.gameObject.activeSelf) continue;
				GUI.tooltip = string.Empty;
				GUI.color = Color.white;
				Send(m, "OnGUI");
			}
			frames++;
			Clear();
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		static void Clear()
		{
			down.Clear();
			up.Clear();
			Array.Clear(mouseDown);
			Array.Clear(mouseUp);
			wheel = 0;
		}

		/// <summary>Runs frames for the given seconds, or until the game quits.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Quitting; i++) Frame();
		}

		/// <summary>Moves the mouse for one frame, so the hover is seen.</summary>
		public static void Move(float x, float y)
		{
			mouse = new Vector2(x, y);
			Frame();
		}

		/// <summary>Moves there, presses the button in the next frame, keeps it down for held seconds and releases it in the frame after.</summary>
		public static void Click(float x, float y, int button = 0, float held = 0)
		{
			Move(x, y);
			mouseDown[button] = mouseHeld[button] = true;
			Frame();
			Run(held);
			mouseHeld[button] = false;
			mouseUp[button] = true;
			Frame();
		}

		public static void Hold(KeyCode key)
		{
			down.Add(key);
			held.Add(key);
			Frame();
		}

		public static void Release(KeyCode key)
		{
			held.Remove(key);
			up.Add(key);
			Frame();
		}

		/// <summary>Presses and releases a key.</summary>
		public static void Key(KeyCode key)
		{
			Hold(key);
			Release(key);
		}

		/// <summary>One frame of wheel up.</summary>
		public static void Scroll()
		{
			wheel = 0.1f;
			Frame();
		}
	}
}
