/*
 * Checks picture loading and the picture scripts' public calls through sizes, positions, colours
 * and which texture a sprite holds, since the Texture2D here keeps only the size read from a PNG
 * header. Test pictures come from Play.Png and are written under the material folder before the
 * call that reads them. The test scene's menu and fade are read from the draw list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyClasses;
using UnityEngine;
using Xunit;

/// <summary>Loading pictures (.psm too), the test scene's fade and menu, and the public picture calls.</summary>
public class PictureTests
{
	[Fact]
	public void MyClassLoadsPictureSizes()
	{
		using Play p = new Play();
		// Only width and height can be compared, as the texture keeps no pixels.
		Assert.Equal(1280, new MyClass().LoadTexture2D("bgimage", "room").width);
		Texture2D t = new MyClass().LoadWWWTexture2D("sysimage", "dialog0");
		Assert.Equal(400, t.width);
		Assert.Equal(200, t.height);
	}

	[Fact]
	public void PsmPictureIsRead()
	{
		using Play p = new Play("GameTitle", ";psm\n[BG storage=\"sea2\"]\n海。\n");
		byte[] png = Play.Png(640, 480);
		// The first signature byte, 0x89 or 137, becomes 237, so LoadImage rejects the bytes as
		// they stand; the 640x480 size comes through only if the reader restores it.
		png[0] += 100;
		File.WriteAllBytes(p.Material + "/bgimage/sea2.psm", png);
		p.Load("GameMain");
		Assert.Equal(640, Sprite2DBGImageScript.t2d.width);
		Assert.Equal(480, Sprite2DBGImageScript.t2d.height);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void LoaderMenuAndFadeScript()
	{
		using Play p = new Play("test");
		Host.Frame();
		// One box and two buttons, the buttons drawn inside 10 to 110 across and above 100 down.
		Assert.Equal("Loader Menu", Play.Draws("Box").Single().text);
		Assert.Equal(new[] { "Level 1", "Level 2" }, Play.Draws("Button").Select(b => b.text));
		Assert.All(Play.Draws("Button"), b => Assert.True(b.rect.x >= 10 && b.rect.x + b.rect.width <= 110 && b.rect.y + b.rect.height <= 100));
		// One full texture fades: above 0.9 alpha at first, at least 0.4 lower after half a second
		// and 0 after another second.
		float first = Play.Draws("Texture").Single().color.a;
		Assert.True(first > 0.9f);
		Host.Run(0.5f);
		Assert.True(Play.Draws("Texture").Single().color.a < first - 0.4f);
		Host.Run(1);
		Assert.Equal(0, Play.Draws("Texture").Single().color.a);
	}

	[Fact]
	public void PublicPictureCalls()
	{
		using Play p = Play.NewGame();
		// The expected values fit adding each colour scaled by its own alpha, with the alphas
		// added and not clamped: red 1 × 0.6 + 0 × 0.6 = 0.6, alpha 0.6 + 0.6 = 1.2.
		Color c = Sprite2DTestScript.AlphaBlend(new Color(1, 0, 0, 0.6f), new Color(0, 1, 0, 0.6f));
		Assert.Equal(new[] { 0.6f, 0.6f, 0f, 1.2f }, new[] { c.r, c.g, c.b, c.a });

		// A layered character: body, three eye frames and the face offset in 0.asd.
		string dir = p.Material + "/fgimage/hana/hana_p1_body_a/";
		Directory.CreateDirectory(dir + "hana_p1_body_a_2");
		File.WriteAllBytes(dir + "hana_p1_body_a.png", Play.Png(300, 500));
		for (int i = 1; i < 4; i++) File.WriteAllBytes(dir + "hana_p1_body_a_2/" + i + ".png", Play.Png(100, 50));
		// The first line gives 120 and the third 80, the blank line between them skipped.
		File.WriteAllText(dir + "0.asd", "120\r\n\r\n80\r\n");
		Sprite2DTestScript chara = Sprite2DTestScript.instanseC;
		chara.ShowAFGImage("hana", "body", "1", "2");
		Assert.Equal(new Vector2(120, 80), chara.face_pos);
		// t2d holds the body first and the three eye frames after it, each 100x50.
		Assert.Equal(50, chara.t2d[3].height);
		// It fades in at its slot, the face at the offset, and blinks through its three eye frames.
		Host.Run(0.6f);
		Assert.Equal(1, chara.sr_body.color.a);
		Assert.Same(chara.t2d[0], chara.sr_body.sprite.texture);
		// x works out to 70 and y to 60; the 120 and 80 from 0.asd are among the terms.
		Assert.Equal(new Vector3(-300 + 100 + 120 + 150, -80 + 140, 0), chara.rc_face.localPosition);
		HashSet<Texture> eyes = new HashSet<Texture>();
		// Over 150 frames the face shows all three eye textures and no other.
		for (int f = 0; f < 150; f++) { Host.Frame(); eyes.Add(chara.sr_face.sprite.texture); }
		Assert.Equal(new HashSet<Texture> { chara.t2d[1], chara.t2d[2], chara.t2d[3] }, eyes);

		Sprite2DBGImageScript.instanse.ChangeOnylBG("street");
		Assert.Same(Sprite2DBGImageScript.t2d, Sprite2DBGImageScript.instanse.ti2d.sprite.texture);
		Assert.Equal(1280, Sprite2DBGImageScript.t2d.width);

		Sprite2DBGImageScript.instanse.PlayOpMovie("op");
		// PlayOpMovie raises chenge_bg_prosses to 1, and a tenth of a second later it is back at
		// 0.
		Assert.Equal(1, Sprite2DBGImageScript.chenge_bg_prosses);
		Assert.False(Play.Window.sr[0].gameObject.activeSelf);
		Host.Run(0.1f);
		Assert.Equal(0, Sprite2DBGImageScript.chenge_bg_prosses);

		// The window's black cover, then the fade to black, which leaves the cover on until BKout.
		Play.Window.callbk();
		Host.Frame();
		Assert.Contains(Play.Draws("Texture"), d => d.rect.width == 1280 && d.color.a == 1);
		Play.Window.BKout();
		Play.Window.BKon();
		// One second into BKon the fade to black is part way, alpha between 0.3 and 0.7, and BKout
		// has already taken the earlier cover off.
		Host.Run(1);
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.width == 1280 && d.color.a == 1);
		Assert.Contains(Play.Draws("Texture"), d => d.color.r == 0 && d.color.a > 0.3f && d.color.a < 0.7f);
		Host.Run(2);
		// Three seconds in, the full-width black is opaque and stays until the next BKout.
		Assert.Contains(Play.Draws("Texture"), d => d.rect.width == 1280 && d.color.a == 1);
		Play.Window.BKout();
		Host.Frame();
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.width == 1280 && d.color.a == 1);
		Assert.Equal(0, Host.Errors);
	}
}
