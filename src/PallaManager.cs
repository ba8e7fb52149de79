/*
 * Flashes the ball sprite green or red as feedback. It blends to that colour over 0.3 s, then back
 * to dark grey over 0.15 s.
 */
using UnityEngine;
using System.Collections;

public class PallaManager : MonoBehaviour {

	public tk2dSprite palla;	
	public static PallaManager instance;
	
	private Color black = new Color(0.16f,0.16f,0.16f,1);
	private Color green = new Color(0.1f,0.8f,0.1f,1);
	private Color red = new Color(0.8f,0.1f,0.1f,1);
	
	void Awake()
	{
		instance = this;	
	}
	
	public void FeedBackGreen()
	{
		// A new flash cancels the running one and starts from whatever colour the ball has
		// reached.
		StopAllCoroutines();
		StartCoroutine(FeedBackToColor(green));
	}
	
	public void FeedBackRed()
	{
		StopAllCoroutines();
		StartCoroutine(FeedBackToColor(red));
	}
	
	private IEnumerator FeedBackToColor(Color c)
	{
		yield return StartCoroutine(palla.LerpColor(0.3f, palla.color, c, new Interpolation(Interpolate.Linear), 0f));
		yield return StartCoroutine(palla.LerpColor(0.15f, palla.color, black, new Interpolation(Interpolate.Linear), 0f));
	}
	
	
}
