/*
 * Each curve turns end into the change (end - start), shapes value into a fraction of that change
 * and adds start back, so value 0 gives start and value 1 gives end unless noted below. The InOut
 * forms double value and give each half of the run half the change, the second half mirroring the
 * first. The two Interpolation methods pass any of these curves, as a delegate, through one
 * component at a time.
 */
using System;
using UnityEngine;

/// <summary>
/// Easing functions in the iTween form: each returns the value between start and end at value,
/// where value goes from 0 to 1. Curves such as Back, Elastic and Spring overshoot end on the way.
/// </summary>
public static class Interpolate
{
	/// <summary>
	/// HalfPi serves the sine curves, TwoPi the elastic ones' oscillation.
	/// </summary>
	const float HalfPi = MathF.PI / 2f;
	const float TwoPi = MathF.PI * 2f;

	/// <summary>
	/// Applies the curve to each component. A null interpolation means Linear.
	/// </summary>
	public static Vector3 Vector3Interpolation(Interpolation interpolation, Vector3 from, Vector3 to, float t)
	{
		if (interpolation == null)
			interpolation = Linear;
		return new Vector3(interpolation(from.x, to.x, t), interpolation(from.y, to.y, t), interpolation(from.z, to.z, t));
	}

	/// <summary>
	/// Applies the curve to each channel, alpha included. A null interpolation means Linear.
	/// </summary>
	public static Color ColorInterpolation(Interpolation interpolation, Color from, Color to, float t)
	{
		if (interpolation == null)
			interpolation = Linear;
		// Color keeps values outside 0..1, so an overshooting curve can push a channel past them.
		return new Color(interpolation(from.r, to.r, t), interpolation(from.g, to.g, t), interpolation(from.b, to.b, t), interpolation(from.a, to.a, t));
	}

	public static float Linear(float start, float end, float value)
	{
		// value is not clamped: 0 to 10 at 1.5 gives 15.
		return start + (end - start) * value;
	}

	/// <summary>
	/// Linear between two angles in degrees, the short way round: 350 to 10 goes through 360.
	/// </summary>
	public static float Clerp(float start, float end, float value)
	{
		float diff = end - start;
		if (diff < -180f)
			return start + (360f - start + end) * value;
		if (diff > 180f)
			return start - (360f - end + start) * value;
		return start + diff * value;
	}

	public static float Spring(float start, float end, float value)
	{
		// Clamped first; at 1 the sine term is multiplied by 0 and the factor is 1, so the result
		// is exactly end.
		value = Math.Clamp(value, 0f, 1f);
		value = (MathF.Sin(value * MathF.PI * (0.2f + 2.5f * value * value * value)) * MathF.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
		return start + (end - start) * value;
	}

	public static float EaseInQuad(float start, float end, float value)
	{
		end -= start;
		return end * value * value + start;
	}

	public static float EaseOutQuad(float start, float end, float value)
	{
		end -= start;
		// Equals change * (2v - v²); at 0.5 it gives 0.75 of the change.
		return -end * value * (value - 2f) + start;
	}

	public static float EaseInOutQuad(float start, float end, float value)
	{
		end -= start;
		value *= 2f;
		if (value < 1f)
			return end / 2f * value * value + start;
		// At 0.75, value becomes 1.5 then 0.5, giving 0.875 of the change.
		value--;
		return -end / 2f * (value * (value - 2f) - 1f) + start;
	}

	public static float EaseInCubic(float start, float end, float value)
	{
		end -= start;
		return end * value * value * value + start;
	}

	public static float EaseOutCubic(float start, float end, float value)
	{
		end -= start;
		// value - 1 runs from -1 to 0, so v³ + 1 runs from 0 to 1.
		value--;
		return end * (value * value * value + 1f) + start;
	}

	public static float EaseInOutCubic(float start, float end, float value)
	{
		end -= start;
		value *= 2f;
		if (value < 1f)
			return end / 2f * value * value * value + start;
		// The second half runs -1 to 0; the + 2 term lifts it from half the change to all of it.
		value -= 2f;
		return end / 2f * (value * value * value + 2f) + start;
	}

	public static float EaseInQuart(float start, float end, float value)
	{
		end -= start;
		return end * value * value * value * value + start;
	}

	public static float EaseOutQuart(float start, float end, float value)
	{
		end -= start;
		value--;
		return -end * (value * value * value * value - 1f) + start;
	}

	public static float EaseInOutQuart(float start, float end, float value)
	{
		end -= start;
		value *= 2f;
		if (value < 1f)
			return end / 2f * value * value * value * value + start;
		value -= 2f;
		return -end / 2f * (value * value * value * value - 2f) + start;
	}

	public static float EaseInQuint(float start, float end, float value)
	{
		end -= start;
		return end * value * value * value * value * value + start;
	}

	public static float EaseOutQuint(float start, float end, float value)
	{
		end -= start;
		value--;
		return end * (value * value * value * value * value + 1f) + start;
	}

	public static float EaseInOutQuint(float start, float end, float value)
	{
		end -= start;
		value *= 2f;
		if (value < 1f)
			return end / 2f * value * value * value * value * value + start;
		value -= 2f;
		return end / 2f * (value * value * value * value * value + 2f) + start;
	}

	public static float EaseInSine(float start, float end, float value)
	{
		end -= start;
		// At 0 the cosine is 1 and the result is start; at 1 it is 0 and the result is end.
		return -end * MathF.Cos(value * HalfPi) + end + start;
	}

	public static float EaseOutSine(float start, float end, float value)
	{
		end -= start;
		return end * MathF.Sin(value * HalfPi) + start;
	}

	public static float EaseInOutSine(float start, float end, float value)
	{
		end -= start;
		return -end / 2f * (MathF.Cos(MathF.PI * value) - 1f) + start;
	}

	public static float EaseInExpo(float start, float end, float value)
	{
		end -= start;
		// At 0 this gives 2^-10 (about 0.001) of the change above start.
		return end * MathF.Pow(2f, 10f * (value - 1f)) + start;
	}

	public static float EaseOutExpo(float start, float end, float value)
	{
		end -= start;
		// At 1 this gives 1 - 2^-10 of the change, about 0.999.
		return end * (-MathF.Pow(2f, -10f * value) + 1f) + start;
	}

	public static float EaseInOutExpo(float start, float end, float value)
	{
		end -= start;
		value *= 2f;
		if (value < 1f)
			return end / 2f * MathF.Pow(2f, 10f * (value - 1f)) + start;
		value--;
		return end / 2f * (-MathF.Pow(2f, -10f * value) + 2f) + start;
	}

	public static float EaseInCirc(float start, float end, float value)
	{
		end -= start;
		// value outside 0..1 makes the square root NaN.
		return -end * (MathF.Sqrt(1f - value * value) - 1f) + start;
	}

	public static float EaseOutCirc(float start, float end, float value)
	{
		end -= start;
		value--;
		return end * MathF.Sqrt(1f - value * value) + start;
	}

	public static float EaseInOutCirc(float start, float end, float value)
	{
		end -= start;
		value *= 2f;
		if (value < 1f)
			return -end / 2f * (MathF.Sqrt(1f - value * value) - 1f) + start;
		value -= 2f;
		return end / 2f * (MathF.Sqrt(1f - value * value) + 1f) + start;
	}

	public static float EaseInBounce(float start, float end, float value)
	{
		end -= start;
		// EaseOutBounce run backwards (1 - value) and flipped.
		return end - EaseOutBounce(0f, end, 1f - value) + start;
	}

	public static float EaseOutBounce(float start, float end, float value)
	{
		end -= start;
		// Four parabolas; 7.5625 is 2.75², so the first reaches the full change at 1 / 2.75.
		if (value < 1f / 2.75f)
			return end * (7.5625f * value * value) + start;
		if (value < 2f / 2.75f) {
			value -= 1.5f / 2.75f;
			return end * (7.5625f * value * value + 0.75f) + start;
		}
		if (value < 2.5f / 2.75f) {
			value -= 2.25f / 2.75f;
			// Each later arc rests higher: 0.75, 0.9375, then 0.984375, which plus 7.5625 × (0.125
			// / 2.75)² reaches 1 at value 1.
			return end * (7.5625f * value * value + 0.9375f) + start;
		}
		value -= 2.625f / 2.75f;
		return end * (7.5625f * value * value + 0.984375f) + start;
	}

	public static float EaseInOutBounce(float start, float end, float value)
	{
		end -= start;
		if (value < 0.5f)
			return EaseInBounce(0f, end, value * 2f) * 0.5f + start;
		// The second half starts from half the change.
		return EaseOutBounce(0f, end, value * 2f - 1f) * 0.5f + end * 0.5f + start;
	}

	public static float EaseInBack(float start, float end, float value)
	{
		const float s = 1.70158f;
		end -= start;
		// Dips below start first, lowest near value 0.42 at about 10% of the change.
		return end * value * value * ((s + 1f) * value - s) + start;
	}

	public static float EaseOutBack(float start, float end, float value)
	{
		const float s = 1.70158f;
		end -= start;
		value--;
		// Mirrors EaseInBack: overshoots end by about 10% before settling.
		return end * (value * value * ((s + 1f) * value + s) + 1f) + start;
	}

	public static float EaseInOutBack(float start, float end, float value)
	{
		// A larger s, since each half covers only half the change.
		const float s = 1.70158f * 1.525f;
		end -= start;
		value *= 2f;
		if (value < 1f)
			return end / 2f * (value * value * ((s + 1f) * value - s)) + start;
		value -= 2f;
		return end / 2f * (value * value * ((s + 1f) * value + s) + 2f) + start;
	}

	public static float EaseInElastic(float start, float end, float value)
	{
		const float p = 0.3f;
		const float s = p / 4f;
		end -= start;
		// The endpoints return exactly, skipping the oscillation.
		if (value <= 0f)
			return start;
		if (value >= 1f)
			return start + end;
		value--;
		// Period p is 0.3; the growing factor 2^(10v) keeps early swings tiny.
		return -(end * MathF.Pow(2f, 10f * value) * MathF.Sin((value - s) * TwoPi / p)) + start;
	}

	public static float EaseOutElastic(float start, float end, float value)
	{
		const float p = 0.3f;
		const float s = p / 4f;
		end -= start;
		if (value <= 0f)
			return start;
		if (value >= 1f)
			return start + end;
		// Swings around end shrink as 2^(-10 × value).
		return end * MathF.Pow(2f, -10f * value) * MathF.Sin((value - s) * TwoPi / p) + end + start;
	}

	public static float EaseInOutElastic(float start, float end, float value)
	{
		// A longer period, 0.45, for the doubled value.
		const float p = 0.3f * 1.5f;
		const float s = p / 4f;
		end -= start;
		if (value <= 0f)
			return start;
		if (value >= 1f)
			return start + end;
		// value now runs from -1 to 1; the negative half grows into the midpoint, the other half
		// decays from it.
		value = value * 2f - 1f;
		if (value < 0f)
			return -0.5f * (end * MathF.Pow(2f, 10f * value) * MathF.Sin((value - s) * TwoPi / p)) + start;
		return end * MathF.Pow(2f, -10f * value) * MathF.Sin((value - s) * TwoPi / p) * 0.5f + end + start;
	}
}
