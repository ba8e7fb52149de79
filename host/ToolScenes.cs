using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Views;

/// <summary>
/// The scenes of the developer tools, as their scene files would hold them: the tool's object with
/// its fields set, and what it needs of scene 0. `dotnet run --project host -- NAME` starts one.
/// </summary>
public static class ToolScenes
{
	public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
	{
		["MatrixGenerator"] = () => MatrixGenerator(true),
		["MatrixGeneratorTimes"] = () => MatrixGenerator(false),
		["PollMMLIB"] = () => ViewKit.Add<PollMMLIB>("PollMMLIB", null),
		["LoginExample"] = LoginExample,
		["MonoBehaviourDebugger"] = MonoBehaviourDebugger,
	};

	/// <summary>Boards for the server (isMatrixGenerator), or GetChallenges timed in a loop; the
	/// figures on a text mesh a camera shows, timed by the game's clock.</summary>
	static void MatrixGenerator(bool createBoards)
	{
		ViewKit.Add<Time>("Time", null);
		ViewKit.Add<Camera>("MainCamera", null, 0, 0, -100).orthographicSize = ViewKit.Ortho;
		var tool = ViewKit.Add<MatrixGenerator>("MatrixGenerator", null);
		tool.output = ViewKit.Text("Output", tool.transform, 0, 0);
		tool.isMatrixGenerator = createBoards;
	}

	/// <summary>The login requests read GlobalManager.instance.languageCode: GlobalManager is there,
	/// disabled, so that it wakes without starting the game.</summary>
	static void LoginExample()
	{
		ViewKit.Node("GlobalManager", null).AddComponent<GlobalManager>().enabled = false;
		ViewKit.Add<LoginExample>("LoginExample", null);
	}

	/// <summary>The panel over two debuggers, each beside its target: the game's Time and the
	/// SoundEffectManager of scene 0.</summary>
	static void MonoBehaviourDebugger()
	{
		var panel = ViewKit.Add<MonoBehaviourDebuggerGlobalGUI>("Debugger", null).transform;
		var time = ViewKit.Add<Time>("Time", panel);
		time.gameObject.AddComponent<MonoBehaviourDebugger>().target = time;
		var sem = ViewKit.Add<SoundEffectManager>("SoundEffectManager", panel);
		sem.audioSourcePrefab = ViewKit.Prefab("Prefab/AudioSource");
		sem.audioClips = Enum.GetValues(typeof(Audio)).Cast<Audio>().Select(a => Resources.Load("Sounds/" + a, typeof(AudioClip)) as AudioClip).ToArray();
		sem.gameObject.AddComponent<MonoBehaviourDebugger>().target = sem;
	}
}
