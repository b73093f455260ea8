// Plain stand-in for the Unity engine, not the engine: game objects, components and the media
// types the scripts use. Pictures are read for their size only and sounds are never decoded,
// since there is no renderer and no audio device here.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) && Dead(b) || (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (object)this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public virtual Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		/// <summary>The script's Awake runs at once, as in Unity.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is RectTransform) transform = c as Transform;
			if (c is MonoBehaviour m)
			{
				Host.scripts.Add(m);
				Host.Send(m, "Awake");
			}
			return c;
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.name == name && !o.destroyed);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public override Transform transform { get { return this; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public void SetPixel(int x, int y, Color color) { }

		public void Apply() { }

		/// <summary>
		/// Reads the PNG signature and the IHDR size; the pixels are not decoded.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object
	{
		public string name;
	}

	/// <summary>No device: it only keeps what would play.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>file:// urls only, read when asked for, so the request is done at once and holds nothing to release.</summary>
	public class WWW : System.IDisposable
	{
		readonly string path;

		public WWW(string url) { path = url.Replace("file://", string.Empty); }

		public bool isDone { get { return true; } }

		public void Dispose() { }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(0, 0);
				t.LoadImage(File.ReadAllBytes(path));
				return t;
			}
		}

		public AudioClip GetAudioClip(bool threeD)
		{
			return new AudioClip { name = Path.GetFileNameWithoutExtension(path) };
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
