/*
 * Drives the shop and avatar screens by taps and timed waits, then checks the outcome against the
 * server's stored users, the saved preferences and the owned sections. Players are registered
 * straight through the server's login action, and Game.LogIn signs one of them in on this device.
 * Each store purchase is primed with Unibiller.TestCompletePurchase before the tap that buys it;
 * with nothing primed, the purchase answers unpaid. A new user holds 200 credits, so each expected
 * total is 200 plus packages minus prices.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 20 and 21: the shop and its purchases, the avatar.</summary>
[Collection("game")]
public class ShopTests
{
	/// <summary>
	/// Store product ids: the 5000-coin package (row "0" of the second tab) and the animal avatar
	/// pack.
	/// </summary>
	const string Coins5000 = "com.welvotia.funb3rs.coins5000", Animal = "com.welvotia.funb3rs.avatar0";

	/// <summary>A first start past the notice, with these players registered (on their own devices).</summary>
	static void Begin(params string[] names)
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
		// Every name gets the same password and its own email. It is only registered; nobody is
		// signed in on this device yet.
		foreach (string n in names)
			Server.GameServer.Handle("LoginService", new JObject { ["Action"] = "Login", ["AccessMethod"] = "Plain", ["Username"] = n,
				["Password"] = "segreto1", ["Email"] = n + "@example.com", ["versionNumber"] = "1.3" }.ToString());
	}

	/// <summary>Settings, then one of its pages.</summary>
	static void Settings(string page)
	{
		Player.Tap("Impostazioni");
		// Each tap waits out the page slide so that the next tap finds the new page's buttons.
		Player.Wait(Game.Slide);
		Player.Tap(page);
		Player.Wait(Game.Slide);
	}

	/// <summary>mario in the shop, on its first tab (spend coins).</summary>
	static void Shop()
	{
		Begin("mario");
		Game.LogIn("mario");
		Settings("Negozio");
	}

	static bool Shows(string key) { return Game.Shows(key.t()); }

	/// <summary>
	/// Reads the server's stored credits, not the client's copy, so the assertions check what was
	/// really saved.
	/// </summary>
	static int ServerCredits(string name) { return Server.GameServer.State.Users[name].Credits; }

	/// <summary>Taps a coin package (by its row) and confirms it.</summary>
	static void BuyCoins(string row)
	{
		Player.Tap(row);
		Player.Tap("Si");
		Player.Wait(Game.Answer);
	}

	[Fact]
	public void TheShopSwitchesTabsAndItsPurchasesAnswerUnpaid()
	{
		Shop();
		Assert.Contains("SbloccaPassAndPlay", Player.Buttons());
		Player.Tap("CambiaScheda");
		Assert.DoesNotContain("SbloccaPassAndPlay", Player.Buttons());
		// On the second tab the one-character buttons are the coin package rows, "0" to "6" in
		// order.
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6" }, Player.Buttons().Where(b => b.Length == 1));
		Assert.True(Game.Shows("500000"));
		// Nothing is primed here, so the purchase fails: the error shows, the wait popup closes,
		// and the credits stay at the starting 200.
		BuyCoins("0");
		Assert.True(Shows("SOMETHING_WRONG"));
		Assert.False(FullScreenWaitPopupFactory.IsVisible());
		Assert.Equal(200, ServerCredits("mario"));
		Player.Tap("Ok");

		Player.Tap("Info_turbo3");
		Player.Wait(Game.Slide);
		Assert.True(Shows("com_welvotia_funb3rs_turbo3_NOMEINFOPAGE"));
		// The info page's buy button with nothing primed leaves the item unbought.
		Player.Tap("CompraOggetto");
		Player.Wait(1);
		Assert.False(PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo3"));
		Player.Back();
		Player.Wait(Game.Slide);

		// Restoring purchases must close the wait popup and give touch input back to the settings.
		Player.Tap("RipristinaAcquisti");
		Player.Wait(1);
		Assert.False(FullScreenWaitPopupFactory.IsVisible());
		Assert.True(SettingsSectionFSM.instance.fme.enabled);
	}

	[Fact]
	public void AVideoGivesCoinsAndASectionNeedsEnoughOfThem()
	{
		Shop();
		Player.Tap("SbloccaPassAndPlay");
		Assert.True(Shows("MONETE_NON_SUFFICIENTI"));
		// Accepting the not-enough-coins question offers a video; watching it adds 100, so 200
		// becomes 300 on both server and client.
		Player.Tap("Si");
		Player.Tap("GuardaVideo");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows(string.Format("VIDEO_VISTO".t(), 100)));
		Assert.Equal(300, ServerCredits("mario"));
		Assert.Equal(300, GlobalManager.instance.crediti);
	}

	[Fact]
	public void APaidCoinPackageIsCreditedAndBuysASection()
	{
		Shop();
		Player.Tap("CambiaScheda");
		// Primed with a receipt, row "0" is paid: 200 + 5000 = 5200 on the server, and the receipt
		// leaves the pending list once it is credited.
		Unibiller.TestCompletePurchase(Coins5000, "receipt-1");
		BuyCoins("0");
		Assert.True(Game.Shows(string.Format("HAI_COMPRATO".t(), 5000)));
		Assert.False(FullScreenWaitPopupFactory.IsVisible());
		Assert.Equal(5200, ServerCredits("mario"));
		Assert.Empty(PlayerPrefsManager.GetPendingReceipts());
		Player.Tap("Ok");

		Player.Tap("CambiaScheda");
		Player.Tap("SbloccaPassAndPlay");
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Assert.True(Shows("SHOP_PNP_POSITIVEFEED"));
		Assert.DoesNotContain("SbloccaPassAndPlay", Player.Buttons());
		Assert.True(BoughtSectionsManager.passAndPlay);
		// The Pass and Play section costs 5000: 5200 − 5000 = 200.
		Assert.Equal(200, ServerCredits("mario"));
	}

	[Fact]
	public void APaidAvatarPackCanBeChosenFrom()
	{
		Shop();
		Player.Tap("SbloccaAvatar");
		Player.Wait(Game.Slide);
		Player.Tap("1");
		Player.Wait(Game.Slide);
		// The first unlock, with nothing primed, must not unlock the pack; only the tap after
		// priming does.
		Player.Tap("SbloccaPacchetto");
		Player.Wait(1);
		Assert.False(Shows("PACCHETTO_SBLOCCATO"));
		Unibiller.TestCompletePurchase(Animal);
		Player.Tap("SbloccaPacchetto");
		Player.Wait(1);
		Assert.True(Shows("PACCHETTO_SBLOCCATO"));
		Assert.Contains("animal_RGBA32", BoughtSectionsManager.avatarPack);

		// Back goes a page at a time: the packs, the shop's tab, then the settings.
		Player.Back();
		Player.Wait(Game.Slide);
		Assert.Contains("3", Player.Buttons());
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Assert.Contains("SbloccaAvatar", Player.Buttons());
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Player.Tap("Account");
		Player.Wait(Game.Slide);
		Player.Tap("ScegliAvatar");
		Player.Wait(Game.Slide);
		// Pack row "1" in the account's avatar chooser now lists the bought animal avatars.
		Player.Tap("1");
		Player.Wait(Game.Slide);
		Assert.Contains("animal_15", Player.Buttons());
	}

	[Fact]
	public void AChosenAvatarIsMineAndOthersSeeIt()
	{
		Begin("mario", "luigi");
		Game.LogIn("mario");
		Settings("Account");
		Player.Tap("ScegliAvatar");
		Player.Wait(Game.Slide);
		Assert.True(Shows("OTTENUTO"));
		Player.Tap("0");
		Player.Wait(Game.Slide);
		Player.Tap("base_7");
		Player.Back();
		Player.Wait(Game.Slide);
		Player.Back();
		Player.Wait(Game.Slide);
		Player.Tap("Salva");
		Player.Wait(Game.Answer);
		Assert.True(Shows("IMPOSTAZIONI_SALVATE"));
		// The saved avatar is stored as the pack's texture name, then "$", then the avatar's name.
		Assert.Equal("base_RGBA32$base_7", GlobalManager.instance.myAvatarUrl);
		Player.Tap("Ok");
		Player.Tap("ScegliAvatar");
		Player.Wait(Game.Slide);
		Assert.All(Object.FindObjectsOfType(typeof(MioAvatar)).Cast<MioAvatar>(), a => Assert.Equal("base_7", a.r.material.mainTexture.name));

		Player.Back();
		Player.Wait(Game.Slide);
		Player.Tap("Disconnetti");
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		// A second player's leaderboard shows mario's chosen texture and caches mario's avatar
		// string under a key ending in the username.
		Game.LogIn("luigi");
		Player.Tap("Classifica");
		Player.Wait(Game.Answer);
		var row = Object.FindObjectsOfType(typeof(UtenteLeaderboard)).Cast<UtenteLeaderboard>().Single(u => u.username == "mario");
		Assert.Equal("base_7", row.r.material.mainTexture.name);
		Assert.Equal("base_RGBA32$base_7", PlayerPrefs.GetString("AVATAR_CACHED_URL_mario"));
	}

	[Fact]
	public void SectionsCostTheirPriceOwnedOnesLeaveTheShopAndAReceiptCountsOnce()
	{
		Shop();
		Player.Tap("CambiaScheda");
		Unibiller.TestCompletePurchase("com.welvotia.funb3rs.coins27000", "receipt-2");
		BuyCoins("2");
		Player.Tap("Ok");
		Player.Tap("CambiaScheda");
		Player.Tap("SbloccaStatistiche");
		// 27000-coin package: 200 + 27000 = 27200; the statistics cost 20000, leaving 7200.
		Assert.True(Game.Shows(string.Format("COMPRA_STATISTICHE".t(), 20000)));
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Assert.True(Shows("SHOP_STATS_POSITIVEFEED"));
		Assert.Equal(7200, ServerCredits("mario"));
		Player.Tap("Ok");

		Player.Tap("CambiaScheda");
		// The same receipt again adds nothing: the credits stay at 7200.
		Unibiller.TestCompletePurchase("com.welvotia.funb3rs.coins27000", "receipt-2");
		BuyCoins("2");
		Assert.Equal(7200, ServerCredits("mario"));
		Player.Back();
		Player.Wait(Game.Slide);
		Player.Tap("Negozio");
		Player.Wait(Game.Slide);
		// An owned section leaves the first tab, while unowned ones stay.
		Assert.DoesNotContain("SbloccaStatistiche", Player.Buttons());
		Assert.Contains("SbloccaPassAndPlay", Player.Buttons());
	}

	[Fact]
	public void ACoinPackageNotCreditedKeepsItsReceipt()
	{
		Shop();
		Player.Tap("CambiaScheda");
		Unibiller.TestCompletePurchase(Coins5000, "receipt-3");
		// Offline makes the server call for the credits fail. It is reset in finally so that later
		// tests stay online.
		com.shephertz.app42.paas.sdk.csharp.App42Service.Offline = true;
		try { BuyCoins("0"); }
		finally { com.shephertz.app42.paas.sdk.csharp.App42Service.Offline = false; }
		Assert.True(Shows("SOMETHING_QUITE_WRONG"));
		Assert.False(FullScreenWaitPopupFactory.IsVisible());
		// The failed credit keeps exactly one pending receipt, this one, and the server still
		// holds 200.
		Assert.Equal("receipt-3", PlayerPrefsManager.GetPendingReceipts().Single().receipt);
		Assert.Equal(200, ServerCredits("mario"));
	}

	[Fact]
	public void WithoutTheStoreThereAreNoCoinPackages()
	{
		string inventory = Unibiller.InventoryPath;
		// The missing inventory applies only while the shop loads; the path is put back even if
		// loading throws.
		Unibiller.InventoryPath = "/no/such/inventory.json";
		try { Shop(); }
		finally { Unibiller.InventoryPath = inventory; }
		Player.Tap("CambiaScheda");
		Assert.True(Shows("SHOP_NON_DISPONIBILE"));
		Assert.DoesNotContain("0", Player.Buttons());
	}

	[Fact]
	public void APackOwnedInTheStoreComesBackOnANewDevice()
	{
		// An item the store already owns is restored at login. Transactions are cleared afterwards
		// so that other tests start without it.
		Unibiller.TestOwnedItems.Add(Animal);
		try
		{
			Begin("mario");
			Game.LogIn("mario");
		}
		finally { Unibiller.clearTransactions(); }
		Settings("Account");
		Player.Tap("ScegliAvatar");
		Player.Wait(Game.Slide);
		// Two packs are marked obtained: the base pack and the restored animal pack.
		Assert.Equal(2, Player.Texts().Count(t => t == "OTTENUTO".t()));
		Assert.Contains("animal_RGBA32", BoughtSectionsManager.avatarPack);
	}
}
