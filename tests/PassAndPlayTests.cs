using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 13: pass-and-play, bought; two names, three rounds a player, the summaries, the result.</summary>
[Collection("game")]
public class PassAndPlayTests
{
	/// <summary>A turn (0.75 s, the 120 s clock, the tiles falling), then the summary's players sliding in before it takes taps.</summary>
	const float Turn = 126f;

	static T One<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().SingleOrDefault(); }
	static PaPMatchManager Board { get { return One<PaPMatchManager>(); } }

	/// <summary>A new account's player in the menu, on the new-game page (the first menu's tutorial closed).</summary>
	static void LoggedIn()
	{
		Game.Start();
		FacebookCombo.Identity = "anna.fb";
		try
		{
			Player.Tap("DuePuntoZeroAvanti");
			Player.Tap("LoginFacebook");
			Player.Wait(5);
			Player.Tap("ScegliNickname");
			Player.Type("anna");
			Player.Tap("RegistratiConFacebook");
			Player.Wait(5);
		}
		finally { FacebookCombo.Identity = null; }
		if (Player.Buttons().Contains("PagineTutorial"))
			Player.Back();
		Player.Wait(2);
		Player.Tap("NuovaPartita");
		Player.Wait(1);
	}

	/// <summary>Coins through the server's own call, then the section bought as the shop does it.</summary>
	static void Bought()
	{
		Server.GameServer.Handle("NumbersService", new JObject { ["Action"] = "BuyMoney", ["SessionId"] = GlobalManager.instance.sessionId, ["Value"] = "5000", ["Receipt"] = "pap" }.ToString());
		bool done = false;
		IxdeVik.MMLib.instance.numbersService.BuySection(GlobalManager.instance.sessionId, "PassAndPlay", json => { BoughtSectionsManager.UpdateSections(json); done = true; });
		while (!done)
			Player.Step();
	}

	static void Names(string one, string two)
	{
		Player.Tap("PassAndPlay");
		Player.Tap("NomeGiocatore1");
		Player.Type(one);
		Player.Tap("NomeGiocatore2");
		Player.Type(two);
		Player.Tap("GiocaPaP");
		Player.Wait(2);
	}

	/// <summary>Tiles one next to the other adding up to the target (the first found).</summary>
	static string[] Path()
	{
		int sum = int.Parse(Board.daTrovareText.text);
		List<Casella> found = null;
		Action<List<Casella>, int> dfs = null;
		dfs = (p, s) => {
			if (found != null || s > sum)
				return;
			if (s == sum && p.Count > 1)
				found = p.ToList();
			foreach (Casella c in p.Last().adiacenti.Where(c => !p.Contains(c)).ToList())
			{
				p.Add(c);
				dfs(p, s + c.numero);
				p.RemoveAt(p.Count - 1);
			}
		};
		foreach (Casella c in Board.matrice)
			dfs(new List<Casella> { c }, c.numero);
		return found.Select(c => c.name).ToArray();
	}

	/// <summary>
	/// One turn: the cover names the player on their colour; scoring plays one path adding up to the
	/// target. Gives the board as the turn began: numbers and bonuses, and the first target.
	/// </summary>
	static string Play(string player, Color colour, bool scoring)
	{
		Assert.True(Game.Shows(string.Format("USER_TOCCA_A_TE".t(), player)));
		Assert.Equal(colour, Board.sfondo.color);
		Player.Tap("Velina");
		string board = string.Join(" ", Board.matrice.Select(c => c.numero + "" + c.tb)) + " / " + Board.daTrovareText.text;
		if (scoring)
			Player.Drag(Path());
		Player.Wait(Turn);
		return board;
	}

	[Fact]
	public void TwoPlayersPlayThreeRoundsEachAfterBuyingTheSection()
	{
		LoggedIn();
		Player.Tap("PassAndPlay");
		Assert.True(Game.Shows("AVVISO_SBLOCCO_PAP".t()));
		Player.Tap("Ok");
		Assert.Null(One<ImpostazioniPaP>());

		// A training set in the list, which is there again after the match.
		Player.Tap("Allenamento");
		Player.Wait(137);
		Player.Tap("Menu");
		Player.Tap("NuovaPartita");
		Player.Wait(1);
		Bought();
		Names("Anna", "Bruno");
		Assert.True(Game.Shows("Anna") && Game.Shows("Bruno"));
		for (int r = 0; r < 3; r++)
		{
			Player.Tap("Continua");
			Play("Anna", TavolaColori.rosa, r == 0);
			Play("Bruno", TavolaColori.blu, false);
		}
		Player.Wait(5);
		Assert.True(Game.Shows(string.Format("HA_VINTO_CAPS".t(), "Anna")));
		Assert.DoesNotContain("Abbandona", Player.Buttons());
		Player.Tap("Continua");
		Player.Wait(1);
		Assert.Null(One<PaPManager>());
		Assert.Contains("AllenamentoSalvato_0", Player.Buttons());
		Assert.Contains(MenuPrincipaleManager.GruppoLista, Camera.main.GetComponent<FingerManagerEvolution>().ActiveGroups);

		// Abandoned from a summary: no keeps it, yes goes back to the menu.
		Player.Tap("NuovaPartita");
		Player.Wait(1);
		Names("Anna", "Bruno");
		Player.Tap("Abbandona");
		Assert.True(Game.Shows("DOMANDA_ABBANDONA_SFIDA_NO_NAME".t()));
		Player.Tap("No");
		Player.Tap("Abbandona");
		Player.Tap("Si");
		Player.Wait(2);
		Assert.Null(One<PaPManager>());
		Assert.Contains("AllenamentoSalvato_0", Player.Buttons());
	}

	/// <summary>
	/// A summary, then player one and player two on the same board, targets and bonuses (none in
	/// round 1, one or two in round 2, three or four in round 3); equal totals are a draw.
	/// </summary>
	[Fact]
	public void ThePlayersTakeTurnsOnTheSameBoardsAndEqualTotalsDraw()
	{
		LoggedIn();
		Bought();
		Names("Anna", "Bruno");
		for (int r = 0; r < 3; r++)
		{
			Assert.NotNull(One<PassAndPlayRiassuntoManager>());
			Player.Tap("Continua");
			int bonus = Board.matrice.Count(c => c.tb != TipoBonus.None);
			Assert.InRange(bonus, new[] { 0, 1, 3 }[r], new[] { 0, 2, 4 }[r]);
			string anna = Play("Anna", TavolaColori.rosa, false);
			Assert.Null(One<PassAndPlayRiassuntoManager>());
			Assert.Equal(anna, Play("Bruno", TavolaColori.blu, false));
		}
		Player.Wait(5);
		var summary = One<PassAndPlayRiassuntoManager>();
		Assert.Equal("PAREGGIO_CAPS".t(), summary.testo.text);
		Assert.Equal(Vector3.zero, summary.corona1.transform.localScale);
		Assert.Equal(Vector3.zero, summary.corona2.transform.localScale);
	}
}
