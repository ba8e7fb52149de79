using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 22: the settings (audio, account, credits, tutorial), the welcome banner, the tutorial overlay, the rating popup.</summary>
[Collection("game")]
public class SettingsTests
{
	/// <summary>Seconds a page slide takes at 0.1 s a frame, and a server answer with what follows it.</summary>
	const float Slide = 3.5f, Answer = 5f;

	/// <summary>A first start past the one-time notice, with mario registered (on the server, by its own action).</summary>
	static void Begin()
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
		Server.GameServer.Handle("LoginService", new JObject { ["Action"] = "Login", ["AccessMethod"] = "Plain", ["Username"] = "mario",
			["Password"] = "segreto1", ["Email"] = "mario@example.com", ["versionNumber"] = "1.3" }.ToString());
	}

	static void LogIn(string password)
	{
		Player.Tap("LoginCalneza");
		Player.Wait(Slide);
		Fill("Username", "mario");
		Fill("Password", password);
		Player.Tap("Accedi");
	}

	static void Fill(string field, string text)
	{
		Player.Tap(field);
		Player.Type(text);
	}

	/// <summary>Whether the text shows within 6 s.</summary>
	static bool Appears(string text)
	{
		for (int i = 0; i < 60 && !Game.Shows(text); i++)
			Player.Step();
		return Game.Shows(text);
	}

	/// <summary>The next start of the app (an automatic login when it is on), in the menu; a rating popup is let go.</summary>
	static void Restart()
	{
		Game.Start(Application.persistentDataPath);
		Player.Wait(Answer);
	}

	static void Open(string button)
	{
		Player.Tap(button);
		Player.Wait(Slide);
	}

	static string ServerPassword()
	{
		return (string)JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "server.json")))["Users"]["mario"]["Password"];
	}

	[Fact]
	public void Job22_AudioPasswordLogoutCreditsTutorialsBannerAndRating()
	{
		Begin();
		LogIn("segreto1");
		Assert.True(Appears("Welcome, mario!"));
		Assert.True(Appears("TUTORIAL_GAMEPLAY".t()));
		Player.Drag("BordoDestro", "BordoSinistro");
		Assert.True(Appears("TUTORIAL_UI".t()));
		Player.Tap("Indietro");
		Player.Wait(1);
		Assert.DoesNotContain("BordoDestro", Player.Buttons());

		Open("Impostazioni");
		Player.Tap("Audio");
		Assert.True(PlayerPrefsManager.mute);
		Player.Tap("Credits");
		Player.Wait(2);
		Assert.True(Game.Shows("AN IDEA OF") && !Game.Shows("VISUAL DESIGNER"));
		Player.Wait(8);
		Assert.True(!Game.Shows("AN IDEA OF") && Game.Shows("VISUAL DESIGNER"));
		Player.Back();
		Player.Wait(Slide);
		Open("Tutorial");
		Player.Drag("BordoDestro", "BordoSinistro");
		Player.Wait(1);
		Assert.True(Game.Shows("TUTORIAL_UI".t()) && !Game.Shows("TUTORIAL_GAMEPLAY".t()));
		Player.Drag("BordoSinistro", "BordoDestro");
		Player.Wait(1);
		Assert.True(Game.Shows("TUTORIAL_GAMEPLAY".t()));
		Player.Tap("Indietro");
		Player.Wait(Slide);

		Open("Account");
		Fill("NuovaPassword", "nuova123");
		Fill("RipetiPassword", "nuova123");
		Player.Tap("Salva");
		Assert.True(Appears("IMPOSTAZIONI_SALVATE".t()));
		Player.Tap("Ok");
		Assert.Equal("nuova123", ServerPassword());

		// The next start asks for the new password; the audio is still off, then on again.
		Restart();
		LogIn("nuova123");
		Player.Wait(Answer);
		Open("Impostazioni");
		Assert.False(SettingsSectionFSM.instance.audioSwitch.IsON);
		Player.Tap("Audio");
		Assert.False(PlayerPrefsManager.mute);

		// The third opening of the menu asks for a rating; "later" asks again three openings on.
		Restart();
		Assert.True(Game.Shows("POPUP_VOTA_TITOLO".t()));
		Player.Tap("Dopo");
		Assert.False(Game.Shows("POPUP_VOTA_TITOLO".t()) || PlayerPrefsManager.appVotata);
		Restart();
		Restart();
		Assert.False(Game.Shows("POPUP_VOTA_TITOLO".t()));
		Restart();
		Player.Tap("Mai");
		Assert.True(PlayerPrefsManager.appVotata);

		Open("Impostazioni");
		Open("Account");
		Player.Tap("Disconnetti");
		Player.Tap("Si");
		Player.Wait(Answer);
		Assert.Contains("LoginCalneza", Player.Buttons());
		Restart();
		Assert.Contains("LoginCalneza", Player.Buttons());
		Assert.Null(MenuPrincipaleManager.instance);
	}

	[Fact]
	public void TheAccountPageSavesOnlyChangesAndAsksBeforeLeavingThem()
	{
		Begin();
		LogIn("segreto1");
		Player.Wait(Answer);
		Player.Tap("Indietro");
		Player.Wait(1);
		Open("Impostazioni");
		Open("Account");
		Assert.DoesNotContain("Salva", Player.Buttons());

		// Different passwords: an alert, nothing sent; leaving asks, "no" leaves them unsaved.
		Fill("NuovaPassword", "nuova123");
		Fill("RipetiPassword", "nuova124");
		Player.Tap("Salva");
		Assert.True(Game.Shows("PASSWORD_DIVERSE".t()));
		Player.Tap("Ok");
		Player.Tap("Indietro");
		Assert.True(Game.Shows("MESSAGGIO_NON_SALVARE".t()));
		Player.Tap("No");
		Player.Wait(Slide);
		Assert.Contains("Audio", Player.Buttons());
		Assert.Equal("segreto1", ServerPassword());

		// "Yes" saves, then leaves once the saved alert is closed; a second change in the session works too.
		foreach (string password in new[] { "nuova123", "altra456" })
		{
			Open("Account");
			Fill("NuovaPassword", password);
			Fill("RipetiPassword", password);
			Player.Back();
			Player.Tap("Si");
			Assert.True(Appears("IMPOSTAZIONI_SALVATE".t()));
			Player.Tap("Ok");
			Player.Wait(Slide);
			Assert.Contains("Audio", Player.Buttons());
			Assert.Equal(password, ServerPassword());
		}
	}

	/// <summary>A Facebook player (a pack avatar at first) on the account page of the settings.</summary>
	static void FacebookAccount()
	{
		Player.Tap("LoginFacebook");
		Player.Wait(Answer);
		Fill("ScegliNickname", "luigi");
		Player.Tap("RegistratiConFacebook");
		Player.Wait(Answer);
		Game.CloseTutorial();
		Open("Impostazioni");
		Open("Account");
	}

	[Fact]
	public void TheFacebookSwitchTurnedOffAndOnKeepsTheAvatarAndAChosenAvatarStaysToSave()
	{
		FacebookCombo.Identity = "luigi.fb";
		try
		{
			Begin();
			FacebookAccount();
			// A pack avatar chosen, then the switch on and off again: the choice is still to save.
			Open("ScegliAvatar");
			Open("0");
			Player.Tap("base_3");
			Player.Back();
			Player.Wait(Slide);
			Player.Back();
			Player.Wait(Slide);
			Assert.Contains("Salva", Player.Buttons());
			Player.Tap("UsaAvatarFacebook");
			Player.Tap("UsaAvatarFacebook");
			Assert.Contains("Salva", Player.Buttons());

			// The Facebook picture saved, then the switch off and on again and the page left: it stays.
			Player.Tap("UsaAvatarFacebook");
			Player.Tap("Salva");
			Assert.True(Appears("IMPOSTAZIONI_SALVATE".t()));
			Player.Tap("Ok");
			string facebookAvatar = GlobalManager.instance.myAvatarUrl;
			Assert.Contains("http", facebookAvatar);
			Player.Tap("UsaAvatarFacebook");
			Player.Tap("UsaAvatarFacebook");
			Assert.DoesNotContain("Salva", Player.Buttons());
			Player.Back();
			Player.Wait(Slide);
			Assert.Contains("Audio", Player.Buttons());
			Assert.Equal(facebookAvatar, GlobalManager.instance.myAvatarUrl);
		}
		finally { FacebookCombo.Identity = null; }
	}
}
