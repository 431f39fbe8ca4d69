/*
 * SoloRound plays one seeded solo round once, printing a screen after every step, and SoloTests
 * shares it through xunit's class fixture so each test reads the same log. The fixture finds lines
 * by exact text, cuts the log into screens that begin at a scene line, and parses object positions
 * from those screens. A second start on the same saved data shows what the round left behind. The
 * last two tests run their own games instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One solo round played from the start to game over, with the screen shown after each
/// step, then a second start of the example on the same saved data.</summary>
public sealed class SoloRound : IDisposable
{
	/// <summary>Frames between taps of a round that climbs 13 enemies, stomps one and takes a coin (seed 1).</summary>
	const string Taps = "2 t 37 t 37 t 67 t 1 t 35 t 39 t 37 t 37 t 63 t 37 t 37 t 63 t 37 t 37 t 41 t 37 t 23 t 35 t 1 t 37 t 37 t 45 t 37 t 51 t 37 t 39 t 117 t 37 t 37 t 37 t 35 t 65 t 47 t 37 t 37 t 37 t 51 t 27";

	/// <summary>
	/// Each run of the game shares this data folder, so the second start sees the first round's
	/// saves.
	/// </summary>
	public readonly Game Game = new Game();
	public readonly string[] Output;
	public readonly string SecondStart;

	public SoloRound()
	{
		// Taps alternates frame counts with taps, each followed by a show; 300 more frames let the
		// round end, then prefs are dumped.
		List<string> commands = new List<string> { "seed 1", "frames 200", "click Start", "frames 30", "show" };
		foreach (string step in Taps.Split(' '))
		{
			commands.Add(step == "t" ? "tap" : "frames " + step);
			commands.Add("show");
		}
		commands.AddRange(new[] { "frames 300", "show", "prefs" });
		// Trims carriage returns so exact line matches work.
		Output = Game.Play(commands.ToArray()).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		// Clicking Leaderboard prints the best score the game submits.
		SecondStart = Game.Play("frames 200", "show", "click Leaderboard");
	}

	/// <summary>Where the nth line of that text was printed.</summary>
	public int Line(string text, int nth = 1)
	{
		// Returns the index of the nth exact match; asking beyond the last match throws.
		return Enumerable.Range(0, Output.Length).Where(i => Output[i] == text).ElementAt(nth - 1);
	}

	public string[] ScreenAfter(int line)
	{
		// The first screen at or after the line.
		return Screen(Array.FindIndex(Output, line, l => l.StartsWith("scene: ")));
	}

	public string[] ScreenBefore(int line)
	{
		// The last screen at or before the line.
		return Screen(Array.FindLastIndex(Output, line, l => l.StartsWith("scene: ")));
	}

	public IEnumerable<string[]> Screens()
	{
		return Enumerable.Range(0, Output.Length).Where(i => Output[i].StartsWith("scene: ")).Select(Screen);
	}

	string[] Screen(int start)
	{
		// Takes the scene line and the indented lines after it, up to the next unindented line.
		return Output.Skip(start).TakeWhile((l, k) => k == 0 || l.StartsWith("  ")).ToArray();
	}

	public static Vector2[] Positions(string[] screen, string what)
	{
		// Parses the x and y after " at (" with the invariant culture, so decimal points read the
		// same everywhere.
		Regex at = new Regex(@"^  " + Regex.Escape(what) + @".* at \(([-\d.]+), ([-\d.]+)\)");
		return screen.Select(l => at.Match(l)).Where(m => m.Success)
			.Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToArray();
	}

	public void Dispose()
	{
		Game.Dispose();
	}
}

public class SoloTests : IClassFixture<SoloRound>
{
	readonly SoloRound round;

	public SoloTests(SoloRound round)
	{
		this.round = round;
	}

	[Fact]
	public void EachEnemyClimbedPastScoresInDigitsAndEveryTenSpeedsUpTheBar()
	{
		// The first score shows one digit, num_1.
		string[] first = round.ScreenAfter(round.Line("sound: score"));
		Assert.Contains("  ui Score0: image num_1", first);
		Assert.DoesNotContain(first, l => l.StartsWith("  ui Score1:"));

		int tenth = round.Line("sound: score", 10);
		// The speed-up sound follows the tenth score directly and never earlier.
		Assert.Equal("sound: speedUp", round.Output[tenth + 1]);
		Assert.DoesNotContain("sound: speedUp", round.Output.Take(tenth));
		string[] screen = round.ScreenAfter(tenth);
		Assert.Contains("  ui Score0: image num_1", screen);
		Assert.Contains("  ui Score1: image num_0", screen);
		Assert.Contains("  ui SpeedUp: image speed_up", screen);
		// The round climbs past 13 enemies in all.
		Assert.Equal(13, round.Output.Count(l => l == "sound: score"));
	}

	[Fact]
	public void ATouchedCoinGoesSoundsAndCounts()
	{
		int taken = round.Line("sound: coin_collect");
		// The coin count drops by exactly one across the collect sound.
		int before = SoloRound.Positions(round.ScreenBefore(taken), "sprite Coin(Clone)").Length;
		Assert.True(before > 0);
		Assert.Equal(before - 1, SoloRound.Positions(round.ScreenAfter(taken), "sprite Coin(Clone)").Length);
		Assert.Contains("  ui Coin0: image num_1", round.Screens().Last());
		// The coin is saved: the second start still shows 1.
		Assert.Contains("  ui Coin0: image num_1", Game.LastScreen(round.SecondStart));
	}

	[Fact]
	public void EnemiesTurnStompingBouncesTouchingKillsAndTheBackgroundFollows()
	{
		// Only screens with six enemies are compared, so index 0 refers to the same enemy
		// throughout.
		Vector2[][] enemies = round.Screens().Select(s => SoloRound.Positions(s, "sprite Enemy(Clone)")).Where(e => e.Length == 6).ToArray();
		Assert.All(enemies.SelectMany(e => e), e => Assert.InRange(e.x, -5.7f, 5.7f));
		// At least one enemy turns: the products of its successive x steps include a negative one.
		Assert.Contains(Enumerable.Range(1, enemies.Length - 2), i => (enemies[i][0].x - enemies[i - 1][0].x) * (enemies[i + 1][0].x - enemies[i][0].x) < 0);

		int stomp = round.Line("sound: hit");
		// A stomp leaves feathers and lifts the bird higher than before the hit.
		Assert.NotEmpty(SoloRound.Positions(round.ScreenAfter(stomp), "sprite Feather(Clone)"));
		Assert.True(SoloRound.Positions(round.ScreenAfter(stomp + 1), "player")[0].y > SoloRound.Positions(round.ScreenBefore(stomp), "player")[0].y);

		string[] death = round.ScreenAfter(round.Line("sound: die"));
		Vector2 bird = SoloRound.Positions(death, "player")[0];
		// The bird dies under an enemy less than 2.1 above it.
		Assert.Contains(SoloRound.Positions(death, "sprite Enemy(Clone)"), e => e.y > bird.y && Math.Abs(e.y - bird.y) < 2.1f);
		// By the end the ground and sky have scrolled out, while the sky and clouds that remained
		// moved up.
		Assert.DoesNotContain(round.Screens().Last(), l => l.StartsWith("  sprite Ground") || l.StartsWith("  sprite Sky"));
		float[] sky = round.Screens().SelectMany(s => SoloRound.Positions(s, "sprite Sky")).Select(p => p.y).ToArray();
		Assert.True(sky.Last() > sky.First() + 1f);
		float[] clouds = round.Screens().Select(s => SoloRound.Positions(s, "sprite Cloud(Clone)").Max(p => p.y)).ToArray();
		Assert.True(clouds.Last() > clouds.First() + 40f);
	}

	[Fact]
	public void GameOverShowsTheBoardSavesTheBestAndSubmitsIt()
	{
		string[] board = round.Screens().Last();
		// Score and best of 13 show their lowest digit first, with a new-best mark and a bronze
		// medal without glint.
		Assert.Contains("  ui BoardScore0: image num_3", board);
		Assert.Contains("  ui BoardScore1: image num_1", board);
		Assert.Contains("  ui BoardBest0: image num_3", board);
		Assert.Contains("  ui BoardBest1: image num_1", board);
		Assert.Contains("  ui NewBest: image new_best", board);
		Assert.Contains("  ui Medal: image medal_bronze", board);
		Assert.DoesNotContain(board, l => l.StartsWith("  ui MedalGlint"));
		Assert.Contains("  ui Start: image button_start button", board);
		Assert.Contains("Achievement1BronzeMedal = 1", round.Output);
		Assert.DoesNotContain(round.Output, l => l.StartsWith("Achievement2"));

		Assert.Contains("leaderboards: YOUR_LEADERBOARD_ID best 13", round.SecondStart);
	}

	[Fact]
	public void StartShowsTheHudAndTheBarDrainsWarnsExhaustsAndRefillsOnLanding()
	{
		using (Game game = new Game())
		{
			// Twenty-four taps 62 frames apart keep the bird up long enough for the bar to drain.
			List<string> commands = new List<string> { "frames 200", "click Start", "frames 40", "show", "tap", "frames 60", "show", "tap" };
			for (int i = 0; i < 24; i++)
			{
				commands.AddRange(new[] { "frames 62", "tap", "show" });
			}
			string output = game.Play(commands.ToArray());
			string[] lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();

			// The screen before the first jump shows the HUD without the menu.
			string[] started = Game.LastScreen(string.Join("\n", lines.TakeWhile(l => l != "sound: jump")));
			Assert.Contains("  ui Score0: image num_0", started);
			Assert.Contains("  ui PowerBar: image power_bar", started);
			Assert.Contains("  ui TapToGo: image tap_to_go", started);
			Assert.DoesNotContain(started, l => l.StartsWith("  ui Start") || l.StartsWith("  ui Logo") || l.StartsWith("  ui Coin0"));
			// The first jump hides TapToGo.
			Assert.DoesNotContain(lines.SkipWhile(l => l != "sound: jump").Skip(1).TakeWhile(l => !l.StartsWith("  player")), l => l.StartsWith("  ui TapToGo"));

			int exhausted = Array.IndexOf(lines, "sound: exhaust");
			// Three warnings precede exhaustion; until the bird lands, taps play jumpAfterExhaust,
			// and after landing plain jumps return.
			Assert.Equal(new[] { "sound: countDown", "sound: countDown", "sound: countDown" }, lines.Take(exhausted).Where(l => l == "sound: countDown"));
			int landed = Array.FindIndex(lines, exhausted, l => l.Contains("iState 1"));
			Assert.Contains("sound: jumpAfterExhaust", lines.Skip(exhausted).Take(landed - exhausted));
			Assert.DoesNotContain("sound: jump", lines.Skip(exhausted).Take(landed - exhausted));
			Assert.Contains("sound: jump", lines.Skip(landed));
			Assert.DoesNotContain("sound: jumpAfterExhaust", lines.Skip(landed));
		}
	}

	[Fact]
	public void ReplayShowsAnAdAfter300SecondsAndThe121stShowsTheRateUsWindow()
	{
		// Twelve taps end a round, and 200 frames let the board appear.
		string[] die = Enumerable.Repeat(new[] { "tap", "frames 9" }, 12).SelectMany(c => c).Concat(new[] { "frames 200" }).ToArray();
		foreach (string button in new[] { "Rate", "Later" })
		{
			using (Game game = new Game())
			{
				Host.DataPath = game.DataPath;
				// Seeds the rate counter at 119, so the window appears on the third start in this
				// run.
				PlayerPrefs.SetInt("WindowPleaseRateUs_Counter", 119);
				// 18000 frames are 300 seconds at 60 frames a second, so the second start follows
				// the interstitial.
				string[] commands = new[] { "seed 2", "frames 200", "click Start", "frames 30" }.Concat(die)
					.Concat(new[] { "frames 18000", "click Start", "frames 60", "show" }).Concat(die)
					.Concat(new[] { "click Start", "frames 60", "show", "click " + button, "frames 30", "show" }).ToArray();
				string output = game.Play(commands);

				// Exactly one interstitial is shown.
				Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "ad: interstitial shown"));
				string replayed = output.Substring(output.IndexOf("ad: interstitial shown"));
				// After the ad, the round begins without the Start button.
				string[] second = Game.LastScreen(replayed.Substring(0, replayed.IndexOf("sound: die")));
				Assert.Contains("  ui TapToGo: image tap_to_go", second);
				Assert.Contains(second, l => l.Contains("iState 1"));
				Assert.DoesNotContain(second, l => l.StartsWith("  ui Start"));
				string[] window = Game.LastScreen(output.Substring(0, output.LastIndexOf("scene: ")));
				Assert.Contains("  ui Rate: image button_rate button", window);
				// Only the Rate button opens the download page; either choice returns to play.
				Assert.Equal(button == "Rate", output.Contains("open url: " + Const.URL_DOWNLOAD_SITE));
				Assert.Contains(Game.LastScreen(output), l => l.Contains("iState 1"));
			}
		}
	}
}
