/*
 * Gives UI code a delta time that ignores the game's time scale, and uses measured real time
 * between Update calls while the game is nearly paused.
 */
using UnityEngine;

public static class tk2dUITime
{
	private static double lastRealTime = 0;
	private static float _deltaTime = 1f / 60f;
	public static float deltaTime { get { return _deltaTime; } }

	public static void Init()
	{
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}

	public static void Update()
	{
		float t = Time.realtimeSinceStartup;

		if (Time.timeScale < 0.001f)
		{
			// Capped at 1/15 second, so a long stall adds at most about 0.067s per call.
			_deltaTime = Mathf.Min(1f / 15f, (float)(t - lastRealTime));
		}
		else
			_deltaTime = Time.deltaTime / Time.timeScale;

		lastRealTime = t;
	}
}
