/*
 * Defines an empty Update, so this component does no per-frame work.
 */
using UnityEngine;

public class SeguiDito : MonoBehaviour
{
	void Update ()
	{
	} 
}
