/*
 * Spins the object every frame on all three axes, at speed degrees per second.
 */
using UnityEngine;

public class ActRotatorExample : MonoBehaviour
{
	[Range(1, 100)]
	public float speed = 5f;


	void Update()
	{
		transform.Rotate(speed * Time.deltaTime, speed * Time.deltaTime, speed * Time.deltaTime);
	}
}
