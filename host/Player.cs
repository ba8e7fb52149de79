using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// What a player does with the device: taps, drags, typing into the on-screen keyboard, the back
/// key, and looking at the screen. Frames run in real time, or fast (each frame counting 0.1 s of
/// game time) when Fast is set, as the tests do.
/// </summary>
public static class Player
{
	public static bool Fast;
	/// <summary>Called after each frame (the host prints the screen there).</summary>
	public static Action AfterStep;
	const float Frame = 1f / 30f;

	/// <summary>Builds scene 0 (or the scene given) with the game's views registered, as the app's start does.</summary>
	public static void Start(Action scene = null)
	{
		Views.ViewKit.RegisterAll();
		Engine.SceneLoader = scene ?? Scene0.Build;
		Engine.LoadScene();
		Step();
	}

	public static void Step()
	{
		if (Fast)
		{
			// The game's own fast-forward: its clock advances 0.1 s a frame instead of by the stopwatch.
			if (global::Time.instance != null)
			{
				global::Time.instance.enabled = false;
				global::Time.instance.TurboUpdate();
			}
			Engine.Step(0.1f);
		}
		else
		{
			System.Threading.Thread.Sleep((int)(Frame * 1000));
			Engine.Step(Frame);
		}
		if (AfterStep != null)
			AfterStep();
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Fast ? 0.1f : Frame)
			Step();
	}

	/// <summary>The visible object with that name that a camera shows, waiting up to 5 s for it.</summary>
	static Vector2 Find(string name)
	{
		for (float t = 0; t < 5; t += Fast ? 0.1f : Frame)
		{
			var p = Tappable().Where(g => g.name == name).Select(g => Engine.ScreenPointOf(g)).FirstOrDefault(s => s != null);
			if (p != null)
				return p.Value;
			Step();
		}
		throw new ArgumentException("nothing named " + name + " can be tapped");
	}

	public static void Tap(string name)
	{
		var p = Find(name);
		Engine.TouchDown(0, p);
		Step();
		Engine.TouchUp(0);
		Step();
		Step();
	}

	public static void Drag(params string[] names)
	{
		var points = names.Select(Find).ToList();
		Engine.TouchDown(0, points[0]);
		Step();
		foreach (var p in points.Skip(1))
		{
			Vector2 from = Input.mousePosition;
			for (int i = 1; i <= 3; i++)
			{
				Engine.TouchMove(0, from + (p - from) * (i / 3f));
				Step();
			}
		}
		Engine.TouchUp(0);
		Step();
		Step();
	}

	public static void Type(string text)
	{
		for (int i = 0; i < 60 && Engine.Keyboard == null; i++)
			Step();
		if (!Engine.TypeIntoKeyboard(text))
			throw new InvalidOperationException("no keyboard is open");
		Wait(0.5f);
	}

	public static void Back()
	{
		Engine.PressEscape();
		Step();
		Step();
		Step();
	}

	static bool Visible(GameObject g)
	{
		if (!g.activeInHierarchy || Engine.ScreenPointOf(g) == null)
			return false;
		for (var t = g.transform; t != null; t = t.parent)
			if (t.localScale.x == 0 || t.localScale.y == 0)
				return false;
		return g.renderer == null || g.renderer.enabled;
	}

	static IEnumerable<GameObject> Tappable()
	{
		return Engine.AllLiveObjects().Where(g => g.collider != null && g.collider.enabled && g.GetComponent<TouchableBehavior>() != null
			&& g.GetComponent<TouchableBehavior>().enabled && Visible(g));
	}

	/// <summary>The texts of the visible (and not transparent) text meshes, top to bottom.</summary>
	public static List<string> Texts()
	{
		return Engine.AllLiveObjects().Select(g => g.GetComponent<tk2dTextMesh>()).Where(t => t != null && t.text != "" && t.color.a > 0 && Visible(t.gameObject))
			.OrderByDescending(t => Engine.ScreenPointOf(t.gameObject).Value.y).Select(t => t.text).ToList();
	}

	public static List<string> Buttons()
	{
		return Tappable().Select(g => g.name).Distinct().ToList();
	}

	public static string Screen()
	{
		var s = new StringBuilder("---- screen ----\n");
		foreach (var t in Texts())
			s.Append("  ").Append(t.Replace("\n", " / ")).Append('\n');
		s.Append("  [tap] ").Append(string.Join(", ", Buttons())).Append('\n');
		foreach (var l in Engine.GuiLines)
			s.Append("  [gui] ").Append(l).Append('\n');
		return s.ToString();
	}
}
