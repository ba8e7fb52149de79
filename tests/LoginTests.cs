/*
 * Tests the login screens from the player's side: Begin brings the game to the login screen,
 * Register and Registered fill and submit the sign-up form, and Game.LogIn or the LoginCalneza and
 * LoginFacebook buttons sign in. Server effects are read from server.json in the data folder
 * through ServerUser; client effects from GlobalManager.instance and PlayerPrefs keys such as
 * SETTING_AUTO_LOGIN_2. Restart keeps the data folder across an engine reset to act as a second
 * launch on the same device. A Facebook identity and a lost connection are set through
 * FacebookCombo.Identity and App42Service.Offline, and both are reset in finally so later tests in
 * the shared collection do not inherit them.
 */
using System.IO;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2-5 and 7: register, log in, recover the password, Facebook, automatic login.</summary>
[Collection("game")]
public class LoginTests
{

	/// <summary>A first start in a fresh folder, past the one-time notice, on the login screen.</summary>
	static void Begin()
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
	}

	/// <summary>The next start of the app on the same device.</summary>
	static void Restart()
	{
		// The path is read before Engine.Reset and set again after it, so the files the first run
		// wrote there, such as server.json, are there for the next start.
		string dir = Application.persistentDataPath;
		Game.Idle();
		Engine.Reset();
		Engine.DataPath = dir;
		Player.Start();
		Player.Step();
	}

	static void Fill(string field, string text)
	{
		Player.Tap(field);
		Player.Type(text);
	}

	/// <summary>
	/// Only fills the form; the privacy box and Registrati are left to the caller, so a test can
	/// try to register without accepting.
	/// </summary>
	static void Register(string name, string email)
	{
		Player.Tap("CreaAccount");
		Player.Wait(Game.Slide);
		Fill("ScegliUsername", name);
		Fill("ScegliPassword", "segreto1");
		Fill("Email", email);
	}

	static void Registered(string name)
	{
		Register(name, name + "@example.com");
		Player.Tap("AccettoInformativa");
		Player.Tap("Registrati");
		Player.Wait(Game.Answer);
		Player.Tap("Ok");
	}

	static void SignUpWithFacebook(string nickname)
	{
		Player.Tap("LoginFacebook");
		Player.Wait(Game.Answer);
		// The nickname prompt must appear, which is the path for a first Facebook login.
		Assert.True(Game.Shows("SCEGLI_NICK_CAPS".t()));
		Fill("ScegliNickname", nickname);
		Player.Tap("RegistratiConFacebook");
		Player.Wait(Game.Answer);
	}

	static JToken ServerUser(string name)
	{
		string file = Path.Combine(Application.persistentDataPath, "server.json");
		// Returns null when server.json does not exist yet, and also when Users has no entry for
		// the name, so Assert.Null covers both.
		return File.Exists(file) ? JObject.Parse(File.ReadAllText(file))["Users"][name] : null;
	}

	static void AssertInMenuAs(string name, LoginModality modality)
	{
		// No object tagged Login means the login screen is gone.
		Assert.Null(GameObject.FindGameObjectWithTag("Login"));
		Assert.Equal(name, GlobalManager.instance.username);
		Assert.Equal(modality, GlobalManager.instance.loginModality);
	}

	[Fact]
	public void RegisteringSendsTheConfirmationMail()
	{
		Begin();
		Register("mario", "mario@example.com");
		Player.Tap("LeggiInformativa");
		// Reading the notice and answering Si takes the place of AccettoInformativa here, and the
		// registration goes through.
		Player.Tap("Si");
		Player.Tap("Registrati");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows("MAIL_CONFERMA_INVIATA".t()));
		Player.Tap("Ok");
		Assert.Contains("LoginCalneza", Player.Buttons());
		Assert.Equal("mario@example.com", (string)ServerUser("mario")["Email"]);
		// Registering alone leaves the auto-login flag at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SETTING_AUTO_LOGIN_2"));
	}

	[Fact]
	public void RegisteringNeedsThePrivacyAFreeNameAndAnEmail()
	{
		Begin();
		Register("mario", "mario@example.com");
		Player.Tap("Registrati");
		Player.Wait(Game.Answer);
		// Without the privacy accepted, no user is written to the server.
		Assert.Null(ServerUser("mario"));
		Player.Tap("AccettoInformativa");
		Player.Tap("Registrati");
		Player.Wait(Game.Answer);
		Player.Tap("Ok");

		// The same name with another email must be refused as taken.
		Register("mario", "other@example.com");
		Player.Tap("Registrati");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows("USERNAME_ESISTE".t()));
		Player.Tap("Ok");
		Fill("ScegliUsername", "luigi");
		Fill("Email", "not-an-email");
		Player.Tap("Registrati");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows("MAIL_NON_VALIDA".t()));
		// The invalid email stops the registration, so luigi is never stored.
		Assert.Null(ServerUser("luigi"));
	}

	[Fact]
	public void LoggingInOpensTheMenu()
	{
		Begin();
		Registered("mario");
		Game.LogIn("mario", "segreto1");
		AssertInMenuAs("mario", LoginModality.Calneza);
		// A successful login saves both the name and the flag used for automatic login.
		Assert.Equal("mario", PlayerPrefs.GetString("USERNAME_AUTO_LOGIN"));
		Assert.Equal(1, PlayerPrefs.GetInt("SETTING_AUTO_LOGIN_2"));
	}

	[Fact]
	public void LoggingInFailsWithAWrongPasswordAnUnknownUserOrNoConnection()
	{
		Begin();
		Registered("mario");
		Game.LogIn("mario", "sbagliata");
		Assert.True(Game.Shows("USERNAME_PASSWORD_MISMATCH".t()));
		Player.Tap("Ok");
		Fill("Username", "nessuno");
		Player.Tap("Accedi");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows("USERNAME_NOT_EXISTS".t()));
		Player.Tap("Ok");
		App42Service.Offline = true;
		try
		{
			Player.Tap("Accedi");
			Player.Wait(Game.Answer);
		}
		finally { App42Service.Offline = false; }
		Assert.True(Game.Shows("NO_INTERNET_CONNECTION".t()));
		// None of the three failures turned on automatic login.
		Assert.Equal(0, PlayerPrefs.GetInt("SETTING_AUTO_LOGIN_2"));
	}

	[Fact]
	public void AResetPasswordMustBeChangedAtTheNextLogin()
	{
		Begin();
		Registered("mario");
		Player.Tap("LoginCalneza");
		Player.Wait(Game.Slide);
		Player.Tap("RecuperaDati");
		Player.Wait(Game.Slide);
		Fill("EmailRecupero", "mario@example.com");
		Player.Tap("InviaEmail");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows("DATI_RECUPERATI".t()));
		Player.Tap("Ok");

		// The temporary password is read from the server's record, since the test has no mail to
		// read it from.
		string provvisoria = (string)ServerUser("mario")["Password"];
		Assert.NotEqual("segreto1", provvisoria);
		Game.LogIn("mario", provvisoria);
		Assert.True(Game.Shows("PASSWORD_PROVVISORIA".t()));
		Player.Tap("CambiaPassword");
		Player.Wait(Game.Slide);
		// Tapping CambiaPassword before filling NuovaPassword gives GENERIC_ERROR.
		Assert.True(Game.Shows("GENERIC_ERROR".t()));
		Player.Tap("Ok");
		Fill("NuovaPassword", "nuova123");
		Player.Tap("CambiaPassword");
		Player.Wait(Game.Answer);
		AssertInMenuAs("mario", LoginModality.Calneza);
		Assert.Equal("nuova123", (string)ServerUser("mario")["Password"]);
	}

	[Fact]
	public void AFacebookPlayerChoosesANicknameTheFirstTime()
	{
		FacebookCombo.Identity = "luigi.fb";
		try
		{
			Begin();
			SignUpWithFacebook("luigi");
		}
		finally { FacebookCombo.Identity = null; }
		AssertInMenuAs("luigi", LoginModality.Facebook);
		Assert.Equal("luigi.fb", (string)ServerUser("luigi")["FacebookId"]);
	}

	[Fact]
	public void TheNextStartLogsInAutomatically()
	{
		Begin();
		Registered("mario");
		Game.LogIn("mario", "segreto1");
		Restart();
		Assert.True(Game.Shows("LOADING_LABEL".t()));
		Player.Wait(Game.Slide);
		AssertInMenuAs("mario", LoginModality.Calneza);

		FacebookCombo.Identity = "luigi.fb";
		try
		{
			// Begin runs again inside the same test, so the Facebook half starts over without
			// mario's saved login.
			Begin();
			SignUpWithFacebook("luigi");
			Restart();
			Assert.True(Game.Shows("LOADING_LABEL".t()));
			Player.Wait(Game.Slide);
		}
		finally { FacebookCombo.Identity = null; }
		AssertInMenuAs("luigi", LoginModality.Facebook);
	}

	/// <summary>Of the 10 frames after the login answer, with the connection lost, those in which the game waits on the server.</summary>
	static int BusyFramesOffline()
	{
		// Steps up to 100 frames until a session id exists, then cuts the connection for 10 frames
		// and counts those in which MMLib is busy; if it stayed busy through all 10, the count of
		// 10 would fail InRange(0, 2).
		for (int i = 0; i < 100 && string.IsNullOrEmpty(GlobalManager.instance.sessionId); i++)
			Player.Step();
		App42Service.Offline = true;
		int busy = 0;
		try
		{
			for (int i = 0; i < 10; i++)
			{
				Player.Step();
				if (IxdeVik.MMLib.instance.IsWorking) busy++;
			}
		}
		finally { App42Service.Offline = false; }
		return busy;
	}

	[Fact]
	public void TheFacebookFriendsUpdateIsAskedAgainAfterAPause()
	{
		FacebookCombo.Identity = "luigi.fb";
		try
		{
			Begin();
			Player.Tap("LoginFacebook");
			Player.Wait(Game.Answer);
			Fill("ScegliNickname", "luigi");
			Player.Tap("RegistratiConFacebook");
			Assert.InRange(BusyFramesOffline(), 0, 2);
			Player.Wait(Game.Answer);
			AssertInMenuAs("luigi", LoginModality.Facebook);

			Restart();
			// The same bound must hold after a restart, where the automatic Facebook login runs.
			Assert.InRange(BusyFramesOffline(), 0, 2);
			Player.Wait(Game.Answer);
		}
		finally { FacebookCombo.Identity = null; }
		AssertInMenuAs("luigi", LoginModality.Facebook);
	}

	[Fact]
	public void TheKeyboardReopenedOnTheTypedPasswordKeepsIt()
	{
		Begin();
		Registered("mario");
		Player.Tap("LoginCalneza");
		Player.Wait(Game.Slide);
		Fill("Username", "mario");
		Fill("Password", "segreto1");
		// The field is tapped again (its label shows only '*'), then the player logs in.
		Player.Tap("Password");
		// The login succeeds only if the second tap on Password kept the typed password.
		Player.Tap("Accedi");
		Player.Wait(Game.Answer);
		AssertInMenuAs("mario", LoginModality.Calneza);
	}
}
