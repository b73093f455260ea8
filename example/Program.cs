// The start: the host's part, as the Unity player and the scene files would play it. It puts
// each scene's objects together and runs the frames on commands read from standard input.
// Not part of the game.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each name maps to a fixed list of scripts, one object each, made in the listed order; an
/// unlisted name only prints a note.
/// </summary>
public static class Scenes
{
	/// <summary>A script that others call in their Start comes before them; the message window last.</summary>
	public static void Build(string name)
	{
		Console.WriteLine("scene " + name);
		switch (name)
		{
			case "GameTitle":
				Make<CreateSoundScript>(); Make<CreateSeScript>(); Make<InformationScript>(); Make<TitleScript>();
				break;
			case "GameMain":
				Make<QSaveQLoadScript>(); Make<CreateSoundScript>(); Make<CreateSeScript>(); Make<CreateVoiceScript>();
				Make<CreateDialogScript>(); Make<CreateScrollViewGUIScript>(); Make<TexFadeScript>(); Make<FadeCamera>();
				new GameObject("Main Camera");
				Make<LoadScenarioScript>();
				Sprite2DBGImageScript bg = Make<Sprite2DBGImageScript>();
				// The letterbox bars' RectTransforms are read back from the Layer objects, which
				// get one before their Image.
				bg.ti2d = Layer("BG");
				bg.LetterBox1 = Layer("LetterBox1");
				bg.LetterBox2 = Layer("LetterBox2");
				bg.LBtran1 = bg.LetterBox1.GetComponent<RectTransform>();
				bg.LBtran2 = bg.LetterBox2.GetComponent<RectTransform>();
				// Five character slots, tagged in the order C, LL, RR, L, R in which
				// QSaveQLoadScript keeps its fg entries.
				foreach (string tag in new[] { "charaC", "charaLL", "charaRR", "charaL", "charaR" })
				{
					Sprite2DTestScript c = Make<Sprite2DTestScript>();
					c.gameObject.tag = tag;
					c.sr_body = Layer("sr_body"); c.rc_body = c.sr_body.GetComponent<RectTransform>();
					c.sr_face = Layer("sr_face"); c.rc_face = c.sr_face.GetComponent<RectTransform>();
					c.er_body = Layer("er_body"); c.ec_body = c.er_body.GetComponent<RectTransform>();
					c.er_face = Layer("er_face"); c.ec_face = c.er_face.GetComponent<RectTransform>();
					c.bg_trans = Layer("bg_trans");
				}
				Make<InformationScript>();
				CreateMessageWindowGUIScript win = Make<CreateMessageWindowGUIScript>();
				win.sr = new SpriteRenderer[3];
				for (int i = 0; i < 3; i++) win.sr[i] = new GameObject("window" + i).AddComponent<SpriteRenderer>();
				break;
			case "LoadScene":
				Make<QSaveQLoadScript>(); Make<CreateSeScript>(); Make<InformationScript>(); Make<LoadScript>();
				break;
			case "SaveScene":
				Make<QSaveQLoadScript>(); Make<CreateSeScript>(); Make<InformationScript>(); Make<SaveScript>();
				break;
			case "GameConfig":
				Make<CreateSeScript>(); Make<InformationScript>(); Make<ConfigScript>();
				break;
			case "SceneMode":
				Make<CreateSeScript>(); Make<InformationScript>(); Make<SceneModeScript>();
				break;
			case "CGMode":
				Make<CreateSeScript>(); Make<InformationScript>(); Make<CGModeScript>();
				break;
			case "SoundMode":
				Make<CreateSeScript>(); Make<InformationScript>(); Make<SoundModeScript>();
				break;
			case "BadEnd":
				Make<CreateSoundScript>(); Make<BadEndScript>();
				break;
			case "test":
				Make<test>();
				// SetPixel only changes the pixel data; Apply commits it, so the fade gets real
				// black.
				Texture2D black = new Texture2D(1, 1);
				black.SetPixel(0, 0, Color.black);
				black.Apply();
				Make<FadeScript>().blackTexture = black;
				break;
			default:
				Console.WriteLine("(none of this part's scripts are in " + name + ")");
				break;
		}
	}

	/// <summary>
	/// Each object is named after its script type, e.g. TitleScript for Make&lt;TitleScript&gt;().
	/// </summary>
	static T Make<T>() where T : MonoBehaviour, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// The RectTransform comes first so callers can fetch it with GetComponent; the Image is
	/// returned.
	/// </summary>
	static Image Layer(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		return go.AddComponent<Image>();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// Files are read at dataPath/../../GameMaterial, so from a working directory /w they
		// resolve to /w/GameMaterial.
		Application.dataPath = Directory.GetCurrentDirectory() + "/Build/Game_Data";
		// Set before the first Load so that scene too is built through Scenes.Build.
		Host.Builder = Scenes.Build;
		Host.Load(args.Length > 0 ? args[0] : "GameTitle");
		string line;
		// Runs until standard input ends or quit has set Quitting.
		while (!Host.Quitting && (line = Console.ReadLine()) != null)
		{
			// Empty words are dropped, so extra spaces are allowed and a blank line is skipped.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0])
			{
				// A missing argument or one float.Parse cannot read throws out of Main.
				case "wait": Host.Run(float.Parse(w[1])); break;
				case "click": Host.Click(float.Parse(w[1]), float.Parse(w[2])); break;
				case "rclick": Host.Click(float.Parse(w[1]), float.Parse(w[2]), 1); break;
				case "move": Host.Move(float.Parse(w[1]), float.Parse(w[2])); break;
				// The word must match a KeyCode name exactly; Enum.Parse here is case-sensitive.
				case "key": Host.Key(Enum.Parse<KeyCode>(w[1])); break;
				case "hold": Host.Hold(Enum.Parse<KeyCode>(w[1])); break;
				case "release": Host.Release(Enum.Parse<KeyCode>(w[1])); break;
				case "scroll": Host.Scroll(); break;
				case "fullscreen": Screen.fullScreen = !Screen.fullScreen; break;
				case "show":
					foreach (Drawn d in Host.Drawn) Console.WriteLine(d);
					foreach (Image i in Host.Pictures())
						Console.WriteLine("Image " + i.gameObject.name + " " + i.sprite.texture.width + "x" + i.sprite.texture.height
							+ " at " + i.transform.localPosition.x + "," + i.transform.localPosition.y + " alpha " + i.color.a);
					break;
				// LoadLevel only records the pending scene; running one frame makes the change
				// take place.
				case "load": Application.LoadLevel(w[1]); Host.Frame(); break;
				// The value is the rest of the line after the key and one space: pref title a b
				// stores "a b".
				case "pref": PlayerPrefs.SetString(w[1], line.Substring(line.IndexOf(w[1]) + w[1].Length + 1)); break;
				// Sends OnApplicationQuit to the host's scripts and sets Quitting, which ends the
				// loop.
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
	}
}
