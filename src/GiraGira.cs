using UnityEngine;

public class GiraGira : MonoBehaviour
{
	public float anglePerFrame;
	// Update is called once per frame
	void Update ()
	{
		// The angle is per frame, not per second, so the spin speed follows the frame rate.
		transform.Rotate(Vector3.forward*anglePerFrame);
	}
}
