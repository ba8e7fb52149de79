/*
 * Each frame, places the object at local y -50, z -20, with x pushed out by the slice width. For
 * isLeft with offset 10 and width 100, x is 90.
 */
using UnityEngine;

public class FollowSliced : MonoBehaviour
{
	public tk2dSlicedSprite slice;
	public bool isLeft;
	public float offset;

	// Update is called once per frame
	void Update ()
	{
		if(isLeft)
			transform.localPosition = new Vector3(Mathf.Max(offset, -offset + slice.dimensions.x),-50,-20);
		else
			transform.localPosition = new Vector3(Mathf.Min(offset, -offset - slice.dimensions.x),-50,-20);
	}
}
