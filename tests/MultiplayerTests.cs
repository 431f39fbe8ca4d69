/*
 * Plays the versus mode end to end through Game, which runs the example in its own process, and
 * checks the screens printed by each show, counted from 1. Play saves the given PlayerPrefs with
 * Host.DataPath pointed at the game's data folder, which Game passes to the process as GAME_DATA.
 * It then prefixes commands that wait 200 frames, open Multiplayer and wait 60 more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
	/// <summary>Plays from the start with these settings saved first.</summary>
	static string Play(Game game, Dictionary<string, int> saved, params string[] commands)
	{
		Host.DataPath = game.DataPath;
		foreach (KeyValuePair<string, int> pref in saved)
		{
			PlayerPrefs.SetInt(pref.Key, pref.Value);
		}
		return game.Play(new[] { "frames 200", "click Multiplayer", "frames 60" }.Concat(commands).ToArray());
	}

	static Vector2 Player(string[] screen, int id)
	{
		// Takes the first position SoloRound.Positions finds on the screen for PlayerN.
		return SoloRound.Positions(screen, "player Player" + id)[0];
	}

	[Fact]
	public void TheSettingsPanelSetsTheCountAndStepsThroughUnlockedSkins()
	{
		using (Game game = new Game())
		{
			// Screen 1 shows two players; screen 2 shows P4 after three AddPlayer clicks, and
			// screen 3 shows no P3 after three RemovePlayer clicks. Screens 4 to 6 step the hat
			// past the locked hat 1 and wrap it. Screens 6 and 7, 6 frames apart, show the
			// unlocked bird 3 with a changed image. Screen 8 is the menu after Confirm, and screen
			// 9 the panel reopened with Menu.
			string output = Play(game, new Dictionary<string, int> { { "Is_Hat_Unlocked_2", 1 }, { "Is_Character_Unlocked_3", 1 } },
				"show", "click AddPlayer", "click AddPlayer", "click AddPlayer", "frames 1", "show", "click RemovePlayer", "click RemovePlayer", "click RemovePlayer", "show",
				"click P1HatNext", "show", "click P1HatNext", "show", "click P1HatPrev", "click P1CharacterPrev", "frames 6", "show", "frames 6", "show",
				"click Confirm", "frames 60", "show", "prefs", "click Menu", "frames 10", "show");

			Assert.Contains("  ui P2Hat: image hat_0", Game.Screen(output, 1));
			Assert.DoesNotContain(Game.Screen(output, 1), l => l.StartsWith("  ui P3"));
			Assert.Contains("  ui P4Hat: image hat_0", Game.Screen(output, 2));
			Assert.DoesNotContain(Game.Screen(output, 3), l => l.StartsWith("  ui P3"));
			Assert.Contains("  ui P1Hat: image hat_2", Game.Screen(output, 4));
			Assert.Contains("  ui P1Hat: image hat_0", Game.Screen(output, 5));
			Assert.Contains("  ui P1Hat: image hat_2", Game.Screen(output, 6));
			string[] frames = Game.Screen(output, 6).Concat(Game.Screen(output, 7)).Where(l => l.StartsWith("  ui P1Character:")).ToArray();
			Assert.All(frames, l => Assert.StartsWith("  ui P1Character: image bird3_", l));
			Assert.NotEqual(frames[0], frames[1]);

			string[] menu = Game.Screen(output, 8);
			Assert.Contains("  ui Start: image button_start button", menu);
			Assert.DoesNotContain(menu, l => l.StartsWith("  ui AddPlayer"));
			Assert.Contains(menu, l => l.StartsWith("  player Player1:") && l.EndsWith("character bird3_0 hat hat_2"));
			Assert.Contains("Active_Hat_ID_1 = 2", output);
			Assert.Contains("HasMultiplayerModeBeenPlayed = 1", output);

			string[] reopened = Game.Screen(output, 9);
			Assert.Contains("  ui AddPlayer: image button_addplayer button", reopened);
			Assert.All(reopened.Where(l => l.StartsWith("  player")), l => Assert.Contains("iState 4", l));
		}
	}

	[Fact]
	public void ARoundShowsThePadsAndEachPadFlapsItsPlayerWhoPushApart()
	{
		using (Game game = new Game())
		{
			// With the flag saved, Start is offered at once without the settings panel.
			string output = Play(game, new Dictionary<string, int> { { "HasMultiplayerModeBeenPlayed", 1 } },
				"click Start", "frames 30", "show", "click P1", "frames 1", "show", "click P2", "frames 24", "show", "frames 15", "show");

			string[] start = Game.Screen(output, 1);
			Assert.Contains("  ui P2: image button_p2 button", start);
			Assert.DoesNotContain(start, l => l.StartsWith("  ui P3"));
			Assert.Equal(new Vector2(-3f, -0.2f), Player(start, 1));
			Assert.Equal(new Vector2(3f, -0.2f), Player(start, 2));
			// Before any pad is pressed the state reads iState 1; one frame after P1 is clicked it
			// reads iState 2, while Player 2 has not moved.
			Assert.Contains("iState 1", start.Last());

			string[] first = Game.Screen(output, 2);
			Assert.Contains("iState 2", first[first.Length - 2]);
			Assert.Equal(new Vector2(3f, -0.2f), Player(first, 2));
			// P2's pad moves Player 2 left of 3, and Player 1 keeps moving left between the third
			// and fourth screens.
			Assert.True(Player(Game.Screen(output, 3), 2).x < 3f);
			Assert.True(Player(Game.Screen(output, 4), 1).x < Player(Game.Screen(output, 3), 1).x);
			// Versus rounds play no score sound and spawn no coins.
			Assert.DoesNotContain("sound: score", output);
			Assert.DoesNotContain("Coin(Clone)", output);
		}
	}

	[Fact]
	public void TwoPlayersPlayAMatchToTheWinnerBoardAndExitResetsBothModes()
	{
		List<string> commands = new List<string> { "seed 7", "frames 200", "click Multiplayer", "frames 60", "click Confirm", "frames 60", "click Start", "frames 30" };
		// Each round prints a screen, clicks only P1's pad every 8 frames for 200 frames, prints
		// again 60 frames later and waits 240 more. Screens 1 to 6 are thus the starts and ends of
		// three rounds, 7 and 8 the winner board 8 frames apart, 9 the screen after Exit and 10
		// the screen after reopening Multiplayer.
		for (int round = 0; round < 3; round++)
		{
			commands.Add("show");
			commands.AddRange(Enumerable.Repeat(new[] { "click P1", "frames 8" }, 25).SelectMany(c => c));
			commands.AddRange(new[] { "frames 60", "show", "frames 240" });
		}
		commands.AddRange(new[] { "show", "frames 8", "show", "click Exit", "frames 60", "show", "click Multiplayer", "frames 60", "show" });
		using (Game game = new Game())
		{
			string output = game.Play(commands.ToArray());

			// After the first round Player 1, the only one whose pad was clicked, has won and
			// holds one star.
			Assert.Contains("  ui WhoWinsThisRound: text \"<color=#ff7559>Player 1</color> Wins!\"", Game.Screen(output, 2));
			Assert.Contains("  ui P1Star1: image star", Game.Screen(output, 2));
			Assert.DoesNotContain(Game.Screen(output, 2), l => l.StartsWith("  ui P1Star2"));
			// The next round's start offers ExitVs without the VsP buttons; by its end ExitVs is
			// gone and two stars show.
			Assert.Contains("  ui ExitVs: image button_exitvs button", Game.Screen(output, 3));
			Assert.DoesNotContain(Game.Screen(output, 3), l => l.StartsWith("  ui VsP"));
			Assert.DoesNotContain(Game.Screen(output, 4), l => l.StartsWith("  ui ExitVs"));
			Assert.Contains("  ui P1Star1: image star", Game.Screen(output, 4));
			Assert.Contains("  ui P1Star2: image star", Game.Screen(output, 4));

			string[] winner = Game.Screen(output, 7);
			string[] later = Game.Screen(output, 8);
			Assert.Contains("  ui WhoWins: text \"<color=#ff7559>Player 1</color> Wins!\"", winner);
			Assert.Contains("  ui P1Star3: image star", winner);
			Assert.Contains("  ui WinnerHat: image hat_0", winner);
			// The winner's character image differs 8 frames later, so it is animated.
			Assert.NotEqual(winner.Single(l => l.StartsWith("  ui WinnerCharacter")), later.Single(l => l.StartsWith("  ui WinnerCharacter")));
			Assert.Contains("  ui Exit: image button_exit button", winner);

			// Exit returns to stage_1 with its logo; reopening Multiplayer then offers Start at
			// once, with no versus buttons left over.
			Assert.Equal("scene: stage_1", Game.Screen(output, 9)[0]);
			Assert.Contains("  ui Logo: image logo", Game.Screen(output, 9));
			string[] again = Game.Screen(output, 10);
			Assert.Contains("  ui Start: image button_start button", again);
			Assert.DoesNotContain(again, l => l.StartsWith("  ui ExitVs") || l.StartsWith("  ui VsP"));
		}
	}

	[Fact]
	public void ThreePlayersPlayARound()
	{
		using (Game game = new Game())
		{
			string output = Play(game, new Dictionary<string, int>(),
				"click AddPlayer", "click Confirm", "frames 60", "click Start", "frames 30", "show", "click P3", "frames 10", "show");
			string[] start = Game.Screen(output, 1);
			Assert.Contains("  ui P3: image button_p3 button", start);
			Assert.DoesNotContain(start, l => l.StartsWith("  ui P4"));
			Assert.Equal(new Vector2(-4.4f, -0.2f), Player(start, 1));
			Assert.Equal(new Vector2(0f, -0.2f), Player(start, 2));
			Assert.Equal(new Vector2(4.4f, -0.2f), Player(start, 3));
			Assert.True(Player(Game.Screen(output, 2), 3).x < 4.4f);
		}
	}
}
