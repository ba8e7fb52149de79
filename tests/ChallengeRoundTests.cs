using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 and 11: the rounds of an online challenge between two accounts, their summaries, the challenge's end.</summary>
[Collection("game")]
public class ChallengeRoundTests
{
	/// <summary>A page slide, a server answer with what follows it, the 3-2-1 countdown, a round's 120 s and its end.</summary>
	const float Slide = Game.Slide, Answer = Game.Answer, Countdown = 4f, Round = 125f;

	static MultiplayerManager Board { get { return UnityEngine.Object.FindObjectsOfType(typeof(MultiplayerManager)).Cast<MultiplayerManager>().Single(); } }
	static RiassuntoMatchMultiManager RoundSummary { get { return UnityEngine.Object.FindObjectsOfType(typeof(RiassuntoMatchMultiManager)).Cast<RiassuntoMatchMultiManager>().Single(); } }
	static RiassuntoMultiManager Summary { get { return UnityEngine.Object.FindObjectsOfType(typeof(RiassuntoMultiManager)).Cast<RiassuntoMultiManager>().Single(); } }
	static int Target { get { return int.Parse(Board.daTrovareText.text); } }
	static int Points { get { return int.Parse(Board.puntiText.text); } }

	/// <summary>A first start in a fresh folder, past the one-time notice, on the login screen.</summary>
	static void Begin()
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
	}

	static JToken Numbers(string session, string action, string id, JObject more = null)
	{
		var req = more ?? new JObject();
		req["Action"] = action;
		req["SessionId"] = session;
		req["ChallengeId"] = id;
		return Game.Other("NumbersService", req);
	}

	/// <summary>Registers the players (on their own devices); the session of each.</summary>
	static string[] Players(params string[] names)
	{
		return names.Select(n =>
		{
			Game.Other("LoginService", new JObject { ["Action"] = "Login", ["AccessMethod"] = "Plain", ["Username"] = n, ["Password"] = "segreto1", ["Email"] = n + "@example.com", ["versionNumber"] = "1.3" });
			return (string)Game.Other("LoginService", new JObject { ["Action"] = "Login", ["AccessMethod"] = "Plain", ["Username"] = n, ["Password"] = "segreto1", ["versionNumber"] = "1.3" })["SessionId"];
		}).ToArray();
	}

	/// <summary>Player a challenges player b, who accepts: the challenge's id.</summary>
	static string Running(string[] s, int a, int b)
	{
		string id = (string)Game.Other("NumbersService", new JObject { ["Action"] = "SendChallenge", ["SessionId"] = s[a], ["ChallengedUsername"] = GameServer.State.UserOfSession(new JObject { ["SessionId"] = s[b] }) })["Id"];
		Numbers(s[b], "AcceptChallenge", id);
		return id;
	}

	/// <summary>A round played on the player's own device, sent as the client sends it.</summary>
	static JToken PlayOn(string session, string id, int punti, int giuste = 1)
	{
		Numbers(session, "PlayRound", id);
		var data = new JObject { ["Status"] = "Played", ["idSfida"] = id, ["punteggio"] = punti, ["giuste"] = giuste, ["check"] = punti * giuste, ["maxCombo"] = giuste, ["maxLunghezza"] = 2, ["maxLunghezzaTeorica"] = 5 };
		return Numbers(session, "EndRound", id, new JObject { ["RoundData"] = data.ToString() });
	}

	/// <summary>The challenge's summary from the list, and its first round not played yet, past the countdown.</summary>
	static void Play(string opponent)
	{
		Player.Tap("Sfida_" + opponent);
		Player.Wait(Answer);
		Player.Tap("Gioca");
		Player.Wait(Countdown);
	}

	/// <summary>The tiles of the current target's solution (what the path hint shows).</summary>
	static int[] Solution(string id)
	{
		return GameServer.State.GetChallenge(id).Rounds.Last().Matrix.S[Target + ""];
	}

	/// <summary>Tiles one next to the other whose numbers make the target, the first found that ok accepts.</summary>
	static int[] Path(Func<List<Casella>, bool> ok)
	{
		List<Casella> found = null;
		Action<List<Casella>, int> dfs = null;
		dfs = (p, sum) => {
			if (found != null || sum > Target)
				return;
			if (sum == Target && p.Count > 1 && ok(p))
				found = p.ToList();
			foreach (Casella c in p.Last().adiacenti.Where(c => !p.Contains(c)).ToList())
			{
				p.Add(c);
				dfs(p, sum + c.numero);
				p.RemoveAt(p.Count - 1);
			}
		};
		foreach (Casella c in Board.matrice)
			dfs(new List<Casella> { c }, c.numero);
		return found == null ? null : found.Select(c => c.indice).ToArray();
	}

	static void Drag(params int[] tiles)
	{
		Player.Drag(tiles.Select(i => "Casella" + i).ToArray());
	}

	static bool Shows(string text) { return Player.Texts().Contains(text); }

	static JObject Valute(string user)
	{
		return JObject.Parse(App42Store.FindByKeyValue("TestDb", "Valute_Collection", "Username", user).Single());
	}

	[Fact]
	public void Job10_RoundsByDragsTheirSummariesTheEndRematchAndAbandon()
	{
		Begin();
		var s = Players("alice", "bobby");
		string id = Running(s, 0, 1);
		int ads = 0;
		Action ad = () => ads++;
		Vungle.onAdEndedEvent += ad;
		try
		{
			Game.LogIn("alice");
			Play("bobby");
			// The path hint (on trial) shows a solution of the target: dragged, a point a tile.
			int[] path = Solution(id);
			Player.Tap("AiutoStriscia");
			Assert.Equal(path.OrderBy(i => i), Board.matrice.Where(c => c.mySprite.color != Color.white).Select(c => c.indice).OrderBy(i => i));
			Assert.DoesNotContain("AiutoStriscia", Player.Buttons());
			Drag(path);
			Assert.Equal(path.Length, Points);
			Player.Wait(Round);
			Assert.Equal(path.Length + "", string.Concat(RoundSummary.pm.cifre.Select(c => c.text)));
			Assert.Equal("1", RoundSummary.numeroCombinazioniTk.text);
			Assert.Equal(path.Length + "", RoundSummary.piuLungaTk.text);
			Assert.Empty(PlayerPrefsManager.GetPendingRounds());
			Assert.False((bool)Valute("alice")["provaStriscia3"]);
			Player.Tap("Continua");
			Player.Wait(Slide);
			Assert.True(Shows(path.Length + "") && Shows("To play") && Shows("PLAY"));
			Assert.DoesNotContain("ProssimoRound", Player.Buttons());

			// Bobby plays round 1 on his device; alice round 2 from the list, bobby rounds 2 and 3, alice round 3 (its advert).
			PlayOn(s[1], id, 1);
			Player.Tap("TornaAlMenu");
			Player.Wait(Answer);
			Play("bobby");
			Drag(Solution(id));
			Player.Wait(Round);
			PlayOn(s[1], id, 1);
			PlayOn(s[1], id, 1);
			Player.Tap("Continua");
			Player.Wait(Slide);
			Player.Tap("TornaAlMenu");
			Player.Wait(Answer);
			Play("bobby");
			Drag(Solution(id));
			Assert.Equal(0, ads);
			Player.Wait(Round);
			Assert.Equal(1, ads);

			// Alice won every round: the totals, her crown, the messages and the rating won, the statistics.
			Player.Tap("Continua");
			Player.Wait(Slide);
			Assert.Equal("alice", GameServer.State.GetChallenge(id).Winner);
			Assert.Equal(Vector3.one, RoundSummary.corona1.transform.localScale);
			Assert.Equal(Vector3.zero, RoundSummary.corona2.transform.localScale);
			Assert.True(Shows("Messages:\n+15\nRating:\n+16"));
			Player.Tap("StatisticheSfida");
			Player.Wait(Slide);
			Assert.True(Shows("1500") && Shows("1516") && Shows("3"));
			Player.Tap("TornaAlMenu");
			Player.Wait(Slide);

			// The rematch is a new challenge; once accepted, alice abandons it from a round's summary.
			Player.Tap("Rivincita");
			Player.Tap("No");
			Player.Tap("Rivincita");
			Player.Tap("Si");
			Player.Wait(Answer);
			Assert.Contains("Elimina_bobby", Player.Buttons());
			string rematch = GameServer.State.Challenges.Values.Single(c => c.Open).Id;
			Numbers(s[1], "AcceptChallenge", rematch);
			Player.Tap("Rimuovi_bobby");
			Player.Tap("Si");
			Player.Wait(Answer);
			Play("bobby");
			Player.Wait(Round);
			Player.Tap("Continua");
			Player.Wait(Slide);
			Player.Tap("AbbandonaSfida");
			Player.Tap("Si");
			Player.Wait(Answer);
			Assert.Contains("NuovaPartita", Player.Buttons());
			Assert.DoesNotContain("Sfida_bobby", Player.Buttons());
			var bobbys = (JArray)Game.Other("NumbersService", new JObject { ["Action"] = "GetChallenges", ["SessionId"] = s[1] });
			Assert.Equal("Quitted", (string)bobbys.Single(c => (string)c["Id"] == rematch)["Status"]);
		}
		finally { Vungle.onAdEndedEvent -= ad; }
	}

	/// <summary>The coins of a challenge that ends while I am in the menu show at its next refresh.</summary>
	[Fact]
	public void TheCoinsOfAWonChallengeShowAtTheNextRefresh()
	{
		Begin();
		var s = Players("alice", "bobby");
		Game.LogIn("alice");
		Assert.True(Shows("200"));
		string id = Running(s, 0, 1);
		for (int r = 0; r < 3; r++)
		{
			PlayOn(s[0], id, 10, 2);
			PlayOn(s[1], id, 5);
		}
		Player.Drag("ListaSfide", "NuovaPartita");
		Player.Wait(Answer);
		// 200, and 30 points / 10 and 50 for the win.
		Assert.True(Shows("253"));
	}

	[Fact]
	public void Job11_TheSummariesOfAFinishedAnAbandonedAndARunningChallenge()
	{
		Begin();
		var s = Players("alice", "bobby", "carla", "dario");
		string over = Running(s, 0, 1);
		for (int r = 0; r < 3; r++)
		{
			PlayOn(s[0], over, 10, 2);
			PlayOn(s[1], over, 5);
		}
		Running(s, 2, 0);
		Numbers(s[3], "QuitChallenge", Running(s, 0, 3));
		Game.LogIn("alice");

		Player.Tap("Sfida_bobby");
		Player.Wait(Answer);
		Assert.Equal(new[] { "10", "5", "10", "5", "10", "5", "30", "15" }, Player.Texts().Where(t => t == "10" || t == "5" || t == "30" || t == "15"));
		Assert.Equal(Vector3.one, Summary.corona1.transform.localScale);
		Assert.True(Shows("Messages:\n+15\nRating:\n+16"));
		Assert.Contains("Rivincita", Player.Buttons());
		Assert.DoesNotContain("Gioca", Player.Buttons());
		Player.Tap("StatisticheSfida");
		Player.Wait(Slide);
		Assert.True(Shows("1500") && Shows("1516") && Shows("6"));
		Player.Tap("ChiudiRiassunto");
		Player.Wait(Slide);
		Player.Tap("ChiudiRiassunto");
		Player.Wait(1);

		Player.Tap("Sfida_dario");
		Player.Wait(Answer);
		Assert.Contains("Rivincita", Player.Buttons());
		Assert.Empty(Player.Buttons().Intersect(new[] { "Gioca", "AbbandonaSfida", "StatisticheSfida" }));
		Player.Tap("ChiudiRiassunto");
		Player.Wait(1);

		Play("carla");
		Assert.Contains("Casella0", Player.Buttons());
		Assert.Equal(GameServer.State.Challenges.Values.Single(c => c.P0 == "carla").Rounds[0].Matrix.G[0].N, Board.matrice[0].numero);
	}

	/// <summary>Round 3 has the most bonus tiles (3 or 4): a point a tile, +1 on a double tile, +2 on a triple, x2 with a
	/// double-expression tile, x2 with turbo (on trial), then +1 for a fourth path in a row; a single tile
	/// counts nothing, a missed sum breaks the row (no undo without its item). The achievements move, one
	/// unlocks, and they sync.</summary>
	[Fact]
	public void TheRoundsScoringItsHelpsAndAchievementProgress()
	{
		Begin();
		var s = Players("alice", "bobby");
		string id = Running(s, 0, 1);
		for (int r = 0; r < 2; r++)
		{
			PlayOn(s[0], id, 1);
			PlayOn(s[1], id, 1);
		}
		Game.LogIn("alice");
		Play("bobby");
		Drag(0);
		var w = Board.matrice.SelectMany(a => a.adiacenti.Select(b => new[] { a.indice, b.indice })).First(p => Board.matrice[p[0]].numero + Board.matrice[p[1]].numero != Target);
		Drag(w[0], w[1], w[0]);
		Assert.Equal(0, Points);

		int expected = 0, giuste = 0, bonus = 0;
		for (; giuste < 10; giuste++)
		{
			int[] p = Path(l => l.Any(c => c.tb != TipoBonus.None)) ?? Solution(id);
			var tiles = p.Select(i => Board.matrice[i]).ToList();
			bonus += tiles.Count(c => c.tb != TipoBonus.None);
			int punti = p.Length + tiles.Count(c => c.tb == TipoBonus.DoppiaCasella) + 2 * tiles.Count(c => c.tb == TipoBonus.TriplaCasella);
			if (tiles.Any(c => c.tb == TipoBonus.DoppiaEspressione))
				punti *= 2;
			if (giuste == 0)
			{
				Player.Tap("AiutoDoppio");
				punti *= 2;
			}
			Drag(p);
			expected += punti + (giuste > 6 ? 5 : giuste > 4 ? 3 : giuste > 2 ? 1 : 0);
			Assert.Equal(expected, Points);
		}
		Assert.True(bonus > 0);
		Player.Wait(Round);
		// Ten in a row unlock an achievement: its page (among those of a long chain's) comes before the scores.
		Player.Tap("Continua");
		Player.Wait(Slide);
		bool unlocked = false;
		while (Player.Buttons().Contains("ContinuaAchievement"))
		{
			unlocked |= Shows("NOME_ACHI_5".t()) && Shows("DESC_ACHI_5_UNLOCKED".t());
			Player.Tap("ContinuaAchievement");
			Player.Wait(Slide);
		}
		Assert.True(unlocked);
		Assert.Contains("AbbandonaSfida", Player.Buttons());

		var data = GameServer.State.GetChallenge(id).Rounds[2].P0Data;
		Assert.Equal(new[] { expected, giuste, 1, giuste, expected * giuste },
			new[] { "punteggio", "giuste", "errate", "maxCombo", "check" }.Select(k => (int)data[k]));
		Assert.Equal(new[] { 45, 100 }, new[] { 0, 5 }.Select(i => GlobalManager.instance.alc.sa[i].perc));
		Assert.False(GlobalManager.instance.alc.dirty);
		Assert.Equal(new[] { 45, 100 }, new[] { 0, 5 }.Select(i => GameServer.State.Users["alice"].Achievements[i].perc));
		Assert.False((bool)Valute("alice")["provaCombo3"]);
	}

	[Fact]
	public void WhenEndRoundFailsTheSummaryShowsTheRoundAsPlayedAndItStaysPending()
	{
		Begin();
		var s = Players("alice", "bobby");
		string id = Running(s, 0, 1);
		Game.LogIn("alice");
		Play("bobby");
		int[] path = Solution(id);
		Drag(path);
		Numbers(s[1], "QuitChallenge", id);
		Player.Wait(Round);
		Assert.Equal(path.Length + "", string.Concat(RoundSummary.pm.cifre.Select(c => c.text)));
		Assert.Contains(PlayerPrefsManager.GetPendingRounds(), r => r.idSfida == id && r.punteggio == path.Length);
		Assert.Equal("NOT_PLAYED", (string)GameServer.State.GetChallenge(id).Rounds[0].P0Data["Status"]);
	}

	/// <summary>The server's rules: a round each in turn; the end: winner, Elo, coins, messages, closing
	/// figures; a draw; quitting; the round data checked; achievements only grow.</summary>
	[Fact]
	public void TheEndOfAChallengeOnTheServer()
	{
		Begin();
		var s = Players("alice", "bobby", "carla");
		string id = Running(s, 0, 1);
		Func<Action, int> error = a => Assert.Throws<ServerException>(a).AppErrorCode;
		PlayOn(s[0], id, 30, 3);
		Assert.Equal(GameServer.NotAllowedOnChallenge, error(() => PlayOn(s[0], id, 30, 3)));
		PlayOn(s[1], id, 10);
		PlayOn(s[0], id, 5);
		PlayOn(s[1], id, 20, 4);
		PlayOn(s[0], id, 30, 2);
		var last = PlayOn(s[1], id, 10);
		Assert.Equal("Completed", (string)last["Status"]);

		var c = GameServer.State.GetChallenge(id);
		Assert.Equal("alice", c.Winner);
		Assert.Equal(new[] { 1516f, 1484f }, new[] { "alice", "bobby" }.Select(u => GameServer.State.Users[u].Rating));
		Assert.Equal(new[] { 200 + 6 + 50, 200 + 4 }, new[] { "alice", "bobby" }.Select(u => GameServer.State.Users[u].Credits));
		Assert.Equal(new[] { 110, 105 }, new[] { "alice", "bobby" }.Select(u => (int)Valute(u)["messaggi"]));
		var info = (JObject)last["ChallengeClosedInformations"];
		Assert.Equal(new[] { 1500f, 1516f, 16f, 1500f, 1484f, -16f },
			new[] { "P0StartRating", "P0EndRating", "P0RatingDelta", "P1StartRating", "P1EndRating", "P1RatingDelta" }.Select(k => (float)info[k]));
		Assert.Equal(new[] { 56, 10, 6, 3, 3, 4 }, new[] { "P0Monete", "P0Messaggi", "P0NumeriTrovati", "P0MaxCombo", "P0MaxTrovate", "P1MaxTrovate" }.Select(k => (int)info[k]));
		Assert.Equal(GameServer.NotAllowedOnChallenge, error(() => Numbers(s[0], "PlayRound", id)));

		// A draw has no winner; quitting gives the win to the other, and ends the challenge.
		string draw = Running(s, 2, 1);
		for (int r = 0; r < 3; r++)
		{
			PlayOn(s[2], draw, 10);
			PlayOn(s[1], draw, 10);
		}
		Assert.Null(GameServer.State.GetChallenge(draw).Winner);
		Assert.True(GameServer.State.GetChallenge(draw).P1RatingDelta > 0);
		string quit = Running(s, 0, 2);
		Numbers(s[2], "QuitChallenge", quit);
		Assert.Equal(new[] { "Quitted", "alice" }, new[] { GameServer.State.GetChallenge(quit).Status, GameServer.State.GetChallenge(quit).Winner });
		Assert.Equal(GameServer.NotAllowedOnChallenge, error(() => Numbers(s[0], "QuitChallenge", quit)));
		Assert.Equal(GameServer.NotAllowedOnChallenge, error(() => PlayOn(s[0], quit, 5)));
		Assert.Equal(GameServer.NotAllowedOnChallenge, error(() => Numbers(s[1], "GetRound", quit)));

		// Round data must be the player's round of this challenge, its check punteggio x giuste.
		string other = Running(s, 0, 2);
		Numbers(s[0], "PlayRound", other);
		var bad = new JObject { ["Status"] = "Played", ["idSfida"] = other, ["punteggio"] = 40, ["giuste"] = 2, ["check"] = 40 };
		Assert.Equal(GameServer.InvalidRoundData, error(() => Numbers(s[0], "EndRound", other, new JObject { ["RoundData"] = bad.ToString() })));

		Numbers(s[0], "SyncAchievements", null, new JObject { ["AchievementsData"] = "[{\"id\":0,\"perc\":40},{\"id\":5,\"perc\":20}]" });
		Numbers(s[0], "SyncAchievements", null, new JObject { ["AchievementsData"] = "[{\"id\":0,\"perc\":10}]" });
		Assert.Equal(new[] { 40, 20 }, new[] { 0, 5 }.Select(i => GameServer.State.Users["alice"].Achievements[i].perc));
	}

	/// <summary>A touch with double points on and no tile leaves no looping sound; the next round, refused by
	/// the server (the opponent left), is asked again after a pause.</summary>
	[Fact]
	public void ARoundWithNothingFoundAndItsNextRoundRefused()
	{
		Begin();
		var s = Players("alice", "bobby");
		string id = Running(s, 0, 1);
		PlayOn(s[1], id, 1);
		Game.LogIn("alice");
		Play("bobby");
		Player.Tap("AiutoDoppio");
		Player.Tap("Plancia");
		Assert.DoesNotContain(Engine.AllLiveObjects(), g => g.GetComponent<AudioSource>() != null && g.GetComponent<AudioSource>().loop);
		Player.Wait(Round);
		Player.Tap("Continua");
		Player.Wait(Slide);
		Numbers(s[1], "QuitChallenge", id);
		var playRound = GameServer.Actions["NumbersService/PlayRound"];
		int asked = 0;
		GameServer.Actions["NumbersService/PlayRound"] = req => { asked++; return playRound(req); };
		try
		{
			Player.Tap("ProssimoRound");
			Player.Wait(1);
			Assert.Equal(1, asked);
			Player.Wait(2);
			Assert.Equal(2, asked);
		}
		finally { GameServer.Actions["NumbersService/PlayRound"] = playRound; }
	}

	/// <summary>A challenge over with nothing found in any round: the statistics' streak bar stays empty.</summary>
	[Fact]
	public void TheStatisticsOfAChallengeWithNothingFound()
	{
		Begin();
		var s = Players("alice", "bobby");
		string id = Running(s, 0, 1);
		for (int r = 0; r < 3; r++)
		{
			PlayOn(s[0], id, 0, 0);
			PlayOn(s[1], id, 5);
		}
		Game.LogIn("alice");
		Player.Tap("Sfida_bobby");
		Player.Wait(Answer);
		Player.Tap("StatisticheSfida");
		Player.Wait(Slide);
		Assert.Equal(0f, Summary.ms.corretteSlice.dimensions.x);
	}
}
