using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the game as the host does, in a fresh data folder, with frames counting 0.1 s.</summary>
public static class Game
{
	/// <summary>Seconds a page slide takes at 0.1 s a frame, and a server answer with the slide after it.</summary>
	public const float Slide = 3.5f, Answer = 5f;

	public static void Start(string dataDir = null, SystemLanguage language = SystemLanguage.English)
	{
		Idle();
		Engine.Reset();
		Engine.DataPath = dataDir ?? Directory.CreateTempSubdirectory("game").FullName;
		Engine.Language = language;
		UnityEngine.Debug.Quiet = true;
		Player.Fast = true;
		Player.Start();
		Player.Wait(1);
	}

	/// <summary>An answer still owed to the previous game would keep MMLib busy, and it drops calls meanwhile.</summary>
	public static void Idle()
	{
		for (int i = 0; i < 50 && IxdeVik.MMLib.inizialized && IxdeVik.MMLib.instance.IsWorking; i++)
			Player.Step();
	}

	/// <summary>Closes the tutorial overlay that the first visit to the menu shows.</summary>
	public static void CloseTutorial()
	{
		if (Player.Buttons().Contains("PagineTutorial"))
		{
			Player.Tap("Indietro");
			Player.Wait(1);
		}
	}

	/// <summary>From the login screen into the menu, past the tutorial overlay of a first visit.</summary>
	public static void LogIn(string name, string password = "segreto1")
	{
		Player.Tap("LoginCalneza");
		Player.Wait(Slide);
		Player.Tap("Username");
		Player.Type(name);
		Player.Tap("Password");
		Player.Type(password);
		Player.Tap("Accedi");
		Player.Wait(Answer);
		CloseTutorial();
	}

	/// <summary>A request of another player's device to the server; what it answers.</summary>
	public static Newtonsoft.Json.Linq.JToken Other(string service, Newtonsoft.Json.Linq.JObject request)
	{
		return Newtonsoft.Json.Linq.JObject.Parse(Server.GameServer.Handle(service, request.ToString()))["Success"];
	}

	public static bool Shows(string text)
	{
		return Player.Texts().Any(t => t.Contains(text));
	}
}

[Collection("game")]
public class StartTests
{
	[Fact]
	public void TextsFollowTheSystemLanguage()
	{
		Game.Start(language: SystemLanguage.Italian);
		Assert.Equal("Gioca", "GIOCA".t());
		Assert.Throws<NullReferenceException>(() => "NO_SUCH_KEY".t());

		Game.Start(language: SystemLanguage.English);
		Assert.Equal("Play", "GIOCA".t());
		Assert.True(Game.Shows("UPDATE_RESUME_V2_0_TITLE".t()));
	}

	[Fact]
	public void TheNoticeShowsOnlyAtTheFirstStart()
	{
		Game.Start();
		Assert.Contains("DuePuntoZeroAvanti", Player.Buttons());
		Assert.DoesNotContain("ProcediOffline", Player.Buttons());
		Player.Tap("DuePuntoZeroAvanti");
		Assert.Contains("ProcediOffline", Player.Buttons());

		Game.Start(UnityEngine.Application.persistentDataPath);
		Assert.DoesNotContain("DuePuntoZeroAvanti", Player.Buttons());
		Assert.Contains("ProcediOffline", Player.Buttons());
	}

	[Fact]
	public void PlayingOfflineOpensTheMenu()
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
		Player.Tap("ProcediOffline");
		Player.Wait(3);
		Assert.NotNull(MenuPrincipaleManager.instance);
		Assert.Equal("OFFLINE", GlobalManager.instance.username);
		Assert.Equal(LoginModality.Offline, GlobalManager.instance.loginModality);
		Assert.True(GlobalManager.instance.fmp.enabled);
		Assert.Contains(MenuPrincipaleManager.instance.textCrediti.text, Player.Texts());
		Player.Tap("NuovaPartita");
		Player.Wait(2);
		Assert.Contains("GiocaConCasuale", Player.Buttons());
	}
}
