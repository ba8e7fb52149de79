/*
 * Holds one serializable Easing choice for each of the x, y and z axes.
 */
using System;
using UnityEngine;

[Serializable]
public class Easing3
{
	public Easing x;
	public Easing y;
	public Easing z;
}
