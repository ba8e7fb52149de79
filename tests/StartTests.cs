using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the game as the host does, in a fresh data folder, with frames counting 0.1 s.</summary>
public static class Game
{
	public static void Start(string dataDir = null, SystemLanguage language = SystemLanguage.English)
	{
		Engine.Reset();
		Engine.DataPath = dataDir ?? Directory.CreateTempSubdirectory("game").FullName;
		Engine.Language = language;
		UnityEngine.Debug.Quiet = true;
		Player.Fast = true;
		Player.Start();
		Player.Wait(1);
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
		Assert.True(Game.Shows("WELCOME TO FUNB3RS!"));
	}
}
