/*
 * Plays short scenarios from a new game or from the scene name given to Play, and checks the typed
 * message, the name label and the log. The encrypted case writes data.dsm itself with the .NET AES
 * and PBKDF2 classes, after deleting data.txt, so only the encrypted file can supply the scenario.
 * The full-screen case changes Screen's settings between frames and reads positions from the draw
 * list.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The message window and the scenario: a new game, the encrypted scenario, variables and branches, full screen.</summary>
public class GameTests
{
	[Fact]
	public void NewGameTypesTheFirstLineAndAdvances()
	{
		using Play p = Play.NewGame();
		// After 0.1 seconds the first line has started to type but is not complete; Enter finishes
		// it at once.
		Host.Run(0.1f);
		Assert.StartsWith("こ", Play.Message);
		Assert.NotEqual("こんにちは。\nここは部屋です。", Play.Message);
		Host.Key(KeyCode.Return);
		Assert.Equal("こんにちは。\nここは部屋です。", Play.Message);
		// The second label draw is read as the speaker's name.
		Assert.Equal("花子", Play.Draws("Label")[1].text);

		// The line after the first shown one runs too.
		Play.Next();
		Assert.Equal("静かな朝だった。", Play.Message);
		Host.Run(0.2f);
		// One frame of wheel up comes before the click, which still advances to the next line.
		Host.Scroll();
		Host.Click(640, 300);
		Host.Frame();
		Assert.Equal("やあ、花子。", Play.Message);
		Drawn name = Play.Draws("Label")[1];
		Assert.Equal("太郎", name.text);
		// The name colour is checked to three decimals, red 120/255 and green 180/255.
		Assert.Equal(120 / 255f, name.color.r, 3);
		Assert.Equal(180 / 255f, name.color.g, 3);
		// The log joins speaker and text and keeps [r] as written, while the message shows it as a
		// line break.
		Assert.Equal(new[] { "花子こんにちは。[r]ここは部屋です。", "静かな朝だった。", "太郎やあ、花子。" }, LoadScenarioScript.logs.Take(3));
		Assert.Equal(3, LoadScenarioScript.ShowLogLength());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void EncryptedScenarioIsPlayed()
	{
		using Play p = new Play();
		// With data.txt gone the scene can only read data.dsm.
		File.Delete(p.Material + "/data.txt");
		// The scenario's own format: AES with a 32-byte key and 16-byte IV derived from "pass".
		byte[] derived = Rfc2898DeriveBytes.Pbkdf2("pass", Encoding.UTF8.GetBytes("saltは必ず8バイト以上"), 1000, HashAlgorithmName.SHA1, 48);
		Aes aes = Aes.Create();
		// Of the 48 derived bytes the first 32 are the key and the last 16 the IV.
		aes.Key = derived.Take(32).ToArray();
		aes.IV = derived.Skip(32).ToArray();
		byte[] plain = Encoding.UTF8.GetBytes(";enc\n暗号の行。\n");
		// .NET's Aes defaults to CBC with PKCS7 padding, and the ciphertext is stored as one
		// Base64 string.
		File.WriteAllText(p.Material + "/data.dsm", System.Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length)));
		p.Load("GameMain");
		Host.Key(KeyCode.Return);
		Assert.Equal("暗号の行。", Play.Message);
	}

	[Fact]
	public void VariablesAndBranches()
	{
		using Play p = Play.NewGame(string.Join("\n",
			";vars",
			"[eval exp=\"f.x = 5\"]", "[eval exp=\"f.x += 3\"]", "[eval exp=\"f.x -= 2\"]", "[eval exp=\"f.y += 2\"]",
			"[if exp=\"f.x == 6\"]", "eq", "[endif]",
			"[if exp=\"f.x < 6\"]", "NG", "[endif]",
			"[if exp=\"f.x <= 6\"]", "le", "[endif]",
			"[if exp=\"f.x > 5\"]", "gt", "[endif]",
			"[if exp=\"f.x >= 7\"]", "NG", "[endif]",
			"[if exp=\"f.x = 6\"]", "eq1", "[endif]",
			"[if exp=\"f.y == 0\"]", "NG", "[endif]",
			"[eval exp=\"f.a = 3\"]", "[eval exp=\"f.b = 1\"]", "[eval exp=\"f.c = 2\"]",
			"[compare3 f.a f.b f.c]", "a1", "[jump target=*c1]", "[com1]", "b1", "[jump target=*c1]", "[com2]", "c1", "*c1",
			"[eval exp=\"f.a = 0\"]",
			"[compare3 f.a f.b f.c]", "a2", "[jump target=*c2]", "[com1]", "b2", "[jump target=*c2]", "[com2]", "c2", "*c2",
			"[eval exp=\"f.c = 0\"]",
			"[compare3 f.a f.b f.c]", "a3", "[jump target=*c3]", "[com1]", "b3", "[jump target=*c3]", "[com2]", "c3", "*c3",
			"end"));
		string[] shown = new string[7];
		for (int i = 0; i < 7; i++)
		{
			// Each pass reads the line on show, then advances one.
			shown[i] = QSaveQLoadScript.instanse.ReturnText();
			Play.Next();
		}
		// f.x ends at 5 + 3 - 2 = 6, a single = in [if] compares like ==, and f.y is not 0 after
		// += 2. The compare3 results match a branch on the largest value: 3,1,2 gives a1, 0,1,2
		// gives c2 and 0,1,0 gives b3, with [com1] and [com2] opening the second and third
		// branches.
		Assert.Equal(new[] { "eq", "le", "gt", "eq1", "a1", "c2", "b3" }, shown);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void FullScreenLaysEveryScreenOutAgain()
	{
		using Play p = Play.NewGame();
		Screen.currentResolution = new Resolution { width = 1920, height = 1200 };
		Screen.fullScreen = true;
		Host.Run(0.1f);
		// The width stays 1280 and the height follows the 1920x1200 desktop: 1280 × 1200 / 1920 =
		// 800.
		Assert.Equal(800, Screen.height);
		// The 1200-wide piece sits 200 above the bottom of 720, moved down by half the extra
		// height: (800 - 720) / 2 = 40.
		Assert.Equal(720 - 200 + 40, Play.Draws("Texture").First(d => d.rect.width == 1200).rect.y);

		p.Load("LoadScene");
		Host.Run(0.1f);
		Screen.fullScreen = false;
		Host.Frame();
		Assert.Equal(720, Screen.height);
		Assert.Contains(Play.Draws("Texture"), d => d.rect.x == 284 && d.rect.y == 123);
		Screen.fullScreen = true;
		Host.Frame();
		// The load screen's piece moves from y 123 to 163, the same 40, when full screen returns.
		Assert.Contains(Play.Draws("Texture"), d => d.rect.x == 284 && d.rect.y == 163);
		Assert.Equal(0, Host.Errors);
	}
}
