/*
 * Taps the coin shop's buttons and feeds purchase answers to the billing class to check coins,
 * sounds, windows, pausing and the trial's nag screen.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests : EngineTest
{
	static PurchaseCoinsButton buy;
	static Window shop, game;

	static void CoinShop()
	{
		MainCamera();
		shop = Window("shop");
		game = Window("game");
		buy = Make<PurchaseCoinsButton>("buy 100", new Vector3(2, 0, 0));
		buy.gameObject.AddComponent<BoxCollider>();
		buy.itemID = "coins100";
		buy.amount = 100;
		buy.openWindows = new[] { game };
		buy.failSound = new AudioClip { name = "fail" };
		buy.successSound = new AudioClip { name = "kaching" };
		OpenCoinshopButton open = Make<OpenCoinshopButton>("coin shop", new Vector3(-2, 0, 0));
		open.gameObject.AddComponent<BoxCollider>();
		open.open = new[] { shop };
		open.close = new Window[0];
		open.closeAll = true;
	}

	// the store stand-in never answers paid; a test stands in for a paid answer
	static void PaidByTheStore(string id)
	{
		// Reads the private static onPurchaseComplete delegate by reflection and calls it with an
		// item of the given id; it must be set by then, as calling a null delegate throws
		// NullReferenceException.
		FieldInfo complete = typeof(Unibiller).GetField("onPurchaseComplete", BindingFlags.Static | BindingFlags.NonPublic);
		((Action<PurchasableItem>)complete.GetValue(null))(new PurchasableItem(id));
	}

	[Fact]
	public void CoinPurchaseIsAnsweredUnpaidAndTheGameGoesOn()
	{
		Player.LocalPlayer.Create("Pilot", 1);
		Scene(CoinShop);
		Steps(1);
		// Screen points are x * 76.8 + 512 at y 384, so world x -2 and 2 map to 358.4 and 665.6.
		Tap(-2 * 76.8f + 512, 384);
		Assert.True(IsOpen(shop));
		Assert.False(App.IsRunning());

		Tap(2 * 76.8f + 512, 384);
		// An unpaid answer plays the fail sound, closes the shop, reopens the game window and
		// resumes, adding no coins.
		Assert.True(Logged("[store] coins100: unpaid"));
		Assert.True(Logged("[sound] fail"));
		Assert.False(IsOpen(shop));
		Assert.True(IsOpen(game));
		Assert.True(App.IsRunning());
		Assert.Equal(0, Player.LocalPlayer.CurrencyAmount(0));
	}

	[Fact]
	public void PaidPurchaseAddsCoinsAndUnlocksTheFullGame()
	{
		Player.LocalPlayer.Create("Pilot", 1);
		Scene(CoinShop);
		Steps(1);
		// coins50, an id no button in the scene sells, adds nothing; coins100 adds the button's
		// 100.
		PaidByTheStore("coins50");
		Assert.Equal(0, Player.LocalPlayer.CurrencyAmount(0));
		PaidByTheStore("coins100");
		Assert.Equal(100, Player.LocalPlayer.CurrencyAmount(0));
		Assert.True(Logged("[sound] kaching"));
		Assert.True(IsOpen(game));

		NagscreenWindow nag = null;
		// After a paid purchase a nag screen in the next scene removes itself within a step.
		Scene(() => nag = Make<NagscreenWindow>("nag"), "next");
		Steps(1);
		Assert.False(nag);
	}

	[Fact]
	public void NagScreenAppearsAndPausesEveryFewSecondsInTheTrial()
	{
		NagscreenWindow nag = null;
		Window other = null;
		Scene(() => {
			other = Window("other", true);
			nag = Make<NagscreenWindow>("nag");
			Make<MeshRenderer>("nag text").transform.parent = nag.transform;
			nag.Close();
			nag.appearAfter = 2;
		});
		// appearAfter 2: closed at 1.9 seconds, open at 2.1, and then the other window is closed
		// and the app paused.
		Run(1.9f);
		Assert.False(IsOpen(nag));
		Run(0.2f);
		Assert.True(IsOpen(nag));
		Assert.False(IsOpen(other));
		Assert.False(App.IsRunning());
	}

	[Fact]
	public void RedeemAndCancelCloseTheShopAndGoOn()
	{
		RedeemButton redeem = null;
		CancelButton cancel = null;
		Scene(() => {
			CoinShop();
			redeem = Make<RedeemButton>("redeem", new Vector3(0, 2, 0));
			redeem.gameObject.AddComponent<BoxCollider>();
			redeem.itemWindow = Window("item");
			redeem.ItemId = "code";
			cancel = Make<CancelButton>("cancel", new Vector3(0, -2, 0));
			cancel.gameObject.AddComponent<BoxCollider>();
			cancel.openWindows = new[] { game };
		});
		Steps(1);
		// The shop is opened and the app paused by hand so each button's closing and resuming can
		// be seen.
		shop.Open();
		App.Pause();
		Tap(redeem);
		Assert.True(IsOpen(redeem.itemWindow));
		Assert.False(IsOpen(shop));
		Assert.True(App.IsRunning());

		shop.Open();
		App.Pause();
		Tap(cancel);
		Assert.True(IsOpen(game));
		Assert.False(IsOpen(shop));
		Assert.True(App.IsRunning());
	}
}
