/*
 * Drives the purchase window through the game's Android billing singleton, which each test sets to
 * answer paid, to be offline or to already own a product. Results are read back from saved prefs,
 * the message window text and the coin board digits. One test replays scripted commands through a
 * Game process and inspects its printed screens. The others reset the World, start the game and
 * click objects frame by frame. Between a click and a check, each test runs enough frames for the
 * window's animations and the one-second message delay to finish.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests
{
	/// <summary>
	/// The shared billing stub: tests set AnswersPaid, Offline and Inventory on it before clicking
	/// a buy button.
	/// </summary>
	static AndroidInAppPurchaseManager Billing
	{
		get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; }
	}

	/// <summary>A product id, as the game's purchase script names it.</summary>
	static string Product(string name)
	{
		// Reads a private static field of BoloIAP through reflection, so the tests use the same id
		// string the game sends to the store.
		return (string)typeof(BoloIAP).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	static int Coins()
	{
		// Decodes the two stored halves of the coin balance; missing keys fall back to Code.key1
		// and Code.key2, which the tests expect to decode to 0.
		return Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Coin", Code.key1), PlayerPrefs.GetInt("Code2_Coin", Code.key2));
	}

	/// <summary>Clicks a button of the purchase window and waits out the failure messages' second.</summary>
	static void Buy(string button)
	{
		Host.Click(World.Find(button));
		Host.Frames(61);
	}

	[Fact]
	public void UnpaidBuysShowTheWaitThenFailAndRestoreFindsNothing()
	{
		using (Game game = new Game())
		{
			// The first show comes after both NoAds and BuyCoins were clicked, the second 2 frames
			// after Buy500, and the third 60 frames later.
			string output = game.Play("frames 200", "click NoAds", "click BuyCoins", "frames 2", "show", "click Buy500", "frames 1", "show", "frames 60", "show",
				"click OK", "frames 30", "click Restore", "frames 61", "show");
			// Clicking BuyCoins while the NoAds window is open still leaves a single purchase
			// window.
			Assert.Single(Game.Screen(output, 1), l => l.StartsWith("  ui IAPWindow(Clone)"));
			Assert.Contains("  ui WaitingText: text \"Please wait...\"", Game.Screen(output, 2));
			Assert.Contains("  ui Title: text \"Purchase Failed\"", Game.Screen(output, 3));
			Assert.DoesNotContain(Game.Screen(output, 3), l => l.StartsWith("  ui Waiting"));
			Assert.Contains("  ui Title: text \"Restoration Failed\"", Game.LastScreen(output));
		}
	}

	[Fact]
	public void PaidCoinsAreAddedSavedAndShownWhileTheSceneIsDimmed()
	{
		World.Fresh();
		World.StartGame();
		Billing.AnswersPaid = true;
		Image logo = World.Find("Logo").GetComponent<Image>();
		Host.Click(World.Find("BuyCoins"));
		Host.Frames(1);
		// The purchase window greys the logo to 0.75 while its own buttons stay white.
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f), logo.color);
		Assert.Equal(Color.white, World.Find("Buy500").GetComponent<Image>().color);

		Buy("Buy500");
		Assert.Matches(@"^Purchase Succeed: You got 500 \D+ coins\.$", World.Message());
		Buy("Buy1000");
		Buy("Buy5000");
		Assert.Matches(@"^Purchase Succeed: You got 5000 \D+ coins\.$", World.Message());
		// 500 + 1000 + 5000 = 6500 coins.
		Assert.Equal(6500, Coins());
		// The enabled digit images run from the lowest digit up, so 6500 reads num_0 num_0 num_5
		// num_6.
		Assert.Equal("num_0 num_0 num_5 num_6", string.Join(" ", GUI_Manager.Instance.coinBoard.a_ImageCoin.Where(i => i.enabled).Select(i => i.sprite.name)));

		// Each of the three buys left its own message window, and each closes with its own OK and
		// 30 frames.
		foreach (int window in Enumerable.Range(0, 3))
		{
			Host.Click(World.Find("OK"));
			Host.Frames(30);
		}
		Host.Click(World.Find("Close"));
		Host.Frames(30);
		Assert.Equal(Color.white, logo.color);
		Assert.Null(Object.FindObjectOfType<Window_IAP>());
	}

	[Fact]
	public void PaidNoAdsIsSavedAndTheMenuDropsIt()
	{
		World.Fresh();
		World.StartGame();
		Billing.AnswersPaid = true;
		Host.Click(World.Find("NoAds"));
		Buy("BuyNoAds");
		Assert.Equal(1, PlayerPrefs.GetInt("KeyIAP_NoAds"));
		Assert.Equal("Ads Removal Succeed: All interstitial ads were removed.", World.Message());

		Host.Click(World.Find("Settings"));
		Host.Frames(60);
		Host.Click(World.Find("Exit"));
		Host.Frames(60);
		Assert.DoesNotContain(Host.Objects, g => g.name == "NoAds");
	}

	[Fact]
	public void RestoreFindsANoAdsPurchase()
	{
		World.Fresh();
		World.StartGame();
		Billing.Inventory.Add(Product("PRODUCT_NO_ADS"));
		Host.Click(World.Find("NoAds"));
		Buy("Restore");
		Assert.Equal(1, PlayerPrefs.GetInt("KeyIAP_NoAds"));
		Assert.Equal("Ads Removal Succeed: All interstitial ads were removed.", World.Message());
	}

	[Fact]
	public void ThePurchaseFlowLoadsTheStoreOnceConsumesAnOwnedItemFirstAndReportsAFailedConnection()
	{
		World.Fresh();
		World.StartGame();
		FieldInfo loaded = typeof(BoloIAP).GetField("IsStoreLoaded", BindingFlags.Static | BindingFlags.NonPublic);
		Host.Click(World.Find("NoAds"));

		// Offline, the purchase stops with a connection message before the store is marked loaded.
		Billing.Offline = true;
		Buy("Buy1000");
		Assert.Equal("Connection Failed: Please check your internet connection and try again.", World.Message());
		Assert.False((bool)loaded.GetValue(null));

		// Online, the store loads and flips IsStoreLoaded; the buy fails because the stub does not
		// answer paid.
		Billing.Offline = false;
		Buy("Buy1000");
		Assert.Equal("Purchase Failed: No money was removed from your account.", World.Message());
		Assert.True((bool)loaded.GetValue(null));

		// A loaded store does not skip the connection check: going offline again gives the same
		// message.
		Billing.Offline = true;
		Buy("Buy1000");
		Assert.Equal("Connection Failed: Please check your internet connection and try again.", World.Message());

		Billing.Offline = false;
		// An already owned coin product is consumed first, and this buy still fails without adding
		// coins.
		Billing.Inventory.Add(Product("PRODUCT_GET_COIN_1000"));
		Buy("Buy1000");
		Assert.False(Billing.Inventory.IsProductPurchased(Product("PRODUCT_GET_COIN_1000")));
		Assert.Equal("Purchase Failed: No money was removed from your account.", World.Message());
		Assert.Equal(0, Coins());
	}

	[Fact]
	public void PurchasedCoinsStopAtTheLimit()
	{
		World.Fresh();
		// Seeds the balance at 99998000; adding 5000 would reach 100003000, but the balance is
		// expected to stay at 99999999.
		Code.AddValueToPlayerPrefs(99998000, 99999999, "Code1_Coin", "Code2_Coin");
		World.StartGame();
		Billing.AnswersPaid = true;
		Host.Click(World.Find("BuyCoins"));
		Buy("Buy5000");
		Assert.Equal(99999999, Coins());
	}
}
