/*
 * Checks that a saved point brings back the whole state, line, speaker, variable, background,
 * character slot and music, whichever way it is saved and loaded. Story sets each of these before
 * its second text line, AtSecondLine stops there, and Restored asserts them after every load.
 * Saves go to files read through p.SaveData, such as savedata99d and thumbnail99.png for the slot
 * the menus write.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>QSaveQLoadScript through the game and the load screen: quick save and load, the menus, the load screen, clif and the records.</summary>
public class SaveLoadTests
{
	/// <summary>
	/// Line numbers count from 0 at ;save, which puts the second text line at 7.
	/// </summary>
	const string Story = ";save\n[BG storage=\"qbg\"]\n[plbgm storage=\"night\"]\n[FG storage=\"girl\" face=\"2\" pos=\"R\"]\n[eval exp=\"f.n = 7\"]\n"
		+ "一行目。\n[OnName name=\"花子\"]\n二行目、[r]続き。\n三行目。\n四行目。\n";

	static Play AtSecondLine()
	{
		// The background is 800x600, so Restored can tell it apart by its width.
		Play p = new Play();
		File.WriteAllText(p.Material + "/data.txt", Story);
		File.WriteAllBytes(p.Material + "/bgimage/qbg.png", Play.Png(800, 600));
		p.Load("GameMain");
		Play.Next();
		return p;
	}

	/// <summary>The second line, its number, picture, character and music are back.</summary>
	static void Restored()
	{
		Assert.Equal("二行目、\n続き。", Play.Message);
		Assert.Equal("花子", Play.Draws("Label")[1].text);
		// 7 is the index of the second text line in Story; f.n was also set to 7.
		Assert.Equal(7, LoadScenarioScript.ReturnTextNum());
		string[] names = LoadScenarioScript.SendVName();
		// SendVName and SendVNum are read as parallel arrays, so the value is found by the name's
		// index.
		Assert.Equal(7, LoadScenarioScript.SendVNum()[System.Array.IndexOf(names, "f.n")]);
		Assert.Equal(800, Sprite2DBGImageScript.instanse.ti2d.sprite.texture.width);
		// pos="R" puts the character in the right slot only.
		Assert.True(Sprite2DTestScript.instanseR.sr_body.gameObject.activeSelf);
		Assert.False(Sprite2DTestScript.instanseC.sr_body.gameObject.activeSelf);
		Assert.Equal("night", CreateSoundScript.instanse.GetComponent<AudioSource>().clip.name);
		// No opaque full-screen cover is left on after the load.
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.width == Screen.width && d.color.a == 1);
		Assert.Equal(0, Host.Errors);
	}

	static void Button(int i)
	{
		// x = 280 + 97.2 × i + 40, so Button(3) clicks at 611.6,705 on the bottom bar.
		Host.Click(280 + 97.2f * i + 40, 705);
	}

	[Fact]
	public void QuickSaveAndQuickLoad()
	{
		using Play p = AtSecondLine();
		Host.Run(0.5f);
		// F1 saves at the second line, and F2 later goes back to it from the third.
		Host.Key(KeyCode.F1);
		Play.Next();
		Assert.Equal("三行目。", Play.Message);
		Host.Run(0.5f);
		Host.Key(KeyCode.F2);
		Play.Until(() => Play.Message == "二行目、\n続き。");
		Host.Run(1.5f);
		Restored();

		// Bar buttons 3 and 4 save and load the same way, this time from the fourth line.
		Button(3);
		Play.Next();
		Play.Next();
		Assert.Equal("四行目。", Play.Message);
		Host.Run(1);
		Button(4);
		Play.Until(() => Play.Message == "二行目、\n続き。");
		Host.Run(1.5f);
		Restored();
	}

	[Fact]
	public void MenusSaveToSlot99AndComeBack()
	{
		using Play p = AtSecondLine();
		var ways = new (System.Action open, string scene)[] {
			(() => Host.Key(KeyCode.S), "SaveScene"), (() => Host.Key(KeyCode.L), "LoadScene"), (() => Host.Key(KeyCode.C), "GameConfig"),
			(() => Button(5), "SaveScene"), (() => Button(6), "LoadScene"), (() => Button(2), "GameConfig") };
		foreach (var way in ways)
		{
			Host.Run(1.5f);
			// Deleting the thumbnail first shows the menu wrote a new one on the way out.
			File.Delete(p.SaveData("thumbnail99.png"));
			way.open();
			Play.Until(() => Host.Scene == way.scene);
			Assert.True(File.Exists(p.SaveData("thumbnail99.png")));
			// The thirteenth line of the slot file holds the text as written, with [r].
			Assert.Equal("nowtext 二行目、[r]続き。", File.ReadAllLines(p.SaveData("savedata99d"))[12]);
			p.Load("GameMain");
			Host.Run(0.5f);
			Restored();
			// The log starts again from the loaded point, its third entry being "empty".
			Assert.Equal(new[] { "一行目。", "花子二行目、続き。", "empty" }, LoadScenarioScript.logs.Take(3));
		}
	}

	[Fact]
	public void LoadScreenListsAndLoadsASlot()
	{
		using Play p = AtSecondLine();
		Host.Run(0.5f);
		File.Delete(p.SaveData("thumbnail99.png"));
		// Saving slot 1 at width 1000 gives a thumbnail 1000 wide, which is how it is found on the
		// load screen.
		Screen.width = 1000;
		QSaveQLoadScript.instanse.SaveGameData(1);
		Screen.width = 1280;
		Play.Next();
		// It opens on page 1.
		Host.Key(KeyCode.L);
		Play.Until(() => Host.Scene == "LoadScene");
		Host.Run(1.5f);
		// Slot 1's text sits at 284 + 220, 123 + 10, with [r] shown as a space.
		Assert.Equal("二行目、 続き。", Play.Draws("Label").Single(d => d.rect.x == 284 + 220 && d.rect.y == 123 + 10).text);
		Assert.Equal(1000, Play.Draws("Texture").Single(d => d.rect.x == 284 + 43 && d.rect.y == 123 + 7).texture.width);
		LoadScript.instanse.ChangeBG("street");
		Host.Frame();
		Assert.Equal(1280, Play.Draws("Texture")[0].texture.width);

		// An empty slot does nothing; a saved one asks first.
		Host.Click(600, 243 + 50);
		Host.Frame();
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.x == 440 && d.rect.y == 260);
		Host.Click(600, 123 + 50);
		Host.Frame();
		Assert.Contains(Play.Draws("Texture"), d => d.rect.x == 440 && d.rect.y == 260);
		// The right button of the box closes it without loading; the left one at 530,376 loads
		// slot 1.
		Host.Click(440 + 175 + 60, 260 + 96 + 20);
		Host.Run(0.1f);
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.x == 440 && d.rect.y == 260);
		Host.Click(600, 123 + 50);
		Host.Frame();
		Host.Click(440 + 30 + 60, 260 + 96 + 20);
		Play.Until(() => Host.Scene == "GameMain");
		Host.Run(0.5f);
		Restored();
	}

	[Fact]
	public void RecordsAndReadMarksPersist()
	{
		using Play p = Play.NewGame(";rec\n[clif name=\"end1\"]\nflagged\n[endif]\n[Event storage=\"cg_sea\" movie=\"false\"]\n"
			+ "plain\n[SceneEnd name=\"scene1\"]\nscene over\n[Ending_SetUp name=\"end1\"]\nafter\n");
		Host.Run(0.5f);
		// With no end1 recorded yet, the clif block is passed over and the first line shown is
		// plain.
		Assert.Equal("plain", QSaveQLoadScript.instanse.ReturnText());
		Host.Click(640, 300);
		Host.Run(0.5f);
		Host.Click(640, 300);
		Play.Until(() => Host.Scene == "EndingScene");
		// Each record file holds one name per line.
		Assert.Equal(new[] { "cg_sea" }, File.ReadAllLines(p.SaveData("didcg")));
		Assert.Equal(new[] { "scene1" }, File.ReadAllLines(p.SaveData("didscene")));
		Assert.Equal(new[] { "end1" }, File.ReadAllLines(p.SaveData("endingflg")));

		p.Load("GameTitle");
		p.Load("GameMain");
		// A second run from the title shows flagged now that end1 is in endingflg.
		Assert.Equal("flagged", QSaveQLoadScript.instanse.ReturnText());
		// Read in the first run, not yet in this one.
		Assert.Equal(1, LoadScenarioScript.didreadnum[7]);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void LoadScreenLeaves()
	{
		using Play p = AtSecondLine();
		Host.Run(1);
		// The buttons at 777,40 and 1117,40 lead to SaveScene and GameMain; Escape and a right
		// click held for a second go back to the game.
		var ways = new (System.Action leave, string scene)[] {
			(() => Host.Click(702 + 75, 40), "SaveScene"), (() => Host.Click(1042 + 75, 40), "GameMain"),
			(() => Host.Key(KeyCode.Escape), "GameMain"),
			// A right click held down backs out once, while it is still held.
			(() => { Host.Click(10, 10, 1, 1); Assert.Equal("GameMain", Host.Scene); }, "GameMain") };
		foreach (var way in ways)
		{
			Host.Key(KeyCode.L);
			Play.Until(() => Host.Scene == "LoadScene");
			Host.Run(1.5f);
			way.leave();
			Play.Until(() => Host.Scene == way.scene);
			// Only the save screen needs GameMain loaded again before the line is checked.
			if (way.scene != "GameMain") p.Load("GameMain");
			Host.Run(1.5f);
			// The second line is still shown, so leaving the load screen loaded nothing.
			Assert.Equal("二行目、\n続き。", Play.Message);
		}

		// Entered from the title, new game and Escape go back there without asking.
		foreach (System.Action leave in new System.Action[] { () => Host.Click(872 + 75, 40), () => Host.Key(KeyCode.Escape) })
		{
			// Loading the title first makes it the scene the load screen is entered from.
			p.Load("GameTitle");
			p.Load("LoadScene");
			Host.Run(1.5f);
			leave();
			Play.Until(() => Host.Scene == "GameTitle");
		}
		Assert.Equal(0, Host.Errors);
	}
}
