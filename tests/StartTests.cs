/*
 * Runs a game with 120 saved coins for 200 frames, then checks that its last screen shows stage_1,
 * the start button and the coin count.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ReachesTheSoloMenuWithTheSavedCoins()
	{
		using (Game game = new Game())
		{
			Host.DataPath = game.DataPath;
			Code.AddValueToPlayerPrefs(120, 99999999, "Code1_Coin", "Code2_Coin");

			string[] screen = Game.LastScreen(game.Play("frames 200", "show"));

			Assert.Equal("scene: stage_1", screen[0]);
			Assert.Contains("  ui Start: image button_start button", screen);
			// Digits run from the lowest: 120 gives Coin0 0, Coin1 2, Coin2 1, and no Coin3.
			Assert.Contains("  ui Coin0: image num_0", screen);
			Assert.Contains("  ui Coin1: image num_2", screen);
			Assert.Contains("  ui Coin2: image num_1", screen);
			Assert.DoesNotContain(screen, l => l.StartsWith("  ui Coin3:"));
		}
	}
}
