using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 14-16: statistics (bought), profiles, achievements.</summary>
[Collection("game")]
public class StatsTests
{

	static JToken Numbers(string session, string action, JObject request = null)
	{
		request = request ?? new JObject();
		request["Action"] = action;
		request["SessionId"] = session;
		return Game.Other("NumbersService", request);
	}

	/// <summary>A first start past the notice; the players registered (on their own devices), the session of each.</summary>
	static string[] Begin(params string[] names)
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
		return names.Select(n =>
		{
			var login = new JObject { ["Action"] = "Login", ["AccessMethod"] = "Plain", ["Username"] = n, ["Password"] = "segreto1", ["versionNumber"] = "1.3" };
			Game.Other("LoginService", new JObject(login) { ["Email"] = n + "@example.com" });
			return (string)Game.Other("LoginService", login)["SessionId"];
		}).ToArray();
	}

	/// <summary>A challenge from p0 to p1 played to its end on their devices, with these points in each round.</summary>
	static void Played(string p0, string p1, string to, int points0, int points1)
	{
		string id = (string)Numbers(p0, "SendChallenge", new JObject { ["ChallengedUsername"] = to })["Id"];
		Numbers(p1, "AcceptChallenge", new JObject { ["ChallengeId"] = id });
		for (int r = 0; r < 3; r++)
			foreach (var (s, points) in new[] { (p0, points0), (p1, points1) })
				Numbers(s, "EndRound", new JObject { ["ChallengeId"] = id, ["RoundData"] = new JObject
				{ ["Status"] = "Played", ["idSfida"] = id, ["punteggio"] = points, ["giuste"] = points / 4, ["check"] = points * (points / 4), ["maxLunghezza"] = 3 + r }.ToString() });
	}

	/// <summary>Statistics bought as the shop does: coins for a store receipt, then the section for coins.</summary>
	static void BuyStatistics(string session)
	{
		Numbers(session, "BuyMoney", new JObject { ["Value"] = "27000", ["Receipt"] = "receipt-" + session });
		Numbers(session, "BuySection", new JObject { ["Section"] = "Statistics" });
	}

	static bool Shows(string text) { return Player.Texts().Contains(text); }

	static MultiplayerManager Board { get { return Object.FindObjectsOfType(typeof(MultiplayerManager)).Cast<MultiplayerManager>().Single(); } }

	/// <summary>The value shown beside a statistic's title.</summary>
	static string Value(string title)
	{
		var texts = Player.Texts();
		return texts[texts.IndexOf(title) + 1];
	}

	[Fact]
	public void Job14_MyStatisticsAndMyOpponentsBehindTheirPurchase()
	{
		string[] s = Begin("alice", "bobby");
		Played(s[1], s[0], "alice", 40, 60);
		Numbers(s[0], "BuyMoney", new JObject { ["Value"] = "27000", ["Receipt"] = "receipt-1" });
		Game.LogIn("alice");
		Player.Tap("Statistiche");
		Assert.True(Shows("Unlock your Statistics! Find out your skills, rate your trend and brag with your friends about your improvements!"));
		Player.Tap("CompraStatistiche");
		Assert.True(Shows("Want to unlock statistics for 20000 coins?"));
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Assert.True(Shows("Compliments! You can now view your statistics!"));
		Player.Tap("Ok");
		Player.Tap("Statistiche");
		Player.Wait(Game.Answer);
		string[] mie = { "180", "45", "1", "1", "5", "1", "0", "1516" }, titoli = { "Maximum score", "Numbers found in a match", "Wins in a row (Maximum)",
			"Wins in a row (Current)", "Longest chain", "Wins", "Defeats", "Maximum Rating" };
		Assert.Equal(mie, titoli.Select(Value));
		Assert.True(Shows("1500"));
		Player.Tap("DettaglioPartite");
		Player.Wait(Game.Slide);
		Assert.Equal("1 - 0", Value("bobby"));
		Player.Tap("IndietroStatistiche");
		Player.Wait(Game.Slide);
		// Back on the first page the rows are where they were, below the graph's labels, each title beside its value.
		var texts = Player.Texts();
		Assert.True(texts.IndexOf("1500") < texts.IndexOf("Maximum score") && texts.IndexOf("1516") < texts.IndexOf("Maximum score"));
		Assert.Equal(mie, titoli.Select(Value));

		Player.Tap("StatisticheSfidanti");
		Player.Tap("Avversario0");
		Player.Wait(Game.Answer);
		Assert.Equal(new[] { "120", "0", "1", "1500" }, new[] { "Maximum score", "Wins", "Defeats", "Maximum Rating" }.Select(Value));
		Assert.True(Shows("1484"));
		Player.Tap("IndietroStatistiche");
		Player.Wait(Game.Slide);
		Player.Tap("ChiudiStatistiche");
		Player.Wait(1);
		Assert.Contains("NuovaPartita", Player.Buttons());
	}

	[Fact]
	public void Job15_AProfileFromAListAndASummary()
	{
		string[] s = Begin("alice", "bobby");
		Played(s[1], s[0], "alice", 40, 60);
		BuyStatistics(s[0]);
		Game.LogIn("alice");
		Player.Tap("Sfida_bobby");
		Player.Wait(Game.Answer);
		Player.Tap("Profilo1");
		Player.Wait(Game.Answer);
		Assert.True(Shows("1484"));
		Assert.Equal("1", Value("Defeats"));
		Player.Tap("ChiudiProfilo");
		Player.Wait(Game.Slide);
		Player.Tap("ChiudiRiassunto");
		Player.Wait(Game.Slide);

		Player.Tap("NuovaPartita");
		Player.Wait(Game.Slide);
		Player.Tap("GiocaConRecenti");
		Player.Wait(Game.Answer);
		Player.Tap(Object.FindObjectsOfType(typeof(AmicoFacebook)).Cast<AmicoFacebook>().First(a => a.fu.Username == "bobby").name);
		Player.Wait(Game.Answer);
		Player.Tap("Amicizia");
		Player.Wait(Game.Answer);
		Assert.Equal("alice", Server.GameServer.State.Get("bobby").FriendRequests.Single().Username);
		Assert.DoesNotContain("Amicizia", Player.Buttons());
		Player.Tap("Sfida");
		Assert.True(Shows("Challenge bobby to a match?"));
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Assert.Contains(Server.GameServer.State.Challenges.Values, c => c.P0 == "alice" && c.Status == "Pending");
		Player.Tap("Blocca");
		Assert.True(Shows("UNLOCK"));
		Player.Tap("ChiudiProfilo");
		Player.Wait(Game.Slide);
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Assert.DoesNotContain(Player.Buttons(), b => b.EndsWith("_bobby"));

		// Unblocked from the opponents' statistics, where the block shows.
		Player.Tap("Statistiche");
		Player.Wait(Game.Answer);
		Player.Tap("StatisticheSfidanti");
		Player.Tap("Avversario0");
		Player.Wait(Game.Answer);
		Player.Tap("Blocca");
		Assert.True(Shows("LOCK"));
		Assert.Equal("[]", PlayerPrefsManager.utentiBloccati);
		Player.Tap("IndietroStatistiche");
		Player.Wait(Game.Slide);
		Player.Tap("ChiudiStatistiche");
		Player.Wait(1);
		Assert.Contains("Elimina_bobby", Player.Buttons());
	}

	[Fact]
	public void Job16_AnAchievementReachedInARoundStaysUnlocked()
	{
		string[] s = Begin("alice", "bobby");
		string id = (string)Numbers(s[1], "SendChallenge", new JObject { ["ChallengedUsername"] = "alice" })["Id"];
		Numbers(s[0], "AcceptChallenge", new JObject { ["ChallengeId"] = id });
		Game.LogIn("alice");
		Player.Tap("Sfida_bobby");
		Player.Wait(Game.Answer);
		Player.Tap("Gioca");
		Player.Wait(4);
		// 22 numbers found in the round (the solutions the server knows), the first of them all in a row.
		for (int i = 0; i < 22; i++)
			Player.Drag(Server.GameServer.State.GetChallenge(id).Rounds.Last().Matrix.S[Board.daTrovareText.text].Select(t => "Casella" + t).ToArray());
		Player.Wait(125);
		Player.Tap("Continua");
		Player.Wait(Game.Slide);
		while (Player.Buttons().Contains("ContinuaAchievement"))
		{
			Player.Tap("ContinuaAchievement");
			Player.Wait(Game.Slide);
		}
		Player.Tap("TornaAlMenu");
		Player.Wait(Game.Answer);
		// At least four achievements unlocked (0, 5, 6, 7; a long chain on the board may add one): 50 coins each, shown as the menu reloads.
		Assert.True(Shows((200 + 50 * Server.GameServer.State.Get("alice").Achievements.Count(a => a.perc >= 100)).ToString()));
		Player.Tap("Achievements");
		Player.Wait(1);
		const string unlocked = "You found 22 numbers in a single round. You're as fast as a rabbit.";
		Assert.True(Shows(unlocked) && Shows("Find 25 numbers in a single round."));
		Player.Tap("Achievement0");
		Assert.Equal(2, Player.Texts().Count(t => t == unlocked));
		Assert.Contains("FacebookAchievement", Player.Buttons());
		Player.Tap("ChiudiAchievement");
		Assert.DoesNotContain("FacebookAchievement", Player.Buttons());
		Assert.Equal(100, Server.GameServer.State.Get("alice").Achievements[0].perc);
		// A drag that starts on a row scrolls the list: a row still takes a tap, and the last row (30) comes into reach.
		Player.Drag("Achievement9", "Achievement4");
		Player.Wait(1);
		Player.Tap("Achievement7");
		Assert.Contains("FacebookAchievement", Player.Buttons());
		Player.Tap("ChiudiAchievement");
		Player.Drag("Achievement13", "Achievement6");
		Player.Wait(1);
		Player.Drag("Achievement20", "Achievement13");
		Player.Wait(3);
		Player.Tap("Achievement30");
		// The header's close button is in front of the scrolled rows.
		Player.Tap("ChiudiAchievements");
		Player.Wait(1);
		Assert.Contains("NuovaPartita", Player.Buttons());

		// The next start logs in again by itself, with the achievements the server keeps.
		string dir = Application.persistentDataPath;
		Game.Idle();
		Engine.Reset();
		Engine.DataPath = dir;
		Player.Start();
		Player.Wait(Game.Answer);
		Player.Tap("Achievements");
		Player.Wait(1);
		Assert.True(Shows(unlocked));
	}

	/// <summary>A player who never challenged anyone: the statistics open on zeros, with no opponents.</summary>
	[Fact]
	public void ANewPlayersStatisticsOpen()
	{
		string[] s = Begin("alice");
		BuyStatistics(s[0]);
		Game.LogIn("alice");
		Player.Tap("Statistiche");
		Player.Wait(Game.Answer);
		Assert.Equal(new[] { "0", "0", "0" }, new[] { "Maximum score", "Wins", "Defeats" }.Select(Value));
		Player.Tap("StatisticheSfidanti");
		Player.Wait(1);
		Assert.DoesNotContain("Avversario0", Player.Buttons());
		Player.Tap("ChiudiStatistiche");
		Player.Wait(1);
		Assert.Contains("NuovaPartita", Player.Buttons());
	}

	/// <summary>The menu's entry sells statistics (coins, a video for coins, cancel); a summary opens only my own profile.</summary>
	[Fact]
	public void WithoutStatisticsTheGatesHold()
	{
		string[] s = Begin("alice", "bobby");
		Played(s[1], s[0], "alice", 40, 60);
		Game.LogIn("alice");
		Player.Tap("Statistiche");
		Player.Tap("CompraStatistiche");
		Assert.True(Shows("You don't have enough coins! Go to the Shop to get more."));
		Player.Tap("Ok");
		Player.Tap("GuardaVideo");
		Player.Wait(Game.Answer);
		Assert.True(Shows("Compliments! You earned 100 coins!") && Shows("368"));
		Player.Tap("Ok");
		Player.Tap("Annulla");
		Assert.DoesNotContain("CompraStatistiche", Player.Buttons());
		Assert.True(GlobalManager.instance.fmp.enabled);
		Assert.DoesNotContain("Statistics", Server.GameServer.State.Get("alice").Sections);

		Player.Tap("Sfida_bobby");
		Player.Wait(Game.Answer);
		Player.Tap("Profilo1");
		Assert.True(Shows(string.Format("POPUP_STATISTICHE".t(), "bobby")));
		Player.Tap("Ok");
		Player.Tap("Profilo2");
		Player.Wait(Game.Answer);
		Assert.Equal("1", Value("Wins"));
		Assert.DoesNotContain(Player.Buttons(), b => b == "Sfida" || b == "Blocca" || b == "Amicizia");
	}

	/// <summary>Wins, losses, draws and an abandoned challenge, in the order they ended; another player's profile.</summary>
	[Fact]
	public void TheStatisticsComeFromTheFinishedChallenges()
	{
		string[] s = Begin("alice", "bobby", "carla");
		Played(s[0], s[1], "bobby", 60, 40);
		Played(s[2], s[0], "alice", 40, 60);
		Played(s[0], s[1], "bobby", 20, 40);
		Played(s[1], s[0], "alice", 40, 40);
		string id = (string)Numbers(s[2], "SendChallenge", new JObject { ["ChallengedUsername"] = "alice" })["Id"];
		Numbers(s[0], "AcceptChallenge", new JObject { ["ChallengeId"] = id });
		Numbers(s[2], "QuitChallenge", new JObject { ["ChallengeId"] = id });
		Numbers(s[0], "SendChallenge", new JObject { ["ChallengedUsername"] = "carla" });

		var st = Numbers(s[0], "GetStatistics");
		var ratings = st["RatingValues"].ToObject<int[]>();
		Assert.Equal(new[] { 180, 45, 2, 1, 5, 3, 1, ratings.Max() }, st["BasicStatisticValues"].ToObject<int[]>());
		Assert.Equal(new[] { 1500, 1516 }, ratings.Take(2));
		Assert.Equal(6, ratings.Length);
		Assert.Equal((int)System.Math.Round(Server.GameServer.State.Get("alice").Rating), ratings.Last());
		Assert.Equal("[{\"U\":\"carla\",\"W\":\"2\",\"L\":\"0\"},{\"U\":\"bobby\",\"W\":\"1\",\"L\":\"1\"}]", st["WinLoss"].ToString(Newtonsoft.Json.Formatting.None));

		Game.Other("FriendsService", new JObject { ["Action"] = "SendFriendRequest", ["SessionId"] = s[1], ["FriendUsername"] = "alice" });
		Game.Other("FriendsService", new JObject { ["Action"] = "AcceptFriendRequest", ["SessionId"] = s[0], ["FriendUsername"] = "bobby" });
		var profile = Numbers(s[1], "GetUsernameProfile", new JObject { ["Username"] = "alice" });
		Assert.Equal("alice", (string)profile["Statistics"]["Username"]);
		Assert.Equal(st["WinLoss"], profile["Statistics"]["WinLoss"]);
		Assert.Equal("bobby", (string)profile["CalnezaFriends"].Single()["Username"]);
		Assert.Equal(2000, Assert.Throws<Server.ServerException>(() => Numbers(s[1], "GetUsernameProfile", new JObject { ["Username"] = "nobody" })).AppErrorCode);
	}

	/// <summary>A profile opened with no connection comes into view and closes; its statistics come once the connection is back.</summary>
	[Fact]
	public void AProfileOpenedOfflineWaitsForItsStatistics()
	{
		string[] s = Begin("alice", "bobby");
		Played(s[1], s[0], "alice", 40, 60);
		BuyStatistics(s[0]);
		Game.LogIn("alice");
		Player.Tap("Sfida_bobby");
		Player.Wait(Game.Answer);
		com.shephertz.app42.paas.sdk.csharp.App42Service.Offline = true;
		try
		{
			Player.Tap("Profilo1");
			Player.Wait(Game.Answer);
			Assert.Contains("ChiudiProfilo", Player.Buttons());
		}
		finally { com.shephertz.app42.paas.sdk.csharp.App42Service.Offline = false; }
		Player.Wait(Game.Answer);
		Assert.True(Shows("1484"));
		Player.Tap("ChiudiProfilo");
		Player.Wait(Game.Slide);
		Assert.Contains("ChiudiRiassunto", Player.Buttons());
	}

	/// <summary>The rating graph's component built as the statistics page builds it, on shapes no page gives it yet:
	/// one point spaced evenly, a dotted line through one point or two that coincide, lines on the points' X.</summary>
	[Fact]
	public void TheGraphBuildsOnOnePointDottedAndWithLinesOnX()
	{
		Game.Start();
		var g = new GameObject("Grafico").AddComponent<DiagramLinearBehaviour>();
		g.boxSize = new Vector3(700, 200, 0);
		g.equalDistanceFromPoints = true;
		g.SetPointsValues(new[] { new Vector2(0, 1500) });
		g.Build();
		Assert.Equal(0, GameObject.Find("Point0").transform.localPosition.x);

		g.equalDistanceFromPoints = false;
		g.lineDiagram.typeLine = DiagramLinearBehaviour.TypeLine.DOTTED_LINE;
		g.lineDiagram.density = 0.1f;
		foreach (var points in new[] { new[] { new Vector2(0, 1500) }, new[] { new Vector2(0, 1500), new Vector2(0, 1500) } })
		{
			g.DestroyAll();
			g.SetPointsValues(points);
			g.Build();
			Assert.NotNull(GameObject.Find("LineDiagram-0"));
		}

		g.DestroyAll();
		g.lineDiagram.typeLine = DiagramLinearBehaviour.TypeLine.CONTINUOS_LINE;
		g.defaultPoint.enableLinesOnX = true;
		g.verticalLines.enableLine = g.verticalLines.lineOnlyOnPoint = true;
		g.SetPointsValues(new[] { new Vector2(0, 1500), new Vector2(1, 1516) });
		g.Build();
		Assert.NotNull(GameObject.Find("internalLineVerticaly1"));
	}
}
