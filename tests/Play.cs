using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game on a fresh engine, with its own copy of GameMaterial, built through the example's scenes.
/// </summary>
public class Play : IDisposable
{
	public readonly string Root = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid());
	public string Material { get { return Root + "/GameMaterial"; } }

	/// <param name="data">a scenario of the test's own in place of the sample</param>
	public Play(string scene = "GameTitle", string data = null)
	{
		string repo = AppContext.BaseDirectory;
		while (!Directory.Exists(repo + "/GameMaterial")) repo = Path.GetDirectoryName(repo);
		// What a run of the example saved stays behind.
		foreach (string f in Directory.GetFiles(repo + "/GameMaterial", "*", SearchOption.AllDirectories).Where(f => !f.Contains("/SaveData/")))
		{
			string to = Material + f.Substring(repo.Length + "/GameMaterial".Length);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		Directory.CreateDirectory(Material + "/SaveData");
		if (data != null) File.WriteAllText(Material + "/data.txt", data);
		Application.dataPath = Root + "/Build/Game_Data";
		Host.Reset();
		Host.Builder = Scenes.Build;
		Host.Load(scene);
	}

	public void Dispose()
	{
		Directory.Delete(Root, true);
	}

	/// <summary>From the title into a new game.</summary>
	public static Play NewGame(string data = null)
	{
		Play p = new Play("GameTitle", data);
		p.Load("GameMain");
		return p;
	}

	public void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Frame();
		Host.Frame();
	}

	public static CreateMessageWindowGUIScript Window { get { return CreateMessageWindowGUIScript.instanse; } }

	/// <summary>The message window's label (the first label of the frame), "" when it is not drawn.</summary>
	public static string Message
	{
		get
		{
			Drawn[] labels = Draws("Label");
			return labels.Length == 0 ? string.Empty : labels[0].text;
		}
	}

	public static Drawn[] Draws(string kind) { return Host.Drawn.Where(d => d.kind == kind).ToArray(); }

	/// <summary>Lets the line finish typing, then Enter shows the next one, typed out.</summary>
	public static void Next()
	{
		Until(() => Window.show_next_text);
		Host.Run(0.1f);
		Host.Key(KeyCode.Return);
		Until(() => Window == null || Window.show_next_text);
	}

	/// <summary>Runs frames until the condition holds, 20 s at most.</summary>
	public static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	public string SaveData(string file) { return Material + "/SaveData/" + file; }

	/// <summary>The size header of a PNG; enough for the stand-in's LoadImage.</summary>
	public static byte[] Png(int w, int h)
	{
		byte[] b = new byte[33];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
		b[16] = (byte)(w >> 24); b[17] = (byte)(w >> 16); b[18] = (byte)(w >> 8); b[19] = (byte)w;
		b[20] = (byte)(h >> 24); b[21] = (byte)(h >> 16); b[22] = (byte)(h >> 8); b[23] = (byte)h;
		return b;
	}
}
