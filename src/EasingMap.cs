/*
 * Maps each Easing enum value to the Interpolate method of the same name, wrapped in an
 * Interpolation delegate. The first overload does the lookup. The second resolves the delegate
 * once and binds fixed start and end values, returning a function of t alone. Values without a
 * case are logged as errors and fall back to linear interpolation.
 */
using System;

public static class EasingMap
{
	/// <summary>
	/// Each case returns a fresh delegate over the Interpolate method of the same name and ends the
	/// method at once, so no case reaches the fallback below.
	/// </summary>
	public static Interpolation GetInterpolation(Easing easing)
	{
		switch (easing)
		{
		case Easing.Linear:
			return new Interpolation(Interpolate.Linear);
		case Easing.Clerp:
			return new Interpolation(Interpolate.Clerp);
		case Easing.Spring:
			return new Interpolation(Interpolate.Spring);
		case Easing.EaseInQuad:
			return new Interpolation(Interpolate.EaseInQuad);
		case Easing.EaseOutQuad:
			return new Interpolation(Interpolate.EaseOutQuad);
		case Easing.EaseInOutQuad:
			return new Interpolation(Interpolate.EaseInOutQuad);
		case Easing.EaseInCubic:
			return new Interpolation(Interpolate.EaseInCubic);
		case Easing.EaseOutCubic:
			return new Interpolation(Interpolate.EaseOutCubic);
		case Easing.EaseInOutCubic:
			return new Interpolation(Interpolate.EaseInOutCubic);
		case Easing.EaseInQuart:
			return new Interpolation(Interpolate.EaseInQuart);
		case Easing.EaseOutQuart:
			return new Interpolation(Interpolate.EaseOutQuart);
		case Easing.EaseInOutQuart:
			return new Interpolation(Interpolate.EaseInOutQuart);
		case Easing.EaseInQuint:
			return new Interpolation(Interpolate.EaseInQuint);
		case Easing.EaseOutQuint:
			return new Interpolation(Interpolate.EaseOutQuint);
		case Easing.EaseInOutQuint:
			return new Interpolation(Interpolate.EaseInOutQuint);
		case Easing.EaseInSine:
			return new Interpolation(Interpolate.EaseInSine);
		case Easing.EaseOutSine:
			return new Interpolation(Interpolate.EaseOutSine);
		case Easing.EaseInOutSine:
			return new Interpolation(Interpolate.EaseInOutSine);
		case Easing.EaseInExpo:
			return new Interpolation(Interpolate.EaseInExpo);
		case Easing.EaseOutExpo:
			return new Interpolation(Interpolate.EaseOutExpo);
		case Easing.EaseInOutExpo:
			return new Interpolation(Interpolate.EaseInOutExpo);
		case Easing.EaseInCirc:
			return new Interpolation(Interpolate.EaseInCirc);
		case Easing.EaseOutCirc:
			return new Interpolation(Interpolate.EaseOutCirc);
		case Easing.EaseInOutCirc:
			return new Interpolation(Interpolate.EaseInOutCirc);
		case Easing.EaseInBounce:
			return new Interpolation(Interpolate.EaseInBounce);
		case Easing.EaseOutBounce:
			return new Interpolation(Interpolate.EaseOutBounce);
		case Easing.EaseInOutBounce:
			return new Interpolation(Interpolate.EaseInOutBounce);
		case Easing.EaseInBack:
			return new Interpolation(Interpolate.EaseInBack);
		case Easing.EaseOutBack:
			return new Interpolation(Interpolate.EaseOutBack);
		case Easing.EaseInOutBack:
			return new Interpolation(Interpolate.EaseInOutBack);
		case Easing.EaseInElastic:
			return new Interpolation(Interpolate.EaseInElastic);
		case Easing.EaseOutElastic:
			return new Interpolation(Interpolate.EaseOutElastic);
		case Easing.EaseInOutElastic:
			return new Interpolation(Interpolate.EaseInOutElastic);
		}

		// Reached only for a value with no case, such as an integer cast to Easing outside the
		// listed names. The caller still gets a usable linear delegate instead of null.
		UnityEngine.Debug.LogError("Unknown Interpolation " + easing);
		return new Interpolation(Interpolate.Linear);
	}

	/// <summary>
	/// For example, GetInterpolation(Easing.EaseInQuad, 0f, 10f) returns f, where f(t) calls
	/// Interpolate.EaseInQuad(0f, 10f, t). The enum lookup, and any unknown-value error log, happen
	/// once here and not on each call of f.
	/// </summary>
	public static Func<float, float> GetInterpolation(Easing easing, float start, float end)
	{
		var interpolation = GetInterpolation(easing);

		// The lambda captures start, end and the resolved delegate, and nothing reassigns them
		// after this point, so every call of the returned function uses the same range.
		return new Func<float, float>((t) =>
			{
				return interpolation(start, end, t);
			});
	}
}
