/*
 * Plays scripted runs through the character shop and the settings scene, then checks the printed
 * screens, sounds, opened pages and the final prefs dump. The shop run buys with seeded coins,
 * chooses the bought character and opens the purchase window from the shop. The settings run mutes
 * audio and checks across three starts on the same data that the mute is kept.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopAndSettingsTests
{
	[Fact]
	public void TheShopSellsForCoinsChoosesAndLeadsToThePurchaseWindow()
	{
		using (Game game = new Game())
		{
			Host.DataPath = game.DataPath;
			// Seeds 150 coins so one character can be bought.
			Code.AddValueToPlayerPrefs(150, 99999999, "Code1_Coin", "Code2_Coin");
			string output = game.Play("frames 200", "click Characters", "frames 60", "show", "click BuyCharacter2", "click BuyCharacter1", "frames 1", "show",
				"click ChooseCharacter1", "frames 8", "show", "frames 8", "show", "click LikeUs", "click BuyCoins", "frames 5", "show", "click Close", "frames 30",
				"click Back", "frames 60", "show", "prefs");

			string[] shop = Game.Screen(output, 1);
			// Digits run from the lowest up: 150 shows num_0 num_5 num_1.
			Assert.Equal(new[] { "  ui Coin0: image num_0", "  ui Coin1: image num_5", "  ui Coin2: image num_1" }, shop.Where(l => l.StartsWith("  ui Coin")));
			Assert.Contains("  ui BuyCharacter2: image button_buycharacter2 button", shop);
			Assert.DoesNotContain(shop, l => l.StartsWith("  ui Character3") || l.StartsWith("  ui Character4"));
			// The two log lines after the shop screen are the two buy clicks: the unaffordable
			// character gives only a click sound, the affordable one the purchase sound.
			Assert.Equal(new[] { "sound: button_click", "sound: purchaseSomthing" }, output.Split('\n').SkipWhile(l => !l.StartsWith("  ui Back")).Skip(1).Take(2));

			string[] bought = Game.Screen(output, 2);
			// 150 - 100 leaves 50, shown in two digits.
			Assert.Equal(new[] { "  ui Coin0: image num_0", "  ui Coin1: image num_5" }, bought.Where(l => l.StartsWith("  ui Coin")));
			Assert.Contains("  ui ChooseCharacter1: image button_choosecharacter1 button", bought);
			Assert.DoesNotContain(bought, l => l.StartsWith("  ui BuyCharacter1"));
			// The chosen character's image changes between two screens 8 frames apart.
			Assert.NotEqual(Game.Screen(output, 3).Single(l => l.StartsWith("  ui Character1Image")), Game.Screen(output, 4).Single(l => l.StartsWith("  ui Character1Image")));
			Assert.Contains("open url: " + Const.URL_RALTETRO_FACEBOOK, output);
			Assert.Contains("  ui Buy500: image button_buy500 button", Game.Screen(output, 5));

			string[] menu = Game.Screen(output, 6);
			Assert.Equal("scene: stage_1", menu[0]);
			Assert.Contains(menu, l => l.StartsWith("  player Player:") && l.Contains("character bird1_"));
			foreach (string saved in new[] { "Active_Character_ID_0 = 1", "Is_Character_Unlocked_0 = 1", "Is_Character_Unlocked_1 = 1", "Is_Hat_Unlocked_0 = 1" })
			{
				Assert.Contains(saved, output);
			}
			Assert.Equal(50, Code.GetValueOfCode(Saved(output, "Code1_Coin"), Saved(output, "Code2_Coin")));
		}
	}

	static int Saved(string output, string key)
	{
		// Finds the single "key = value" line of the prefs dump and parses what follows " = ".
		return int.Parse(output.Split('\n').Single(l => l.StartsWith(key + " = ")).Substring(key.Length + 3));
	}

	[Fact]
	public void SettingsMuteAcrossStartsShareRateAndOpenThePages()
	{
		using (Game game = new Game())
		{
			string first = game.Play("frames 200", "click Settings", "frames 60", "click Audio", "show", "click Share", "click Rate", "click Facebook", "click Twitter", "click MoreGames", "click Exit", "frames 60", "show");
			// Muting shows audio_off, and none of the later Settings clicks print a sound.
			Assert.Contains("  ui Audio: image audio_off button", Game.Screen(first, 1));
			Assert.DoesNotContain("sound:", first.Substring(first.IndexOf("scene: Settings")));
			Assert.Contains("start activity: android.content.Intent {setAction android.content.Intent.ACTION_SEND; putExtra android.content.Intent.EXTRA_TEXT = " + Const.STR_SHARE_THE_GAME + "; setType text/plain}", first);
			foreach (string page in new[] { Const.URL_DOWNLOAD_SITE, Const.URL_RALTETRO_FACEBOOK, Const.URL_RALTETRO_TWITTER, Const.URL_MORE_GAMES })
			{
				Assert.Contains("open url: " + page, first);
			}
			Assert.Equal("scene: stage_1", Game.Screen(first, 2)[0]);

			// The second start in the same data folder stays silent, so the mute was saved.
			Assert.DoesNotContain("sound:", game.Play("frames 200", "click Start", "frames 40", "tap", "frames 10"));

			string third = game.Play("frames 200", "click Settings", "frames 60", "show", "click Audio", "show");
			Assert.Contains("  ui Audio: image audio_off button", Game.Screen(third, 1));
			// After unmuting, the Audio click itself is heard.
			Assert.Contains("sound: button_click", third.Substring(third.IndexOf("  ui Exit")));
			Assert.Contains("  ui Audio: image audio_on button", Game.Screen(third, 2));
		}
	}
}
