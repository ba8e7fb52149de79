using UnityEngine;
using System.Collections;

/// <summary>
/// Transform extension methods.
/// </summary>
public static class TransformExtensions
{
	

	/// <summary>
	/// Moves to position.
	/// </summary>
	/// <returns>The to position.</returns>
	/// <param name="transform">Transform object to move</param>
	/// <param name="newPosition">New position you would like the object to go to</param>
	/// <param name="duration">How long you want the movement to occur</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">How long to delay the movement</param>
	public static IEnumerator MoveToPosition( this Transform transform, Vector3 newPosition, float duration, Interpolation interpolation, float delay = 0)
	{
		// The start value is read when the coroutine is created, before the delay, so movement
		// made by other code during the delay is overwritten by the first interpolated frame.
		float elapsedTime = 0;
		Vector3 startingPos = transform.position;
		// The delay is counted in frames of scaled time. A delay of zero or less skips this loop
		// and starts moving on the same frame.
		while (delay > 0) {
			yield return null;
			delay -= Time.deltaTime;
		}

		// A duration of zero or less skips the loop and snaps straight to the target. This avoids
		// a divide by zero in the fraction below.
		while (elapsedTime < duration) {
			transform.position = Interpolate.Vector3Interpolation(interpolation, startingPos, newPosition, (elapsedTime / duration));

			elapsedTime += Time.deltaTime;
			// Breaking here instead of yielding saves one frame. The final assignment below then
			// lands exactly on the target and does not depend on the interpolation reaching 1.
			if (elapsedTime >= duration)
				break;

			yield return null;
		}
		// This is always the last write, so the object ends exactly at newPosition whatever the
		// interpolation curve returns at t near 1.
		transform.position = newPosition;
	}
	
	/// <summary>
	/// Moves to local position.
	/// </summary>
	/// <returns>The to local position.</returns>
	/// <param name="transform">Transform object to move</param>
	/// <param name="newPosition">New local position you would like the object to go to</param>
	/// <param name="duration">How long you want the movement to occur</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">How long to delay the movement</param>
	public static IEnumerator MoveToLocalPosition( this Transform transform, Vector3 newPosition, float duration, Interpolation interpolation = null, float delay = 0)
	{
		float elapsedTime = 0;
		Vector3 startingPos = transform.localPosition;
		while (delay > 0) {
			yield return null;
			delay -= Time.deltaTime;
		}
		
		while (elapsedTime < duration) {
			transform.localPosition = Interpolate.Vector3Interpolation(interpolation, startingPos, newPosition, (elapsedTime / duration));
			
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= duration)
				break;
			
			yield return null;
		}
		transform.localPosition = newPosition;
	}
	
	/// <summary>
	/// Moves by.
	/// </summary>
	/// <returns>The by.</returns>
	/// <param name="transform">Transform object to move</param>
	/// <param name="offset">The offset added to the current local position</param>
	/// <param name="duration">How long you want the movement to occur</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">How long to delay the movement</param>
	public static IEnumerator MoveBy( this Transform transform, Vector3 offset, float duration, Interpolation interpolation, float delay = 0)
	{
		// The target is fixed when MoveBy starts, before the delay. Calling it twice at once moves
		// both from the same start, not by twice the offset.
		yield return Time.instance.StartCoroutine(transform.MoveToLocalPosition(transform.localPosition + offset, duration, interpolation, delay));
	}
	
	/// <summary>
	/// Rotate to the specified rotation.
	/// </summary>
	/// <param name="transform">Transform object to rotate.</param>
	/// <param name="newRotation">The new rotation you would like the object to go to.</param>
	/// <param name="duration">How long you want the movement to occur</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">How long to delay the movement</param>
	public static IEnumerator RotateTo( this Transform transform, Quaternion newRotation, float duration, Interpolation interpolation, float delay = 0)
	{
		float elapsedTime = 0;
		Quaternion startingRot = transform.rotation;
		while (delay > 0) {
			yield return null;
			delay -= Time.deltaTime;
		}
		// Unlike the other methods, this loop always runs at least once. With a duration of zero,
		// the fraction is 0/0 on the first pass, which gives NaN before the break.
		while (true) {
			// The curve maps 0..1 to a weight for Quaternion.Lerp, which clamps that weight to
			// 0..1. Overshooting curves are therefore flattened for rotations.
			transform.rotation = Quaternion.Lerp(startingRot, newRotation, interpolation(0f, 1f, (elapsedTime / duration)));
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= duration)
				break;
			
			yield return null;
		}
		transform.rotation = newRotation;
	}

	/// <summary>
	/// Rotate to the specified local rotation as a quaternion.
	/// </summary>
	/// <param name="transform">Transform object to rotate.</param>
	/// <param name="newRotation">The new local rotation you would like the object to go to.</param>
	/// <param name="duration">How long you want the movement to occur</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">How long to delay the movement</param>
	public static IEnumerator LocalRotateTo( this Transform transform, Quaternion newRotation, float duration, Interpolation interpolation, float delay = 0)
	{
		float elapsedTime = 0;
		Quaternion startingRot = transform.localRotation;
		while (delay > 0) {
			yield return null;
			delay -= Time.deltaTime;
		}
		
		while (elapsedTime < duration) {
			transform.localRotation = Quaternion.Lerp(startingRot, newRotation, interpolation(0f, 1f, (elapsedTime / duration)));
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= duration)
				break;
			
			yield return null;
		}
		transform.localRotation = newRotation;
	}

	/// <summary>
	/// Rotate to the specified local rotation as a Vector3.
	/// </summary>
	/// <param name="transform">Transform object to rotate.</param>
	/// <param name="newRotation">The new local rotation you would like the object to go to.</param>
	/// <param name="duration">How long you want the movement to occur</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">How long to delay the movement</param>
	public static IEnumerator LocalRotateTo( this Transform transform, Vector3 newRotation, float duration, Interpolation interpolation, float delay = 0)
	{
		float elapsedTime = 0;
		// Euler angles are interpolated component by component, so 350 to 10 turns 340 degrees the
		// long way rather than 20.
		Vector3 startingRot = transform.localEulerAngles;
		while (delay > 0) {
			yield return null;
			delay -= Time.deltaTime;
		}
		
		while (elapsedTime < duration) {
			transform.localEulerAngles = Interpolate.Vector3Interpolation(interpolation, startingRot, newRotation, (elapsedTime / duration));
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= duration)
				break;
			
			yield return null;
		}
		transform.localEulerAngles = newRotation;
	}
	
	/// <summary>
	/// Scales the object.
	/// </summary>
	/// <param name="transform">Transform object to scale.</param>
	/// <param name="newScale">New scale.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="interpolation">The interpolation type</param>
	/// <param name="delay">Delay.</param>
	public static IEnumerator LocalScaleTo( this Transform transform, Vector3 newScale, float duration, Interpolation interpolation = null, float delay = 0)
	{
		float elapsedTime = 0;
		Vector3 startingScale = transform.localScale;
		while (delay > 0) {
			yield return null;
			delay -= Time.deltaTime;
		}
		
		while (elapsedTime < duration) {
			// Vector3.Lerp clamps its weight, so curves that overshoot past 1 are flattened at the
			// target scale.
			transform.localScale = Vector3.Lerp(startingScale, newScale, (interpolation ?? Interpolate.Linear)(0f, 1f, (elapsedTime / duration)));
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= duration)
				break;
			
			yield return null;
		}
		transform.localScale = newScale;
	}
	
	/// <summary>
	/// Scales the object to 120% and back again.
	/// </summary>
	/// <returns>The scale.</returns>
	/// <param name="transform">Transform.</param>
	public static IEnumerator Bounce( this Transform transform)
	{
		// The total time is split evenly: 0.15 seconds to grow and 0.15 seconds to shrink.
		float duration = .3f;
		// The rest scale is captured when Bounce starts. If it is started again during a bounce,
		// the object returns to the enlarged scale, not the original.
		Vector3 from = transform.localScale;
		Vector3 to = from * 1.2f;
		yield return Time.instance.StartCoroutine(transform.LocalScaleTo(to, duration/2, new Interpolation(Interpolate.Linear)));
		// These assignments repeat what LocalScaleTo already does at its end.
		transform.localScale = to;
		yield return Time.instance.StartCoroutine(transform.LocalScaleTo(from, duration/2, new Interpolation(Interpolate.Linear)));
		transform.localScale = from;
	}
	
	/// <summary>
	/// Sets the local z position to 0.
	/// </summary>
	/// <param name="transform">Transform you want to set value on.</param>
	public static void ResetLocalZ( this Transform transform)
	{
		Vector3 pos = transform.localPosition;
		pos.z = 0;
		transform.localPosition = pos;
	}
}
