/*
 * Replaces UnityEngine.Time in the global namespace with clocks read from a Stopwatch started in
 * Awake. Each Update takes the real time since the last frame, caps it at maximumDeltaTime, scales
 * it by timeScale and adds it to the scaled total. All readings are static, while frameCount and
 * fixedDeltaTime pass through to Unity.
 */
using UnityEngine;
using System.Diagnostics;

public class Time : MonoBehaviour
{
	public static Time instance;

	public void Awake()
	{
		instance = this;
		stopwatch.Start();
	}

	public void Update()
	{
		long currentElapsedMs = stopwatch.ElapsedMilliseconds;
		// With the default cap of 0.3333 seconds, a 500 ms gap counts as 333 ms; at timeScale 0.5
		// that adds 166.5 ms.
		deltaMs = System.Math.Min(currentElapsedMs - elapsedMs, (long)(_maximumDeltaTime * 1000));
		scaledDeltaMs = deltaMs * _timeScale;
		scaledElapsedMs += scaledDeltaMs;
		elapsedMs = currentElapsedMs;
	}

	public void TurboUpdate()
	{
		// Advances a fixed 100 ms step and resyncs elapsedMs, so the next Update does not count
		// the real time spent here.
		deltaMs = 100;
		scaledDeltaMs = deltaMs * _timeScale;
		scaledElapsedMs += scaledDeltaMs;
		elapsedMs = stopwatch.ElapsedMilliseconds;
	}

	public static float time
	{
		get { return (float)(scaledElapsedMs * 0.001); }
	}

	public static float deltaTime
	{
		get { return (float)(scaledDeltaMs * 0.001); }
	}

	public static float fixedDeltaTime
	{
		get
		{
			return UnityEngine.Time.fixedDeltaTime;
		}
		set
		{
			UnityEngine.Time.fixedDeltaTime = value;
		}
	}

	public static float realtimeSinceStartup
	{
		// Unscaled stopwatch seconds as of the last update, not time since application start.
		get { return elapsedMs * 0.001f; }
	}

	public static int frameCount
	{
		get
		{
			return UnityEngine.Time.frameCount;
		}
	}

	public static float timeScale
	{
		get
		{
			return _timeScale;
		}
		set
		{
			_timeScale = value;
		}
	}

	public static float maximumDeltaTime 
	{ 
		get { return _maximumDeltaTime; } 
		set { _maximumDeltaTime = value; }
	}

	
	private Stopwatch stopwatch = new Stopwatch();
		
	private static long elapsedMs = 0;
	private static double scaledElapsedMs = 0;
	private static long deltaMs = 0;
	private static double scaledDeltaMs = 0;
	private static float _timeScale = 1;
	private static float _maximumDeltaTime = 0.3333f;

}
