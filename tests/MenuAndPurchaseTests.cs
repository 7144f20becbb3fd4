/*
 * Drives the main menu, rocket shop, coin store, settings and finish screen by calling their
 * button methods directly, then checks the saved data, printed output and shown objects. Purchases
 * go through billing, whose Paid flag chooses between success and error, and each purchase needs a
 * Host.Run after the button so its result can arrive before the asserts. BuyCoins is the shared
 * path into the coin store, through the rocket shop's buy button.
 */
using UnityEngine;
using Xunit;

public class MenuAndPurchaseTests : TestScene
{
	[Fact]
	public void MainMenuOpensItsMenusAndScreensAndRemoveAdsBuysProductZero()
	{
		Load("Main");
		MenuStart start = Find<MenuStart>();

		start.ButtonPlayer();
		// A menu button swaps menus: the new menu is found and the start menu is gone, and each
		// Back brings the start menu back.
		Assert.True(Shown<MenuPlayer>() && !Shown<MenuStart>());
		Find<MenuPlayer>().ButtonBack();
		start.ButtonConfig();
		Assert.True(Shown<MenuConfig>() && !Shown<MenuStart>());
		Find<MenuConfig>().ButtonBack();
		Assert.True(Shown<MenuStart>());

		start.ButtonLeaderboard();
		start.ButtonAchievements();
		// Leaderboard and achievements only print a line that the test reads back through the
		// captured console.
		Assert.Contains("leaderboard opened", Printed);
		Assert.Contains("achievements opened", Printed);

		// Paid must be set before the store button, or the remove-ads purchase ends in an error;
		// the run after it lets the result land.
		BillingStandIn.Paid = true;
		start.ButtonStore();
		Host.Run(1);
		Assert.True(DataSave.Instance.removeads);
		// Remove ads sets only the flag; coins stay at 0.
		Assert.Equal(0, DataSave.Instance.coins);

		start.ButtonPlay();
		Assert.Equal("Game", Application.loadedLevelName);

		Load("Main");
		// Once remove ads is owned, a fresh main menu no longer shows its button.
		Assert.False(Shown("ButtonRemoveAds"));
	}

	[Fact]
	public void RocketShopUnlocksTheFirstSellsSelectsAndSendsToTheCoinStore()
	{
		Load("Main");
		Find<MenuStart>().ButtonPlayer();
		Host.Run(1);
		MenuPlayer shop = Find<MenuPlayer>();
		// Opening the shop owns only the first of six rockets, and Rocket2 is priced at 50.
		Assert.Equal(new[] { true, false, false, false, false, false }, DataSave.Instance.rockets);
		Assert.Equal(new[] { "SELECTED", "50" }, new[] { Text("Rocket1"), Text("Rocket2") });

		DataSave.Instance.coins = 60;
		Select("Rocket2");
		shop.ButtonOption();
		// 60 coins minus the price of 50 leaves 10, and the bought rocket becomes the selected
		// player 2.
		Assert.Equal(10, DataSave.Instance.coins);
		Assert.Equal(2, DataSave.Instance.player);
		Assert.Equal(new[] { "OWNED", "SELECTED" }, new[] { Text("Rocket1"), Text("Rocket2") });
		// The first rocket bought reports achievement 13.
		Assert.Equal(new[] { 13 }, GameCenter.Instance.achievements);

		Select("Rocket3");
		shop.ButtonOption();
		// Rocket3 costs 100, more than the 10 coins left, so the shop opens the coin store and
		// nothing is unlocked.
		Assert.True(Shown<MenuStore>() && !Shown<MenuPlayer>());
		Assert.False(DataSave.Instance.rockets[2]);

		Find<MenuStore>().ButtonBack();
		Select("Rocket1");
		shop.ButtonOption();
		// Choosing an owned rocket only selects it: coins stay at 10.
		Assert.Equal(new[] { 10, 1 }, new[] { DataSave.Instance.coins, DataSave.Instance.player });

		DataSave.Instance.coins = 1000;
		foreach(string rocket in new[] { "Rocket3", "Rocket4", "Rocket5", "Rocket6" })
		{
			Select(rocket);
			shop.ButtonOption();
		}
		Assert.Contains(14, GameCenter.Instance.achievements);
		// Buying the four remaining rockets reports achievement 14 and leaves 1000 - 100 - 150 -
		// 200 - 250 = 300 coins.
		Assert.Equal(1000 - 100 - 150 - 200 - 250, DataSave.Instance.coins);
	}

	//The coin store's pack, bought from the rocket shop
	private static void BuyCoins()
	{
		Find<MenuStart>().ButtonPlayer();
		Find<MenuPlayer>().ButtonBuy();
		Select("Coins200");
		Find<MenuStore>().ButtonOption();
		Host.Run(1);
	}

	[Fact]
	public void CoinStorePaysOnlyWhenPaidAndRestoreGivesRemoveAdsBack()
	{
		Load("Main");
		BuyCoins();
		// The constructor resets Paid to false, so the pack fails, adds no coins and prints the
		// unpaid error.
		Assert.Equal(0, DataSave.Instance.coins);
		Assert.Contains("PurchaseError: unpaid", Printed);

		Find<MenuStore>().ButtonBack();
		Find<MenuPlayer>().ButtonBack();
		Find<MenuStart>().ButtonConfig();
		Find<MenuConfig>().ButtonRestore();
		Host.Run(1);
		// Restore also fails while unpaid.
		Assert.Contains("RestoreError", Printed);

		BillingStandIn.Paid = true;
		Find<MenuConfig>().ButtonBack();
		BuyCoins();
		Assert.Equal(200, DataSave.Instance.coins);
		Assert.False(DataSave.Instance.removeads);

		Find<MenuStore>().ButtonBack();
		Find<MenuPlayer>().ButtonBack();
		Find<MenuStart>().ButtonStore();
		Host.Run(1);
		// The flag is cleared by hand so that only the restore can set it again.
		DataSave.Instance.removeads = false;
		Find<MenuStart>().ButtonConfig();
		Find<MenuConfig>().ButtonRestore();
		Host.Run(1);
		Assert.True(DataSave.Instance.removeads);
	}

	[Fact]
	public void OnAndroidACoinPackIsConsumedAndRemoveAdsComesBackAtStart()
	{
		Application.platform = RuntimePlatform.Android;
		BillingStandIn.Paid = true;
		Load("Main");
		Host.Run(1);
		BuyCoins();
		Assert.Equal(200, DataSave.Instance.coins);
		// On Android the coin pack is consumed once paid, so billing keeps no owned product for
		// it.
		Assert.Empty(BillingStandIn.owned);

		Find<MenuStore>().ButtonBack();
		Find<MenuPlayer>().ButtonBack();
		Find<MenuStart>().ButtonStore();
		Host.Run(1);
		// Remove ads is not consumed and stays owned.
		Assert.Equal(new[] { "com.example.rocketgame.removeads" }, BillingStandIn.owned);

		//A new install of the game
		Host.Reset();
		Application.platform = RuntimePlatform.Android;
		Load("Main");
		Host.Run(1);
		// After the reset, starting on Android restores remove ads without the restore button, but
		// the consumed coins do not come back.
		Assert.True(DataSave.Instance.removeads);
		Assert.Equal(0, DataSave.Instance.coins);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "OpenURL: market://", false, true)]
	[InlineData(RuntimePlatform.IPhonePlayer, "OpenURL: itms-apps://", true, false)]
	public void SettingsRateForThePlatformAndHideItsButtons(RuntimePlatform platform, string address, bool restore, bool logout)
	{
		Application.platform = platform;
		Load("Main");
		Find<MenuStart>().ButtonConfig();
		Host.Run(1);
		// Android shows logout and hides restore; iPhone shows restore and hides logout.
		Assert.Equal(new[] { restore, logout }, new[] { Shown("BtnRestore"), Shown("BtnLogout") });

		Find<MenuConfig>().ButtonRate();
		// Rate opens the store address whose scheme matches the platform.
		Assert.Contains(address, Printed);

		Find<MenuConfig>().ButtonLogout();
		Assert.False(GameCenter.Instance.signedIn);
		Assert.False(Shown("BtnLogout"));
	}

	[Fact]
	public void FinishRewardPlaysTheVideoAddsItsCoinsAndHidesItsButton()
	{
		Play().GameOver();
		Host.Run(1);
		Assert.True(Shown("ButtonReward"));

		Find<MenuFinish>().ButtonRewards();
		// The reward video adds 50 coins and hides its button; the music is expected to be
		// stopped.
		Assert.Equal(50, DataSave.Instance.coins);
		Assert.False(Shown("ButtonReward"));
		Assert.False(AudioController.Instance.musicSource.isPlaying);
	}

	[Fact]
	public void APurchaseAfterARoundPaysTheProductAskedOnce()
	{
		BillingStandIn.Paid = true;
		Play().GameOver();
		Find<MenuFinish>().ButtonMenu();
		Host.Run(1);

		BuyCoins();
		// Going back from a finished round and buying once must add 200 coins once, not twice, and
		// must not grant remove ads.
		Assert.Equal(200, DataSave.Instance.coins);
		Assert.False(DataSave.Instance.removeads);
	}
}
