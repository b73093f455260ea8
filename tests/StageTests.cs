/*
 * Plays short scripts and checks the objects they drive: the background sprite, the letterbox
 * transforms, the character sprites, the three audio sources, the scenario log and the scene
 * changes. Play.Next moves on one line, and Host.Run advances time, so each assertion is placed at
 * a known point of a fade or move. The Fade check is how the exit tests see that a scene is fading
 * out.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Fades, background transitions, characters, sound, scene exits and the bad end.</summary>
public class StageTests
{
	/// <summary>
	/// A fade is any black texture as wide as the screen with alpha above zero.
	/// </summary>
	static Drawn Fade { get { return Play.Draws("Texture").FirstOrDefault(d => d.color.r == 0 && d.color.a > 0 && d.rect.width == Screen.width); } }

	[Fact]
	public void PicturesCharactersAndLetterbox()
	{
		using Play p = Play.NewGame(";pic\n[BG storage=\"room\"]\nbg1\n[BG storage=\"street\" rule=\"rule01\"]\nbg2\n"
			+ "[lbox on]\nlb on\n[lbox off]\nlb off\n"
			+ "[FG storage=\"girl\" face=\"1\" pos=\"C\"]\n[FG storage=\"boy\" face=\"1\" pos=\"LL\"]\n[FG storage=\"girl\" face=\"2\" pos=\"R\"]\nfg\n"
			+ "[t_move pos=\"C\" mj]\nmove\n[FO pos=\"A\"]\nfoA\n[FO pos=\"ALL\"]\nfoALL\n");
		// The street picture is written 1000 px wide so it can be told apart from the 1280-wide
		// pictures.
		File.WriteAllBytes(p.Material + "/bgimage/street.png", Play.Png(1000, 700));
		Sprite2DBGImageScript bg = Sprite2DBGImageScript.instanse;

		// The old picture (black) fades out over the new one.
		Drawn old = Play.Draws("Texture").First(d => d.rect.x == 0 && d.rect.y == 0 && d.texture.width == 1280);
		Host.Run(0.4f);
		Drawn later = Play.Draws("Texture").First(d => d.rect.x == 0 && d.rect.y == 0 && d.texture.width == 1280);
		Assert.True(later.color.a < old.color.a);
		Host.Run(0.5f);
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.x == 0 && d.rect.y == 0 && d.texture.width == 1280);

		// The rule: the new picture shows only once the mask has faded out.
		Play.Next();
		Host.Run(0.5f);
		// At 0.5 s the background sprite is still the old 1280 picture, while the 1000-wide one is
		// drawn half faded, with alpha between 0.3 and 0.7. By 1.1 s the sprite has been swapped.
		Assert.Equal(1280, bg.ti2d.sprite.texture.width);
		Assert.Contains(Play.Draws("Texture"), d => d.texture.width == 1000 && d.color.a > 0.3f && d.color.a < 0.7f);
		Host.Run(0.6f);
		Assert.Equal(1000, bg.ti2d.sprite.texture.width);

		Play.Next();
		Host.Run(0.6f);
		// With the letterbox on, the bars rest at 260 and -980; with it off, the top bar is back
		// at 360.
		Assert.Equal(260, bg.LBtran1.localPosition.y);
		Assert.Equal(-1080 + 100, bg.LBtran2.localPosition.y);
		Play.Next();
		Host.Run(0.6f);
		Assert.Equal(360, bg.LBtran1.localPosition.y);

		Play.Next();
		Sprite2DTestScript c = Sprite2DTestScript.instanseC;
		// After the three FG lines, the C character is still fading in. At 0.6 s it is opaque,
		// with the body at (200, 240), and LL's body sits at (-200, 240).
		Assert.True(c.sr_body.color.a < 1);
		Host.Run(0.6f);
		Assert.Equal(1, c.sr_body.color.a);
		Assert.Equal(600, c.sr_body.sprite.texture.height);
		Assert.Equal(new Vector3(200, 240, 0), c.rc_body.localPosition);
		Assert.Equal(new Vector3(-200, 240, 0), Sprite2DTestScript.instanseLL.rc_body.localPosition);

		Host.Run(0.2f);
		// Return moves on to the t_move line. Its mj action dips the body below 240, and 0.2 s
		// later the body is back at rest.
		Host.Key(KeyCode.Return);
		Assert.True(c.rc_body.localPosition.y < 240);
		Host.Run(0.2f);
		Assert.Equal(240, c.rc_body.localPosition.y);
		// Each of these actions moves the body smoothly, a step of at most 16 px a frame, and ends at rest.
		foreach (string action in new[] { "mjj", "mt", "mgb", "mhu", "mpr", "mprx" })
		{
			c.MoveAction(action);
			Vector3 last = c.rc_body.localPosition;
			bool moved = false;
			// 250 frames give each action time to finish. moved fails an action that never leaves
			// (200, 240), and the final check requires it to end exactly there.
			for (int f = 0; f < 250; f++)
			{
				Host.Frame();
				Vector3 now = c.rc_body.localPosition;
				Assert.True(System.Math.Abs(now.x - last.x) <= 16 && System.Math.Abs(now.y - last.y) <= 16, action + " " + last.x + "," + last.y + " to " + now.x + "," + now.y);
				moved |= now.x != 200 || now.y != 240;
				last = now;
			}
			Assert.True(moved, action);
			Assert.Equal(new Vector3(200, 240, 0), last);
		}

		// FO with A hides C and R but keeps LL; ALL then hides LL as well.
		Play.Next();
		Host.Run(0.6f);
		Assert.False(c.sr_body.gameObject.activeSelf);
		Assert.False(Sprite2DTestScript.instanseR.sr_body.gameObject.activeSelf);
		Assert.True(Sprite2DTestScript.instanseLL.sr_body.gameObject.activeSelf);
		Play.Next();
		Host.Run(0.6f);
		Assert.False(Sprite2DTestScript.instanseLL.sr_body.gameObject.activeSelf);
		Assert.Equal(0, Host.Errors);
	}

	static AudioSource Source(Component script) { return script.GetComponent<AudioSource>(); }

	[Fact]
	public void SoundPlaysStopsAndLowersTheBgm()
	{
		using Play p = new Play("GameTitle", ";snd\n[plbgm storage=\"theme\"]\n[ps storage=\"door\"]\n[pv storage=\"hana001\"]\nvoiced\n"
			+ "[stse]\n[stbgm]\n[ps storage=\"nosuch\"]\nunvoiced\n[plbgm storage=\"night\"]\n[pv storage=\"hana002\"]\nagain\n");
		Application.LoadLevel("GameMain");
		Host.Frame();
		// The volumes are set after one frame, and two more frames let the first script commands
		// play with them.
		QSaveQLoadScript.instanse.BGMvol = 0.6f;
		QSaveQLoadScript.instanse.SEvol = 0.4f;
		QSaveQLoadScript.instanse.CVMvol = 0.5f;
		Host.Frame();
		Host.Frame();
		AudioSource bgm = Source(CreateSoundScript.instanse), se = Source(CreateSeScript.instanse), voice = Source(CreateVoiceScript.instanse);
		Assert.True(bgm.isPlaying && bgm.loop);
		Assert.Equal("theme", bgm.clip.name);
		Assert.Equal("door", se.clip.name);
		Assert.True(se.isPlaying && !se.loop);
		Assert.Equal("hana001", voice.clip.name);
		Assert.True(voice.isPlaying);
		Assert.Equal(0.4f, se.volume);
		Assert.Equal(0.5f, voice.volume);
		// While the voice plays, the BGM runs at half its 0.6 setting, 0.3; once the voice stops,
		// it is back at 0.6.
		Assert.Equal(0.3f, bgm.volume, 3);
		// Log entry 0 is flagged 1 with its voice name, and the unvoiced entry 1 is flagged 0.
		Assert.Equal(1, LoadScenarioScript.ShowLogi(0));
		Assert.Equal("hana001", LoadScenarioScript.ShowLogv(0));
		Assert.Equal("voiced", LoadScenarioScript.ShowLog(0));

		// The next line stops the voice; a missing file is only logged.
		Play.Next();
		Assert.False(voice.isPlaying);
		Assert.False(se.isPlaying);
		Assert.False(bgm.isPlaying);
		Assert.Equal(0.6f, bgm.volume, 3);
		Assert.Equal(0, LoadScenarioScript.ShowLogi(1));

		// With VoiceBGMDown true, the BGM stays at 0.6 even while a voice plays.
		QSaveQLoadScript.instanse.VoiceBGMDown = true;
		Play.Next();
		Assert.True(voice.isPlaying && bgm.isPlaying);
		Assert.Equal(0.6f, bgm.volume, 3);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void BadEndShowsThePictureAndGoesToTheTitle()
	{
		using Play p = new Play("BadEnd");
		Host.Frame();
		Assert.Equal(1280, Play.Draws("Label").Single().texture.width);
		// A click before 4 s does nothing; one after skips ahead to the fade.
		Host.Run(2);
		Host.Click(640, 360);
		Host.Run(2.2f);
		Host.Click(640, 360);
		Host.Run(2);
		Assert.Equal("BadEnd", Host.Scene);
		Assert.NotNull(Fade);
		Play.Until(() => Host.Scene == "GameTitle");
		Assert.InRange(Time.realtimeSinceStartup, 9.2f, 10f);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void ScenarioExitsReachTheirScenes()
	{
		// Each command gets a fresh Play. The game must reach the paired scene, and a fade must be
		// drawn on the first frame after it.
		foreach (var (command, scene) in new[] { ("[end]", "EndingScene"), ("[Ending_SetUp name=\"e1\"]", "EndingScene"),
			("[badend]", "GameTitle"), ("[badend2]", "BadEnd"), ("[Cmap num=\"3\"]", "ClickableMap") })
		{
			using Play p = Play.NewGame(";exit\nstart\n" + command + "\nafter\n");
			Play.Next();
			Play.Until(() => Host.Scene == scene);
			Host.Frame();
			Assert.NotNull(Fade);
			Assert.Equal(0, Host.Errors);
		}
		// The Cmap case runs last and leaves its num, 3, in the map preference.
		Assert.Equal("3", PlayerPrefs.GetString("map"));
	}
}
