using UnityEngine;

/// <summary>
/// Vector extension methods.
/// </summary>
public static class VectorExtensions
{
	/// <summary>
	/// Flips the vector Y.
	/// </summary>
	/// <returns>The Y flipped vector.</returns>
	/// <param name="v">Vector2 you want to effect.</param>
	public static Vector2 FlipY ( this Vector2 v)
	{
		// The vector is a struct copy, so the caller's value is unchanged. Only the returned
		// vector is flipped.
		v.y *= -1;
		return v;
	}

	/// <summary>
	/// Flips the vector X.
	/// </summary>
	/// <returns>The X flipped vector.</returns>
	/// <param name="v">Vector2 you want to effect.</param>
	public static Vector2 FlipX ( this Vector2 v)
	{
		v.x *= -1;
		return v;
	}

	/// <summary>
	/// Flips the vector Y.
	/// </summary>
	/// <returns>The Y flipped vector.</returns>
	/// <param name="v">Vector3 you want to effect.</param>
	public static Vector3 FlipY ( this Vector3 v)
	{
		v.y *= -1;
		return v;
	}
	
	/// <summary>
	/// Flips the vector X.
	/// </summary>
	/// <returns>The X flipped vector.</returns>
	/// <param name="v">Vector3 you want to effect.</param>
	public static Vector3 FlipX ( this Vector3 v)
	{
		v.x *= -1;
		return v;
	}
	
	/// <summary>
	/// Vector2 as an Vector3 (x and y are clamped to the x and y of your vector2)
	/// </summary>
	/// <returns>The V3.</returns>
	/// <param name="v">The Vector2 you want to convert</param>
	public static Vector3 ToVector3( this Vector2 v)
	{
		// The conversion sets z to 0.
		return (Vector3)v;
	}

}
