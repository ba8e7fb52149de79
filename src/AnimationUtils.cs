using System;
using System.Collections;

public static class AnimationUtils
{
	/// <summary>
	/// Calls step once a frame with t going from 0 to 1 over duration seconds of the game's scaled
	/// clock, and a last time with exactly 1. Yields only null, so it can also be stepped by hand
	/// with MoveNext. A duration of zero or less calls step(1) at once.
	/// </summary>
	public static IEnumerator LerpF(float duration, Action<float> step)
	{
		float elapsedTime = 0;
		while (elapsedTime < duration) {
			step(elapsedTime / duration);
			yield return null;
			elapsedTime += Time.deltaTime;
		}
		step(1f);
	}
}
