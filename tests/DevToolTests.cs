/*
 * Runs each developer tool in its own scene and drives its immediate-mode GUI: buttons are pressed
 * by label, fields are filled by index, and the drawn lines are read back from Engine.GuiLines,
 * along with server state. StartTool resets the engine, gives it a new temporary data folder,
 * silences logging, turns on fast frames, starts the tool's scene from ToolScenes.All and waits a
 * second. The last test repeats those steps inline because it builds its scene in code. Press
 * waits a second after each button, so the request or coroutine it starts can answer before the
 * next check.
 */
using System.IO;
using System.Linq;
using IxdeVik;
using UnityEngine;
using Xunit;

/// <summary>Job 25: the developer tools, each in its own scene as the host starts it.</summary>
[Collection("game")]
public class DevToolTests
{
	/// <summary>Game.Start for a tool's scene (ToolScenes): a fresh data folder, frames counting 0.1 s.</summary>
	static void StartTool(string name)
	{
		Engine.Reset();
		Engine.DataPath = Directory.CreateTempSubdirectory("game").FullName;
		UnityEngine.Debug.Quiet = true;
		Player.Fast = true;
		Player.Start(ToolScenes.All[name]);
		Player.Wait(1);
	}

	static void Press(string label)
	{
		Engine.PressGuiButton(label);
		Player.Wait(1);
	}

	[Fact]
	public void MatrixGeneratorCreatesBoardsOnTheServer()
	{
		StartTool("MatrixGenerator");
		// At most 300 frames are stepped, stopping once the completion text shows; if it never
		// does, the Equal below fails instead of the test hanging.
		for (int i = 0; i < 300 && !Player.Texts().Contains("30 Matrices Created"); i++)
			Player.Step();
		Assert.Equal(new[] { "30 Matrices Created" }, Player.Texts());
		// Thirty boards split as 10, 10 and 10 across the three entries of the server's Matrices
		// map.
		Assert.Equal(new[] { 10, 10, 10 }, Server.GameServer.State.Matrices.Values.Select(m => m.Count));

		// It would go on to 500: stopped here, with no request left unanswered for the next test.
		Object.Destroy(GameObject.Find("MatrixGenerator"));
		// Unlike the loop above, this one has no frame cap: it ends only when
		// MMLib.instance.IsWorking turns false.
		while (MMLib.instance.IsWorking)
			Player.Step();
	}

	[Fact]
	public void PollMMLIBCountsItsPolls()
	{
		StartTool("PollMMLIB");
		Assert.Equal(new[] { "button: 0 OK ", "button: 0 400 " }, Engine.GuiLines);
		// Over 61 seconds the second counter goes from 0 to 2 refused polls, while the first line
		// stays as it was.
		Player.Wait(61);
		// Its session id is a placeholder: the server refuses every poll (1401 Invalid session).
		Assert.Equal(new[] { "button: 0 OK ", "button: 2 400 " }, Engine.GuiLines);
	}

	[Fact]
	public void LoginExampleRegistersLogsInAndSignsInWithFacebook()
	{
		StartTool("LoginExample");
		Engine.SetGuiField(0, "alice");
		Engine.SetGuiField(1, "secret");
		Engine.SetGuiField(4, "alice@example.com");
		// Fields 0, 1 and 4 hold the name, password and email; GuiLines[1] is the message box line
		// read after each press.
		Press("Plain Login#2");
		Assert.StartsWith("box: Success", Engine.GuiLines[1]);

		Engine.SetGuiField(1, "wrong");
		Press("Plain Login");
		Assert.Equal("box: App error code 2002\nUsername/Password did not match", Engine.GuiLines[1]);
		Engine.SetGuiField(1, "secret");
		Press("Plain Login");
		Assert.Contains("\"Username\": \"alice\"", Engine.GuiLines[1]);

		FacebookCombo.Identity = "fb-alice";
		try
		{
			// The Facebook user is created directly through loginService, so the Facebook Login
			// button below finds an existing account.
			MMLib.instance.loginService.CreateNewUserUsingFacebook(new string[0], "alicefb");
			Player.Wait(1);
			Press("Facebook Login");
			Assert.Contains("\"Username\": \"alicefb\"", Engine.GuiLines[1]);
		}
		finally { FacebookCombo.Identity = null; }
	}

	[Fact]
	public void MonoBehaviourDebuggerListsItsDebuggersAndCallsTheirTargets()
	{
		StartTool("MonoBehaviourDebugger");
		// The labels are pressed in this order, each opening the next level of the debugger's
		// menus.
		foreach (var label in new[] { "DEBUG OFF", "Debugger (2)", "SoundEffectManager (1)", "SoundEffectManager" })
			Press(label);
		Assert.Contains("button: Time (1)", Engine.GuiLines);
		Assert.Contains("button: IEnumerator PlayDelayed(Audio,Single,Single)", Engine.GuiLines);

		Press("Void Play(Bonus,1)");
		// Single throws unless exactly one AudioSource exists; it must play the Bonus clip and be
		// gone a second later.
		var sound = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single();
		Assert.Same(SoundEffectManager.instance.audioClips[(int)Audio.Bonus], sound.clip);
		Player.Wait(1);
		Assert.Empty(Object.FindObjectsOfType(typeof(AudioSource)));

		Press("DESTROY");
		// A destroyed Unity object compares equal to null through Unity's overloaded ==, while the
		// C# reference itself is not null, so Assert.Null would not apply.
		Assert.True(SoundEffectManager.instance == null);
		Assert.DoesNotContain("button: SoundEffectManager (1)", Engine.GuiLines);
	}

	/// <summary>A debugger beside the finger manager of scene 0, whose public methods take an optional callback (null).</summary>
	[Fact]
	public void MonoBehaviourDebuggerListsMethodsWithANullDefault()
	{
		Engine.Reset();
		Engine.DataPath = Directory.CreateTempSubdirectory("game").FullName;
		UnityEngine.Debug.Quiet = true;
		Player.Fast = true;
		Player.Start(() =>
		{
			var panel = Views.ViewKit.Add<MonoBehaviourDebuggerGlobalGUI>("Debugger", null).transform;
			var fme = Views.ViewKit.Add<FingerManagerEvolution>("FingerManagerEvolution", panel);
			fme.gameObject.AddComponent<MonoBehaviourDebugger>().target = fme;
		});
		Player.Wait(1);
		foreach (var label in new[] { "DEBUG OFF", "Debugger (1)", "FingerManagerEvolution (1)", "FingerManagerEvolution" })
			Press(label);
		Assert.Contains("button: IEnumerator ClearTouch(Action=null)", Engine.GuiLines);
	}
}
