/*
 * Checks the game's outward services: the Google Play leaderboard and achievements, Android share
 * intents with a screenshot, the message window, the plugins manager's ad timing, achievement
 * upload flags and the character shop's price check. Saved values are written through Code so the
 * game decodes them, and scripted runs are read from their printed log lines. ServiceRuleTests
 * reloads the menu by visiting Settings and going back, which is what makes the plugins manager
 * act again.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	static void Save(string key, int value)
	{
		// Encodes the value into two halves stored under Code1_ and Code2_ keys, the layout the
		// game decodes.
		Code code = new Code(10000);
		code.AddValue(value);
		PlayerPrefs.SetInt("Code1_" + key, code.code1);
		PlayerPrefs.SetInt("Code2_" + key, code.code2);
	}

	[Fact]
	public void LeaderboardAndAchievementsSubmitTheBestAndTheFlaggedAchievements()
	{
		using (Game game = new Game())
		{
			Host.DataPath = game.DataPath;
			Save("Best_Score", 25);
			Save("Best_Score_Daily", 7);
			PlayerPrefs.SetInt("Achievement1BronzeMedal", 1);
			PlayerPrefs.SetInt("Achievement3GoldMedal", 1);
			string output = game.Play("frames 200", "click Leaderboard", "click Achievements");

			// The submitted score is the daily best of 7, not the all-time 25.
			Assert.Contains("leaderboards: YOUR_LEADERBOARD_ID best 7", output);
			// Only achievements 1 and 3 were flagged, so only they are sent unlocked; the other
			// three stay revealed.
			Assert.Contains("achievements: YOUR_ACHIEVEMENT_1_ID STATE_UNLOCKED, YOUR_ACHIEVEMENT_2_ID STATE_REVEALED, YOUR_ACHIEVEMENT_3_ID STATE_UNLOCKED, YOUR_ACHIEVEMENT_4_ID STATE_REVEALED, YOUR_ACHIEVEMENT_5_ID STATE_REVEALED", output);
		}
	}

	[Fact]
	public void ShareWithAScreenshotWritesAPngAndSaysNewBestOnlyForANewBest()
	{
		// Twelve taps 9 frames apart end a round, 200 frames let the board appear, then Share is
		// clicked.
		string[] die = Enumerable.Repeat(new[] { "tap", "frames 9" }, 12).SelectMany(c => c).Concat(new[] { "frames 200", "click Share", "frames 2" }).ToArray();
		using (Game game = new Game())
		{
			string output = game.Play(new[] { "seed 2", "frames 200", "click Start", "frames 30" }.Concat(die).Concat(new[] { "click Start", "frames 60" }).Concat(die).ToArray());
			string png = Path.Combine(game.DataPath, "share.png");
			string[] shared = output.Split('\n').Where(l => l.StartsWith("start activity: ")).ToArray();
			string stream = "; putExtra android.content.Intent.EXTRA_STREAM = android.net.Uri.parse(file://" + png + "); setType image/png}";

			// The first round scores 0 with a best of 0, so the text embeds 0 twice around the
			// share strings and attaches the saved screenshot.
			Assert.Equal("start activity: android.content.Intent {setAction android.content.Intent.ACTION_SEND; putExtra android.content.Intent.EXTRA_TEXT = 0" + Const.STR_SHARE_SCORE_0 + "0" + Const.STR_SHARE_SCORE_1 + stream, shared[0]);
			// The second round's score of 2 beats the best, so the new-best text replaces the
			// score-and-best wording.
			Assert.Equal("start activity: android.content.Intent {setAction android.content.Intent.ACTION_SEND; putExtra android.content.Intent.EXTRA_TEXT = 2" + Const.STR_SHARE_SCORE_NEW_BEST + stream, shared[1]);
			Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(png).Take(8));
		}
	}

	[Fact]
	public void AMessageWindowShowsItsTextAtItsSizeOverADimmedScene()
	{
		World.Fresh();
		World.StartGame();
		Camera camera = Camera.main;
		Color sky = camera.backgroundColor;
		Image logo = World.Find("Logo").GetComponent<Image>();

		// Creating a window with a size of 150 by 100 sets its Box's sizeDelta to that size and
		// parents the window to the Canvas.
		WindowHelper.Instance.CreateWindow("Hello", "A message.", 150f, 100f);
		Assert.Equal("Hello: A message.", World.Message());
		Assert.Equal(new Vector2(150f, 100f), ((RectTransform)World.Find("Box").transform).sizeDelta);
		Assert.Same(World.Find("Canvas").transform, World.Find("MessageWindow(Clone)").transform.parent);
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f), logo.color);
		// The camera background is tinted by the same grey as the logo.
		Assert.Equal(sky * new Color(0.75f, 0.75f, 0.75f), camera.backgroundColor);
		Assert.Equal(Color.white, World.Find("OK").GetComponent<Image>().color);

		// OK restores the colours at once, while the window object stays for 30 more frames before
		// it is gone.
		Host.Click(World.Find("OK"));
		Assert.Equal(Color.white, logo.color);
		Assert.Equal(sky, camera.backgroundColor);
		Host.Frames(30);
		Assert.DoesNotContain(Host.Objects, g => g.name == "MessageWindow(Clone)");
	}
}

public class ServiceRuleTests
{
	/// <summary>
	/// Opens a scene by button and returns through another, 60 frames each, so the menu loads
	/// again.
	/// </summary>
	static void Load(string button, string back)
	{
		Host.Click(World.Find(button));
		Host.Frames(60);
		Host.Click(World.Find(back));
		Host.Frames(60);
	}

	[Fact]
	public void ThePluginsManagerIsMadeOnceAndAdsFollowTheirTimerUntilNoAdsIsSaved()
	{
		World.Fresh();
		World.StartGame();
		Load("Settings", "Exit");
		// Reloading the menu keeps a single plugins manager and leaves no initializer behind.
		Assert.Single(Object.FindObjectsOfType<MyPluginsManager>());
		Assert.Empty(Object.FindObjectsOfType<InitializeMyPlugins>());
		MyPluginsManager plugins = MyPluginsManager.Instance;

		// With true, no ad shows until 300 seconds of frames have passed.
		Assert.DoesNotContain("ad:", World.Printed(() => plugins.OnReplayGame(true)));
		Host.Frames(60 * 300);
		Assert.Contains("ad: interstitial shown", World.Printed(() => plugins.OnReplayGame(true)));
		Load("Settings", "Exit");
		// Right after a reload, true gives no ad, while false shows one but not twice in a row;
		// another reload allows the next.
		Assert.DoesNotContain("ad:", World.Printed(() => plugins.OnReplayGame(true)));
		Assert.Contains("ad: interstitial shown", World.Printed(() => plugins.OnReplayGame(false)));
		Assert.DoesNotContain("ad:", World.Printed(() => plugins.OnReplayGame(false)));
		Load("Settings", "Exit");
		Assert.Contains("ad: interstitial shown", World.Printed(() => plugins.OnReplayGame(false)));

		// Once NoAds is saved and the menu reloads, no AdMob controller remains, and clearing the
		// flag again brings no ad back even after 300 seconds.
		PlayerPrefs.SetInt("KeyIAP_NoAds", 1);
		Load("Settings", "Exit");
		plugins.OnReplayGame(false);
		Host.Frames(1);
		Assert.Empty(Object.FindObjectsOfType<AndroidAdMobController>());
		PlayerPrefs.SetInt("KeyIAP_NoAds", 0);
		Load("Settings", "Exit");
		Host.Frames(60 * 300);
		Assert.DoesNotContain("ad:", World.Printed(() => plugins.OnReplayGame(true)));
	}

	[Fact]
	public void AchievementsReportedUnlockedAreMarkedUploadedAndASubmittedBestIsStored()
	{
		World.Fresh();
		PlayerPrefs.SetInt("Achievement2SilverMedal", 1);
		World.StartGame();
		Host.Click(World.Find("Achievements"));
		Assert.Equal(0, PlayerPrefs.GetInt("UploadedAchievement2SilverMedal"));
		// Connecting to Google Play marks only the flagged achievement as uploaded.
		SA_Singleton<GooglePlayConnection>.Instance.Connect();
		Assert.Equal(1, PlayerPrefs.GetInt("UploadedAchievement2SilverMedal"));
		Assert.Equal(0, PlayerPrefs.GetInt("UploadedAchievement1BronzeMedal"));

		Code best = new Code(10000);
		best.AddValue(99);
		MyPluginsManager.Instance.leaderboardAndAchievement.UploadScoreAndAchievement(best);
		Assert.Equal(99, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Best_Score"), PlayerPrefs.GetInt("Code2_Best_Score")));
	}

	[Fact]
	public void APriceEqualToTheBalanceBuysAndOneCoinShortDoesNot()
	{
		// A character priced at 100 coins is bought with exactly 100, leaving 0; with 99 the
		// balance stays at 99.
		foreach (var (coins, bought) in new[] { (100, true), (99, false) })
		{
			World.Fresh();
			Code.AddValueToPlayerPrefs(coins, 99999999, "Code1_Coin", "Code2_Coin");
			World.StartGame();
			Host.Click(World.Find("Characters"));
			Host.Frames(60);
			Host.Click(World.Find("BuyCharacter1"));
			Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("Is_Character_Unlocked_1"));
			Assert.Equal(bought ? 0 : 99, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Coin"), PlayerPrefs.GetInt("Code2_Coin")));
		}
	}
}
