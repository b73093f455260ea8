/*
 * Drives whole scenes through Play and Host, then judges each screen by what is drawn, which scene
 * is current and which save files exist. Each test owns its Play in a using block, feeds it keys
 * and clicks, advances time, and ends by requiring Host.Errors to be zero. The Dialog check and
 * the Yes and No helpers are shared by all tests: a dialog counts as open while a texture is drawn
 * at (440, 260). Each answer clicks a fixed point, then runs 0.1 s so the dialog has closed before
 * the next assertion.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The dialog and the other screens' hooks: the replay, Escape in the game, the save screen and the dialog's types.</summary>
public class ScreenTests
{
	static bool Dialog { get { return Play.Draws("Texture").Any(d => d.rect.x == 440 && d.rect.y == 260); } }
	static void Yes() { Host.Click(530, 376); Host.Run(0.1f); }
	static void No() { Host.Click(675, 376); Host.Run(0.1f); }

	[Fact]
	public void SaveScreenWritesASlot()
	{
		using Play p = Play.NewGame(";save\n一行目。\n二行目。\n三行目。\n");
		Play.Next();
		Host.Run(0.5f);
		Host.Key(KeyCode.S);
		Play.Until(() => Host.Scene == "SaveScene");
		Host.Run(0.7f);
		// A click one row below the slot top of 243 opens a confirm dialog. No must leave
		// savedata02d unwritten; the same click answered Yes writes savedata02t.png.
		Host.Click(600, 243 + 50);
		Host.Frame();
		Assert.True(Dialog);
		No();
		Assert.False(Dialog);
		Assert.False(File.Exists(p.SaveData("savedata02d")));
		Host.Click(600, 243 + 50);
		Host.Frame();
		Yes();
		Assert.False(Dialog);
		Assert.True(File.Exists(p.SaveData("savedata02t.png")));

		// Escape and right click go back to the game.
		Host.Key(KeyCode.Escape);
		Play.Until(() => Host.Scene == "GameMain");
		Host.Run(0.5f);
		Assert.Equal("二行目。", Play.Message);
		Host.Run(1);
		Host.Key(KeyCode.S);
		Play.Until(() => Host.Scene == "SaveScene");
		Host.Run(0.7f);
		// The third argument 1 makes this a right click. The message must still be the second
		// line, so leaving the save screen does not advance the script.
		Host.Click(10, 10, 1);
		Play.Until(() => Host.Scene == "GameMain");
		Host.Run(0.5f);
		Assert.Equal("二行目。", Play.Message);

		// The page preference is set before LoadScene loads. The label 10 px below the slot top
		// must then carry the line that was current when the slot was saved.
		PlayerPrefs.SetInt("SLPageN", 1);
		p.Load("LoadScene");
		Assert.Equal("二行目。", Play.Draws("Label").Single(d => d.rect.y == 243 + 10).text);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void DialogTypesAnswerYesAndNo()
	{
		using Play p = new Play("GameConfig");
		Host.Run(0.2f);
		// The "config" type asks before going back to the title: No keeps GameConfig, and Yes must
		// reach GameTitle.
		InformationScript.instanse.LogBaclTitle("config");
		Host.Frame();
		No();
		Assert.False(Dialog);
		InformationScript.instanse.LogBaclTitle("config");
		Host.Frame();
		Yes();
		Play.Until(() => Host.Scene == "GameTitle");

		Host.Run(0.2f);
		// Answering No to the end-game dialog must not start quitting.
		InformationScript.instanse.LogEndGame();
		Host.Frame();
		No();
		Assert.False(Dialog);
		Assert.False(Host.Quitting);

		// The load screen's new game asks when coming from the game.
		p.Load("SaveScene");
		InformationScript.instanse.LogBaclTitle("save");
		Host.Frame();
		No();
		Assert.False(Dialog);
		p.Load("LoadScene");
		Host.Run(1.5f);
		// The load screen's new-game button sits at (947, 40). While its dialog is open, the
		// button at x 284 is not drawn, and No brings it back.
		Host.Click(872 + 75, 20 + 20);
		Host.Frame();
		Assert.True(Dialog);
		Assert.DoesNotContain(Play.Draws("Button"), d => d.rect.x == 284);
		No();
		Assert.Contains(Play.Draws("Button"), d => d.rect.x == 284);
		Host.Click(872 + 75, 20 + 20);
		Host.Frame();
		Yes();
		Play.Until(() => Host.Scene == "GameTitle");

		p.Load("SceneMode");
		// LogBackScene answered No keeps SceneMode; from GameConfig, Yes returns to SceneMode.
		InformationScript.instanse.LogBackScene();
		Host.Frame();
		No();
		Assert.False(Dialog);
		p.Load("GameConfig");
		InformationScript.instanse.LogBackScene();
		Host.Frame();
		Yes();
		Play.Until(() => Host.Scene == "SceneMode");

		p.Load("GameTitle");
		// Only here is the end-game dialog answered Yes, so Host.Quitting must become true.
		InformationScript.instanse.LogEndGame();
		Host.Frame();
		Yes();
		Play.Until(() => Host.Quitting);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void ModesLeaveForTheTitle()
	{
		using Play p = new Play();
		// Each mode is loaded twice, because the Escape exit leaves it before the right-click exit
		// can be tried.
		foreach (string mode in new[] { "CGMode", "SceneMode", "SoundMode" })
		{
			p.Load(mode);
			Host.Run(0.2f);
			Host.Key(KeyCode.Escape);
			Play.Until(() => Host.Scene == "GameTitle");
			p.Load(mode);
			Host.Run(0.2f);
			Host.Click(10, 10, 1);
			Play.Until(() => Host.Scene == "GameTitle");
		}
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void EscapeAsksToEndTheGame()
	{
		using Play p = Play.NewGame(";esc\n一行目。\n二行目。\n三行目。\n");
		Host.Run(0.5f);
		// A second Escape closes the dialog as No would, and the next line still shows.
		Host.Key(KeyCode.Escape);
		Assert.True(Dialog);
		Host.Key(KeyCode.Escape);
		Assert.False(Dialog);
		Play.Next();
		Assert.Equal("二行目。", Play.Message);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		No();
		Assert.False(Dialog);
		Play.Next();
		Assert.Equal("三行目。", Play.Message);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Yes();
		Play.Until(() => Host.Quitting);
		// Ending the game from GameMain writes the didread file.
		Assert.True(File.Exists(p.SaveData("didread")));
	}

	[Fact]
	public void ReplayFromTheSceneList()
	{
		using Play p = new Play("SceneMode", ";replay\n最初。\n*scene2\n場面二。\n次の行。\n[SceneEnd name=\"scene2\"]\n終わらない。\n");
		// jumptarget is set before GameMain loads, so play opens at the *scene2 label rather than
		// the script's first line.
		PlayerPrefs.SetString("jumptarget", "*scene2");
		p.Load("GameMain");
		Host.Run(0.5f);
		Assert.Equal("場面二。", Play.Message);
		// Quick save, quick load, save and load are inactive pictures.
		Assert.Equal(4, Play.Draws("Texture").Count(d => d.rect.y == 695));
		Assert.Equal(3, Play.Draws("Button").Count(d => d.rect.y == 695));
		// The second Next passes the SceneEnd command, which returns to SceneMode without writing
		// didscene.
		Play.Next();
		Play.Next();
		Play.Until(() => Host.Scene == "SceneMode");
		Assert.False(File.Exists(p.SaveData("didscene")));
		// A game begun from the title afterwards is not a replay.
		Host.Key(KeyCode.Escape);
		Play.Until(() => Host.Scene == "GameTitle");
		p.Load("GameMain");
		Host.Run(0.5f);
		Assert.Equal(7, Play.Draws("Button").Count(d => d.rect.y == 695));
		Assert.Equal(0, Host.Errors);
	}
}
