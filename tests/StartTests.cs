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

	/// <summary>
	/// A scene as the engine builds one: the game's clock, the main camera with its finger manager
	/// (tilted when asked) and what build adds; frames count 0.1 s. For input behaviours no screen holds.
	/// </summary>
	static FingerManagerEvolution Scene(float tilt, Action<FingerManagerEvolution> build)
	{
		Game.Idle();
		Engine.Reset();
		Engine.DataPath = Directory.CreateTempSubdirectory("game").FullName;
		UnityEngine.Debug.Quiet = true;
		Player.Fast = true;
		FingerManagerEvolution fme = null;
		Player.Start(() =>
		{
			Views.ViewKit.Add<global::Time>("Time", null);
			fme = Views.ViewKit.InputCamera("MainCamera", null, 0, 0, 0);
			fme.gameObject.tag = "MainCamera";
			fme.transform.rotation = Quaternion.Euler(tilt, 0, 0);
			build(fme);
		});
		return fme;
	}

	static Vector2 OnScreen(Vector3 world)
	{
		return Camera.main.WorldToScreenPoint(world);
	}

	/// <summary>One finger down at p, moved by step a frame, count times, and up.</summary>
	static void Swipe(Vector2 p, Vector2 step, int count)
	{
		Engine.TouchDown(0, p);
		Player.Step();
		for (int i = 1; i <= count; i++)
		{
			Engine.TouchMove(0, p + step * i);
			Player.Step();
		}
		Engine.TouchUp(0);
		Player.Step();
	}

	[Fact]
	public void DraggedObjectsFollowTheFingerAtTheirDepthAndRestThere()
	{
		// A camera tilted 30 degrees: the object keeps its depth along the view axis.
		GameObject box = null;
		var cam = Scene(30, f => box = Views.ViewKit.Touchable("Oggetto", null, 0, 0, 200, 200).gameObject.AddComponent<DragBehaviour>().gameObject).cam;
		float depth = Vector3.Dot(box.transform.position - cam.transform.position, cam.transform.forward);
		Vector2 p = OnScreen(box.transform.position);
		Swipe(p, new Vector2(0, 40), 3);
		Assert.Equal(depth, Vector3.Dot(box.transform.position - cam.transform.position, cam.transform.forward), 2);
		Assert.Equal(p.y + 120, OnScreen(box.transform.position).y, 2);

		// A drag box in a parent away from the origin rests where the finger left it.
		Scene(0, f =>
		{
			var parent = Views.ViewKit.Node("Pagina", null, 100, 200);
			var d = Views.ViewKit.Touchable("Lista", parent.transform, 0, 0, 400, 400).gameObject.AddComponent<DragBoxBehaviour>();
			d.useLocalPosition = true;
			d.mayMoveOnX = false;
			d.SetDeceleration(false, false);
			box = d.gameObject;
		});
		Swipe(OnScreen(box.transform.position), new Vector2(0, -50), 3);
		Player.Wait(1);
		Assert.Equal(new Vector3(100, 50, 0), box.transform.position);
	}

	[Fact]
	public void AFingerManagerDisabledUnderAPressedButtonCancelsThePress()
	{
		ButtonBehaviour b = null;
		var fme = Scene(0, f => b = Views.ViewKit.Button("Bottone", null, 0, 0));
		int cancels = 0;
		b.CancelButtonEvent += (x, t) => cancels++;
		Engine.TouchDown(0, OnScreen(b.transform.position));
		Player.Step();
		Assert.True(b.Pressed);
		fme.SetEnable(false);
		Player.Step();
		Player.Step();
		Assert.False(b.Pressed);
		Assert.Equal(1, cancels);
	}

	[Fact]
	public void AGentleFlickCoastsALittleWithinThePanelsLimits()
	{
		// A unit panel scaled to 768 x 1000 (its limit is 1000 above its start), flicked 20 pixels up.
		GameObject panel = null;
		Scene(0, f =>
		{
			panel = Views.ViewKit.Node("Pannello", null);
			panel.transform.localScale = new Vector3(768, 1000, 1);
			panel.AddComponent<TouchableBehavior>();
			panel.AddComponent<SlideBehaviour>();
		});
		Swipe(new Vector2(384, 512), new Vector2(0, 2), 10);
		float highest = 0;
		for (int i = 0; i < 20; i++)
		{
			Player.Step();
			highest = Mathf.Max(highest, panel.transform.position.y);
		}
		Assert.InRange(highest, 20, 1000);
	}

	[Fact]
	public void APinchTakesOverAZoomAndPutsTheViewBackBelowTheMinimum()
	{
		// A double tap starts the zoom animation; a pinch during it halves the scale it had.
		ZoomBehaviour z = null;
		Scene(0, f => z = Views.ViewKit.Touchable("Zoom", null, 0, 0, 600, 600).gameObject.AddComponent<ZoomBehaviour>());
		z.numbertouchActive = true;
		Player.Tap("Zoom");
		Player.Tap("Zoom");
		for (int i = 0; i < 30 && z.transform.localScale.x == 1; i++)
			Player.Step();
		float scale = z.transform.localScale.x;
		Assert.InRange(scale, 1.1f, 1.9f);
		Pinch(284, 484, 334, 434);
		Assert.Equal(scale / 2, z.transform.localScale.x, 3);
		Engine.TouchUp(0);
		Engine.TouchUp(1);
		Player.Wait(1);
		Assert.Equal(scale / 2, z.transform.localScale.x, 3);

		// Pinched to half around a point off its centre and released under the minimum scale: back in place.
		Scene(0, f => z = Views.ViewKit.Touchable("Zoom", null, 0, 0, 600, 600).gameObject.AddComponent<ZoomBehaviour>());
		z.zoomPoint = z.scaleLimitActive = z.zoomReturnMin = true;
		z.scaleLimitMin = 1;
		z.scaleLimitMax = 3;
		Pinch(184, 384, 234, 334);
		Assert.Equal(new Vector3(-50, 50, 0), z.transform.position);
		Engine.TouchUp(0);
		Engine.TouchUp(1);
		Player.Wait(1);
		Assert.Equal(Vector3.one, z.transform.localScale);
		Assert.Equal(Vector3.zero, z.transform.position);
	}

	/// <summary>Two fingers down at x a and b (y 612), then moved to c and d.</summary>
	static void Pinch(float a, float b, float c, float d)
	{
		Engine.TouchDown(0, new Vector2(a, 612));
		Engine.TouchDown(1, new Vector2(b, 612));
		Player.Step();
		Engine.TouchMove(0, new Vector2(c, 612));
		Engine.TouchMove(1, new Vector2(d, 612));
		Player.Step();
	}

	[Fact]
	public void AGridSeenAtAnAngleReportsTheTouchedCell()
	{
		// A 4 x 4 grid of 150-unit cells below a camera tilted 30 degrees; each cell is touched at its centre.
		TouchGridBehaviour g = null;
		Scene(30, f =>
		{
			g = Views.ViewKit.Touchable("Griglia", null, 0, -200, 600, 600).gameObject.AddComponent<TouchGridBehaviour>();
			g.cameraReference = f.cam;
			g.rows = g.columns = 4;
		});
		var cells = new System.Collections.Generic.List<string>();
		g.TouchBegin += (t, x, y) => cells.Add(x + "," + y);
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 4; x++)
			{
				Engine.TouchDown(0, OnScreen(new Vector3(-225 + 150 * x, -425 + 150 * y, 0)));
				Player.Step();
				Engine.TouchUp(0);
				Player.Step();
				Assert.Equal(x + "," + y, cells.Last());
			}
	}

	/// <summary>The game's clock at half speed (Time.timeScale, as a slow motion sets it) counts half of each frame.</summary>
	[Fact]
	public void TheClockRunsAtAFractionalScale()
	{
		Game.Start();
		float t = global::Time.time;
		try
		{
			global::Time.timeScale = 0.5f;
			Player.Step();
			Assert.Equal(t + 0.05f, global::Time.time, 3);
		}
		finally { global::Time.timeScale = 1; }
	}
}
