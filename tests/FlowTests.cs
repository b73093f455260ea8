/*
 * Drives the game through Host's frame loop with keys, clicks and timed runs, then checks the
 * message, the script's log and the draw calls Play collects from the last frame. Each test builds
 * its own scenario text, so labels, link targets and line numbers come from the strings written
 * here. Every test that checks errors ends by asserting that no script message threw, as counted
 * in Host.Errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Choices, waits and effects, auto and skip, and the rain.</summary>
public class FlowTests
{
	/// <summary>
	/// Single throws unless exactly one button draw carries the text, so each lookup also proves
	/// the caption is drawn once.
	/// </summary>
	static Drawn Row(string text) { return Play.Draws("Button").Single(d => d.text == text); }

	/// <summary>
	/// The first set of three links is taken with the mouse, the second set of five with the arrow
	/// keys and Enter.
	/// </summary>
	[Fact]
	public void ChoicesByMouseAndByKeys()
	{
		using Play p = Play.NewGame(";sel\n[cpg]\nどれ？\n[SQ]\n[link target=*a]Aへ[endlink]\n[link target=*b]Bへ[endlink]\n[link target=*c]Cへ[endlink]\n[s]\n"
			+ "*a\nAです。\n*b\nBです。\n[cpg]\nもう一度\n[SQ]\n[link target=*x]X[endlink]\n[link target=*y]Y[endlink]\n[link target=*z]Z[endlink]\n"
			+ "[link target=*w]W[endlink]\n[link target=*v]V[endlink]\n[s]\n*x\nXです。\n*v\nVです。\n");
		// Skip runs up to the choices, which show the line behind them readable.
		Host.Key(KeyCode.K);
		Play.Until(() => Play.Window.wait_select);
		Assert.Equal("どれ？", Play.Message);
		Assert.Equal(Color.white, Play.Draws("Label")[0].color);
		// Buttons drawn without text are dropped, leaving the three link captions in scenario
		// order.
		Assert.Equal(new[] { "Aへ", "Bへ", "Cへ" }, Play.Draws("Button").Where(d => d.text != null).Select(d => d.text));
		Play.Window.SelectWindow(2, null, null, null, null);
		Host.Frame();
		// Only red is checked: cyan, the hover colour asserted next, has red 0, while white has
		// red 1.
		Assert.Equal(0, Row("Aへ").color.r);
		// The point 640,250 is expected to lie over the second choice, Bへ.
		Host.Move(640, 250);
		Host.Frame();
		Assert.Equal(Color.cyan, Row("Bへ").color);
		// With no held time this is three frames, the move, the press and the release, since
		// Run(0) runs none.
		Host.Click(640, 250);
		// Skip goes on from the chosen label to the next choices.
		Play.Until(() => Play.Window.wait_select && Play.Message == "もう一度");
		// The log shows the jump went straight to *b, passing over the line under *a.
		Assert.Contains("Bです。", LoadScenarioScript.logs);
		Assert.DoesNotContain("Aです。", LoadScenarioScript.logs);
		// The pointer leaves the choices, so only the keys move the highlight.
		Host.Move(10, 10);
		// With the highlight stopping at the last of the five rows, the sixth Down stays on V, Up
		// goes to W and Down returns to V; wrapping to the top would end elsewhere.
		foreach (KeyCode k in new[] { KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.UpArrow, KeyCode.DownArrow })
			Host.Key(k);
		Assert.Equal(Color.cyan, Row("V").color);
		Assert.Equal(Color.white, Row("W").color);
		Host.Key(KeyCode.Return);
		// Enter takes the highlighted V, and the run gives its short line time to be typed in
		// full.
		Host.Run(0.3f);
		Assert.Equal("Vです。", Play.Message);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void WaitsEffectsAndHidingTheWindow()
	{
		using Play p = new Play("GameTitle", ";fx\n[eval exp=\"f.day_count = 5\"]\n[calendar 1]\ncal\n[monthweeksw]\nmw\n[setquake]\n[quake time=\"500\"]\nq\n"
			+ "[shock time=\"300\"]\ns\n[impact time=\"300\"]\ni\n[ChangeWindow sw=\"1\"]\ncw\n[OffMes]\n[wait time=\"1000\"]\n[OnMes]\nwaited\n[tutowait]\ntw\nafter\n");
		// Day 5, week 1: Friday the 6th of May.
		File.WriteAllBytes(p.Material + "/sysimage/k_m-5.png", Play.Png(35, 45));
		File.WriteAllBytes(p.Material + "/sysimage/k_m-6.png", Play.Png(36, 46));
		File.WriteAllBytes(p.Material + "/sysimage/k_d-fri.png", Play.Png(61, 31));
		p.Load("GameMain");
		Host.Run(0.3f);
		Drawn[] cal = Play.Draws("Texture").Where(d => d.rect.y >= 20 && d.rect.y <= 80 && d.rect.x <= 130).ToArray();
		// In draw order: a 200-wide piece at x 0, then the month pictures written above, 35 and 36
		// wide around a texture of width 0, then the 61-wide day picture.
		Assert.Equal(new[] { 200, 35, 0, 36, 61 }, cal.Select(d => d.texture.width));
		Assert.Equal(0, cal[0].rect.x);
		// Two seconds later the 200-wide piece is gone; the next line brings it back and
		// resetCalennum takes it off within one frame.
		Host.Run(2);
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.texture.width == 200);
		Play.Next();
		Assert.Contains(Play.Draws("Texture"), d => d.texture.width == 200);
		Play.Window.resetCalennum();
		Host.Frame();
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.texture.width == 200);

		// Each shake draws the screenshot at a moving offset over black, then takes the black off.
		for (int i = 0; i < 3; i++)
		{
			// Each pass advances to the next effect tag: quake, then shock, then impact.
			Play.Next();
			bool shaken = false;
			for (int f = 0; f < 10; f++)
			{
				Host.Frame();
				// A 1280-wide draw at y 0 with x off 0 is the screenshot pushed sideways.
				shaken |= Play.Draws("Texture").Any(d => d.texture.width == 1280 && d.rect.y == 0 && d.rect.x != 0);
			}
			Assert.True(shaken);
			// 0.6 seconds outlasts each effect, the longest being 500 milliseconds.
			Host.Run(0.6f);
			Assert.DoesNotContain(Play.Draws("Texture"), d => d.rect.width == 1280 && d.rect.y == 0 && d.color.a == 1);
		}

		Play.Next();
		// The 1000-wide window is centred across the screen: (1280 - 1000) / 2 = 140.
		Assert.Contains(Play.Draws("Texture"), d => d.texture.width == 1000 && d.rect.x == 140 && d.rect.y == 540);

		// Enter that reaches a wait does not cut it short.
		Host.Run(0.2f);
		Host.Key(KeyCode.Return);
		// About 0.2 + 0.5 = 0.7 seconds into the 1-second wait the window is still hidden; 0.8
		// seconds more and the line after OnMes shows.
		Host.Run(0.5f);
		Assert.Empty(Play.Draws("Label"));
		Host.Run(0.8f);
		Assert.Equal("waited", Play.Message);
		// Space hides the window and a second Space brings it back on the same line; the right
		// button does the same below.
		Host.Key(KeyCode.Space);
		Assert.Empty(Play.Draws("Label"));
		Host.Key(KeyCode.Space);
		Assert.Equal("waited", Play.Message);
		Host.Click(640, 300, 1);
		Assert.Empty(Play.Draws("Label"));
		Host.Click(640, 300, 1);
		Assert.Equal("waited", Play.Message);

		// A forced wait hides the window until a later click or Enter shows the next line, one line
		// for a held keypad Enter.
		Host.Run(0.2f);
		Host.Click(640, 300);
		Host.Run(1.5f);
		Assert.Empty(Play.Draws("Label"));
		// During the forced wait ReturnText still gives the earlier line.
		Assert.Equal("waited", QSaveQLoadScript.instanse.ReturnText());
		Host.Hold(KeyCode.KeypadEnter);
		Host.Run(0.3f);
		Host.Release(KeyCode.KeypadEnter);
		Assert.Equal("tw", QSaveQLoadScript.instanse.ReturnText());
		Assert.Equal("tw", Play.Message);
		Play.Next();
		Assert.Equal("after", Play.Message);
		Assert.Equal(0, Host.Errors);
	}

	/// <summary>
	/// Builds n numbered lines under a ;lines header; Lines(2) gives ";lines\nl1\nl2\n", so text
	/// number k shows line lk.
	/// </summary>
	static string Lines(int n)
	{
		return ";lines\n" + string.Join("\n", Enumerable.Range(1, n).Select(i => "l" + i)) + "\n";
	}

	[Fact]
	public void AutoAndSkip()
	{
		using Play p = Play.NewGame(Lines(200));
		Host.Run(0.5f);
		// A turns auto on, and the lines then advance by themselves up to l3.
		Host.Key(KeyCode.A);
		Play.Until(() => Play.Message == "l3");
		// A click shows the next line and ends auto.
		Host.Click(640, 300);
		// Three seconds later the line is still l4, so auto stayed off.
		Host.Run(3);
		Assert.Equal("l4", Play.Message);
		// The leftmost button of the bottom bar, at 280 + 40, turns auto on again.
		Host.Click(280 + 40, 705);
		Play.Until(() => Play.Message == "l5");
		Host.Click(640, 300);

		// Skip runs a line every four frames until a click.
		foreach (System.Action start in new System.Action[] { () => Host.Key(KeyCode.K), () => Host.Click(378 + 40, 705) })
		{
			// Each pass starts skip one way, with K or the bar button at 418,705, and stops it
			// with a click.
			Host.Run(1.5f);
			int at = LoadScenarioScript.ReturnTextNum();
			start();
			Host.Run(0.8f);
			Host.Click(640, 300);
			int stopped = LoadScenarioScript.ReturnTextNum();
			// The range leaves slack for the frames Key and Click add around the run.
			Assert.InRange(stopped - at, 8, 14);
			Host.Run(0.5f);
			// Half a second later the number has not moved, so the click ended skip.
			Assert.Equal(stopped, LoadScenarioScript.ReturnTextNum());
		}
		Host.Run(1.5f);
		int held = LoadScenarioScript.ReturnTextNum();
		// Control skips only while it is held.
		Host.Hold(KeyCode.LeftControl);
		// Released between skipped lines: the next line is typed and shown.
		Host.Run(0.86f);
		Host.Release(KeyCode.LeftControl);
		int free = LoadScenarioScript.ReturnTextNum();
		Assert.InRange(free - held, 8, 14);
		Host.Run(0.5f);
		Assert.Equal(free, LoadScenarioScript.ReturnTextNum());
		// The message matches the number because of how Lines names its lines.
		Assert.Equal("l" + free, Play.Message);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void UnreadLineStopsSkip()
	{
		using Play p = new Play("GameTitle", Lines(50));
		Application.LoadLevel("GameMain");
		Host.Frame();
		QSaveQLoadScript.instanse.NonReadSkip = true;
		Host.Run(0.5f);
		Host.Key(KeyCode.K);
		Host.Run(0.5f);
		// With NonReadSkip set and no line read before, skip started with K is off again and the
		// text stays at number 3.
		Assert.False(Play.Window.show_skip);
		Assert.Equal(3, LoadScenarioScript.ReturnTextNum());
	}

	[Fact]
	public void RainFalls()
	{
		using Play p = Play.NewGame();
		Sprite2DBGImageScript.instanse.RainStart();
		Host.Frame();
		// Drops are told apart by their 4x40 texture; fifty are drawn on the first frame.
		Drawn[] drops = Play.Draws("Texture").Where(d => d.texture.width == 4 && d.texture.height == 40).ToArray();
		Assert.Equal(50, drops.Length);
		Host.Frame();
		// One frame later the first drop is at the same x and 80 lower.
		Assert.Contains(Play.Draws("Texture"), d => d.texture.width == 4 && d.rect.y == drops[0].rect.y + 80 && d.rect.x == drops[0].rect.x);
		Sprite2DBGImageScript.instanse.RainStop();
		Host.Frame();
		// After RainStop no 4-wide texture is drawn at all.
		Assert.DoesNotContain(Play.Draws("Texture"), d => d.texture.width == 4);
		Assert.Equal(0, Host.Errors);
	}
}
