using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8, 9 and 17: the main menu's challenge list, a new challenge, the leaderboard.</summary>
[Collection("game")]
public class MenuTests
{

	/// <summary>A first start in a fresh folder, past the one-time notice, on the login screen.</summary>
	static void Begin()
	{
		// An answer still owed to the previous game would keep MMLib busy, and it drops calls meanwhile.
		for (int i = 0; i < 50 && IxdeVik.MMLib.instance != null && IxdeVik.MMLib.instance.IsWorking; i++)
			Player.Step();
		Engine.DataPath = Directory.CreateTempSubdirectory("menu").FullName;
		Engine.Reset();
		Engine.Language = SystemLanguage.English;
		UnityEngine.Debug.Quiet = true;
		Player.Fast = true;
		Player.Start();
		// The game's clock then counts the 0.1 s of each frame (Time.TurboUpdate), not real time.
		global::Time.instance.enabled = false;
		Player.Wait(1);
		Player.Tap("DuePuntoZeroAvanti");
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

	static void Challenge(string session, string who)
	{
		Game.Other("NumbersService", new JObject { ["Action"] = "SendChallenge", ["SessionId"] = session, ["ChallengedUsername"] = who });
	}

	static bool Shows(string text) { return Player.Texts().Contains(text); }

	[Fact]
	public void Job8_TheListBySectionWithAcceptRefuseAndPullToRefresh()
	{
		Begin();
		string[] s = Players("alice", "bobby", "carla");
		Challenge(s[1], "alice");
		Game.LogIn("alice");
		Assert.True(GlobalManager.instance.fmp.enabled);
		Assert.True(Shows("200"));
		Assert.True(Shows("TO ACCEPT"));

		Challenge(s[2], "alice");
		Assert.DoesNotContain("Rifiuta_carla", Player.Buttons());
		Player.Drag("ListaSfide", "NuovaPartita");
		Player.Wait(Game.Answer);
		Assert.Contains("Rifiuta_carla", Player.Buttons());

		Player.Tap("Accetta_bobby");
		Player.Wait(Game.Answer);
		Assert.True(Shows("IN PROGRESS") && Shows("Your turn!"));
		Player.Tap("Rifiuta_carla");
		Assert.True(Shows("Turn down match with carla?"));
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Assert.DoesNotContain("Sfida_carla", Player.Buttons());
		Assert.False(Shows("TO ACCEPT"));
		Assert.Equal(new[] { "bobby" }, MenuPrincipaleManager.instance.idUtentiInSfida);
	}

	[Fact]
	public void Job9_ChallengeASearchedPlayerAndARandomOne()
	{
		Begin();
		Players("alice", "bobby", "carla");
		Game.LogIn("alice");
		Player.Tap("NuovaPartita");
		Player.Wait(Game.Slide);
		Player.Tap("CercaUtente");
		Player.Wait(Game.Slide);
		Player.Tap("CampoRicerca");
		Player.Type("bobb");
		Player.Tap("Cerca");
		Player.Wait(Game.Answer);
		Assert.True(Shows("USERS FOUND"));
		Player.Tap("Gioca_bobby");
		Player.Tap("Si");
		Player.Wait(Game.Answer + Game.Slide);
		Assert.True(Shows("WAITING"));
		Assert.Contains("Elimina_bobby", Player.Buttons());

		Player.Tap("NuovaPartita");
		Player.Wait(Game.Slide);
		Player.Tap("GiocaConCasuale");
		Player.Wait(Game.Answer);
		Assert.Contains("Elimina_carla", Player.Buttons());
		Assert.Equal(new[] { "bobby", "carla" }, MenuPrincipaleManager.instance.idUtentiInSfida.OrderBy(n => n));
	}

	[Fact]
	public void Job17_TheLeaderboard()
	{
		Begin();
		var names = new[] { "alice", "bobby" }.Concat(Enumerable.Range(1, 10).Select(i => "player" + i)).ToArray();
		Players(names);
		Game.LogIn("alice");
		Player.Tap("Classifica");
		Player.Wait(Game.Answer);
		Assert.True(Shows("YOUR POSITION") && Shows("1° (1500)"));
		var texts = Player.Texts();
		Assert.True(texts.IndexOf("alice") < texts.IndexOf("bobby"));
		// More than ten rows: the top goes on past the tenth.
		Assert.Subset(texts.ToHashSet(), names.ToHashSet());
		Player.Tap("AmiciClassifica");
		Assert.DoesNotContain("bobby", Player.Texts());
		Assert.True(Shows("You have no friend!\nUse a Facebook account to view your friends here!"));
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Assert.Contains("NuovaPartita", Player.Buttons());
	}

	/// <summary>Sections, withdrawing and hiding, the ignore list and blocked players, the other lists, offline.</summary>
	[Fact]
	public void TheRulesOfTheLists()
	{
		Begin();
		string[] s = Players("alice", "bobby", "carla", "dario");
		Challenge(s[1], "alice");
		Challenge(s[2], "alice");
		Game.Other("NumbersService", new JObject { ["Action"] = "AcceptChallenge", ["SessionId"] = s[0], ["ChallengeId"] = Server.GameServer.State.Challenges.Values.First(c => c.P0 == "carla").Id });
		// The end of a challenge is EndRound's (another job): the server's record says so here.
		Server.GameServer.State.Challenges.Values.First(c => c.P0 == "carla").Status = Server.Challenge.Completed;
		Server.GameServer.State.Challenges.Values.First(c => c.P0 == "carla").Winner = "alice";
		Challenge(s[0], "dario");
		Game.LogIn("alice");
		var texts = Player.Texts();
		Assert.Equal(new[] { "TO ACCEPT", "bobby", "WAITING", "dario", "Waiting", "OVER", "carla", "Victory!" },
			texts.Where(t => new[] { "TO ACCEPT", "WAITING", "IN PROGRESS", "OVER", "bobby", "carla", "dario", "Waiting", "Victory!" }.Contains(t)));

		// Withdrawn and hidden challenges leave the list, on the server too.
		Player.Tap("Elimina_dario");
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Player.Tap("Rimuovi_carla");
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		Assert.Equal(new[] { "Sfida_bobby" }, Player.Buttons().Where(b => b.StartsWith("Sfida_")));
		Assert.DoesNotContain(Server.GameServer.State.Challenges.Values, c => c.P1 == "dario");
		Assert.Contains("alice", Server.GameServer.State.Challenges.Values.First(c => c.P0 == "carla").HiddenBy);

		// The ignore list (an abandoned challenge) and blocked players are left out, still counted as in a challenge.
		Challenge(s[3], "alice");
		PlayerPrefs.SetString("aliceIGNORE_LIST", new JArray(Server.GameServer.State.Challenges.Values.First(c => c.P0 == "dario").Id).ToString());
		PlayerPrefsManager.utentiBloccati = new JArray("bobby").ToString();
		MenuPrincipaleManager.instance.CaricaListaSfide(true);
		Player.Wait(Game.Answer);
		Assert.DoesNotContain(Player.Buttons(), b => b.StartsWith("Sfida_"));
		Assert.Equal(new[] { "bobby", "dario" }, MenuPrincipaleManager.instance.idUtentiInSfida.OrderBy(n => n));

		// Recent opponents: the ones in a challenge can't be challenged again.
		Player.Tap("NuovaPartita");
		Player.Wait(Game.Slide);
		Player.Tap("GiocaConRecenti");
		Player.Wait(Game.Answer);
		Assert.Contains("GiaSfidato_dario", Player.Buttons());
		Assert.Contains("Gioca_carla", Player.Buttons());
	}

	[Fact]
	public void OfflineTheMenuHasTrainingAndAsksToLogInForTheRest()
	{
		Begin();
		Player.Tap("ProcediOffline");
		Player.Wait(Game.Answer);
		Game.CloseTutorial();
		Assert.True(GlobalManager.instance.fmp.enabled);
		Assert.True(Shows("0"));
		// A saved training set, as training saves it.
		MenuPrincipaleManager.instance.allenamenti["set1"] = new[] { new AllenamentoData(new List<int>()), new AllenamentoData(new List<int>()), new AllenamentoData(new List<int>()) };
		MenuPrincipaleManager.instance.SalvaDizionarioAllenamenti();
		MenuPrincipaleManager.instance.CaricaListaSfide(true);
		Player.Step();
		Assert.True(Shows("TRAINING") && Shows("0/3 - 0 Score"));

		Player.Tap("EliminaAllenamento_0");
		Player.Tap("Si");
		Player.Step();
		Assert.False(Shows("TRAINING"));
		Assert.Equal("{}", PlayerPrefs.GetString("OFFLINEDIZIONARIO_ALLENAMENTI"));

		Player.Tap("Classifica");
		Assert.True(Shows("You have to log in for this feature!"));
		Player.Tap("Si");
		Player.Wait(1);
		Assert.Null(MenuPrincipaleManager.instance);
		Assert.Contains("LoginCalneza", Player.Buttons());
	}

	/// <summary>What the game writes to its log while run runs.</summary>
	static string Logged(System.Action run)
	{
		var console = System.Console.Error;
		var log = new StringWriter();
		System.Console.SetError(log);
		UnityEngine.Debug.Quiet = false;
		try { run(); }
		finally
		{
			UnityEngine.Debug.Quiet = true;
			System.Console.SetError(console);
		}
		return log.ToString();
	}

	[Fact]
	public void TheReloadLogsNoSessionAndAsksForTheCoinsAgainAfterAPause()
	{
		Begin();
		Players("alice");
		Game.LogIn("alice");
		string log = Logged(() => { Player.Drag("ListaSfide", "NuovaPartita"); Player.Wait(Game.Answer); });
		Assert.Contains("GetChallenges", log);
		Assert.DoesNotContain(GlobalManager.instance.sessionId, log);

		com.shephertz.app42.paas.sdk.csharp.App42Service.Offline = true;
		try { log = Logged(() => { Player.Drag("ListaSfide", "NuovaPartita"); Player.Wait(1); }); }
		finally { com.shephertz.app42.paas.sdk.csharp.App42Service.Offline = false; }
		Assert.InRange(System.Text.RegularExpressions.Regex.Matches(log, "App42Exception").Count, 1, 3);
	}

	/// <summary>A list longer than its rows reuses them as it scrolls: back at the top, each player's button shows again.</summary>
	[Fact]
	public void ALongListsReusedRowsShowTheirPlayersButtons()
	{
		Begin();
		string alice = Players("alice")[0];
		var names = Enumerable.Range(10, 60).Select(i => "player" + i).ToArray();
		string[] s = Players(names);
		// 60 recent opponents: half of them challenged alice, who turned them down: they can be challenged again; the others wait for her.
		for (int i = 0; i < names.Length; i++)
		{
			Challenge(s[i], "alice");
			if (i < 30)
				Game.Other("NumbersService", new JObject { ["Action"] = "RefuseChallenge", ["SessionId"] = alice, ["ChallengeId"] = Server.GameServer.State.Challenges.Values.First(c => c.P0 == names[i]).Id });
		}
		Game.LogIn("alice");
		Player.Tap("NuovaPartita");
		Player.Wait(Game.Slide);
		Player.Tap("GiocaConRecenti");
		Player.Wait(Game.Answer);
		System.Func<int> buttons = () => Player.Buttons().Count(b => b.StartsWith("Gioca_") || b.StartsWith("GiaSfidato_"));
		int atTheTop = buttons();
		for (int i = 0; i < 3; i++)
			ScrollRows(true);
		for (int i = 0; i < 6; i++)
			ScrollRows(false);
		Assert.Equal(atTheTop, buttons());
	}

	/// <summary>A drag from the lowest row in view to the highest (down the list), or back.</summary>
	static void ScrollRows(bool down)
	{
		var buttons = Player.Buttons();
		var rows = Object.FindObjectsOfType(typeof(AmicoFacebook)).Cast<AmicoFacebook>().Where(a => buttons.Contains(a.name)).OrderBy(a => a.transform.position.y).ToList();
		if (down)
			Player.Drag(rows.First().name, rows.Last().name);
		else
			Player.Drag(rows.Last().name, rows.First().name);
		Player.Wait(1);
	}

	static OneColumnScrollRowCell[] Rows(int n)
	{
		return Enumerable.Range(0, n).Select(i => new GameObject("Riga" + i).AddComponent<OneColumnScrollRowCell>()).ToArray();
	}

	/// <summary>RunParallelAsapReturn on a behaviour: the first to finish returns to the coroutine waiting on it; the other ends.</summary>
	[Fact]
	public void ARaceOfCoroutinesReturnsToItsCaller()
	{
		Game.Start();
		var mb = new GameObject("Corse").AddComponent<OneColumnScrollRowCell>();
		var log = new List<string>();
		System.Collections.IEnumerator Frames(int n, string name) { for (int i = 0; i < n; i++) { yield return null; log.Add(name); } }
		System.Collections.IEnumerator Caller()
		{
			yield return mb.StartCoroutine(mb.RunParallelAsapReturn(Frames(2, "short"), Frames(100, "long")));
			log.Add("resumed");
		}
		mb.StartCoroutine(Caller());
		Player.Wait(2);
		Assert.Contains("resumed", log);
		Assert.True(log.Count(s => s == "long") <= 2);
	}

	/// <summary>Two sticky headers (ListTitleManager, as the Facebook friends' list holds them): the row of one goes, the other still follows its own.</summary>
	[Fact]
	public void AHeaderWhoseRowIsGoneLeavesTheOtherFollowing()
	{
		Game.Start();
		var ltm = new GameObject("Titoli").AddComponent<ListTitleManager>();
		ltm.ancoratiInAlto = new List<FollowGameObject>();
		var rows = new GameObject[2];
		var headers = new FollowGameObject[2];
		for (int i = 0; i < 2; i++)
		{
			rows[i] = new GameObject("Riga" + i);
			headers[i] = new GameObject("Titolo" + i).AddComponent<FollowGameObject>();
			headers[i].toFollow = rows[i];
			headers[i].ltm = ltm;
			headers[i].maxY = 1000;
			headers[i].Follow();
		}
		ltm.Initialize();
		Object.Destroy(rows[0]);
		Player.Wait(0.3f);
		rows[1].transform.position = Vector3.down * 300;
		Player.Step();
		Assert.Equal(-300, headers[1].transform.position.y);
	}

	/// <summary>Scrolled lists built as the views build them: rows hidden out of view stay steady; a list refilled, extended or emptied keeps its rows in line.</summary>
	[Fact]
	public void ScrolledListsKeepTheirRowsInLine()
	{
		Game.Start();
		var box = new GameObject("Elenco");
		box.AddComponent<BoxCollider>().size = new Vector3(768, 720, 1);
		var one = box.AddComponent<OneColumnScrollBehaviour>();
		one.DeactivateHiddenCells = true;
		var cells = Rows(4);
		one.InitializeScrollContent(cells);
		for (int i = 0; i < 3; i++)
		{
			Player.Step();
			Assert.All(cells, c => Assert.True(c.gameObject.activeSelf));
		}

		// As the statistics' list: a 640-high drag box, the first row at 285.
		var t = Views.ViewKit.Touchable("Lista", null, 0, 0, 768, 640);
		var v = t.gameObject.AddComponent<VerticalScrollBehaviour>();
		v.inputCatcher = t.gameObject.AddComponent<DragBoxBehaviour>();
		v.scrollContentRoot = new GameObject("Righe").transform;
		v.scrollContentRoot.parent = t.transform;
		v.upperLimit = 285;
		v.AutocorrectLimits = true;
		v.InitializeScrollContent(Rows(3));
		int limit = v.upperLimit;
		var rows = Rows(3);
		v.InitializeScrollContent(rows);
		Assert.Equal(limit, v.upperLimit);
		Assert.Equal(new float[] { 285, 195, 105 }, rows.Select(r => r.transform.localPosition.y));
		var more = Rows(2);
		v.AddContents(more);
		Assert.Equal(new float[] { 15, -75 }, more.Select(r => r.transform.localPosition.y));
		v.InitializeScrollContent(new OneColumnScrollRowCell[0], true);
		Assert.Equal(0, v.ContentLength);
	}
}
