/*
 * Shows a fill level from 0 to 1 by rotating two clipped green sprites: depth1 turns for the first
 * half and depth2 for the second. Both turn red once the level passes 1. Start records the
 * holders' starting positions, which Reset and levels below one half restore. UpdateGreen fills
 * from 0 to 1 over 9.5 seconds and then clears, while SetPercentageIterator eases from the last
 * stored level to a new one in 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class GreenManager : MonoBehaviour {

	public GameObject depth1;
	public GameObject depth2;
	private Vector3 pos1;
	private Vector3 pos2;
	
	public tk2dClippedSprite sprite1;
	public tk2dClippedSprite sprite2;

	private float actualPercentage;

	// Use this for initialization
	void Start () {
		pos1 = depth1.transform.localPosition;
		pos2 = depth2.transform.localPosition;

	}

	public void Reset()
	{

		sprite1.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
		sprite2.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
		depth1.transform.localPosition = pos1;
		depth2.transform.localPosition = pos2;
		depth1.transform.localEulerAngles = Vector3.zero;
		depth2.transform.localEulerAngles = Vector3.zero;
    	
	}

	public IEnumerator SetPercentageIterator(float p)
	{
		float startTime = Time.time;
		float duration = 0.1f;
		// A rate of 10 per second, so elapsed time times it runs from 0 to 1. Example: 0.05 s in
		// gives 0.5.
		float percentage = 1/duration;
		
		while((Time.time-startTime)*percentage < 1f)
		{
			float interpolatedP = Interpolate.Linear(actualPercentage, p, (Time.time-startTime)*percentage);
			SetPercentage(interpolatedP);
			yield return null;
		}
		
		// The target is stored only after the tween, so the next tween starts from it.
		actualPercentage = p;
		SetPercentage(actualPercentage);
		
		
	}
	
	public void SetPercentage(float p)
	{
		if(p > 1)	
		{
			sprite1.color= new Color(0.8f, 0.0f, 0.0f, 0.4f);
        	sprite2.color = new Color(0.8f, 0.0f, 0.0f, 0.4f);
			depth1.transform.localPosition = Vector3.forward*20;
			depth2.transform.localPosition = Vector3.forward*20;
			depth1.transform.localEulerAngles = Vector3.zero;
			depth2.transform.localEulerAngles = Vector3.zero;
			return;
			
		}
		
		// From 0.99 up, the fill counts as full and nothing is rotated.
		if(p >=0.99f)
		{
			depth1.transform.localPosition = Vector3.forward*20;
			depth2.transform.localPosition = Vector3.forward*20;
			depth1.transform.localEulerAngles = Vector3.zero;
			depth2.transform.localEulerAngles = Vector3.zero;
             sprite1.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
        sprite2.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);

			
			return;
		}
		
		
		if(p >= 0.5f)
		{
			depth1.transform.localPosition = Vector3.forward*20;
			depth2.transform.localPosition = pos2;
			
			depth1.transform.localEulerAngles = Vector3.zero;
			
			// Example: p = 0.75 gives -90 degrees, and p = 0.5 gives 0.
			depth2.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180-360*p);
		
			sprite1.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
        sprite2.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
			
			return;
		}
		
        sprite1.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
        sprite2.color = new Color(0.0f, 0.8f, 0.0f, 0.4f);
		depth1.transform.localPosition = pos1;
		depth2.transform.localPosition = pos2;
		
		// Example: p = 0.25 rotates depth1 by -90 degrees.
		depth1.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -360*p);
		depth2.transform.localEulerAngles = Vector3.zero;
		
		
	
		
		// A direct call changes actualPercentage only at 0, so a tween after UpdateGreen starts
		// from 0.
		if(p==0)
			actualPercentage = p;
		
	} 
	
	public IEnumerator UpdateGreen() {

		float startTime = Time.time;
		float duration = 9.5f;
		float percentage = 1/duration;
		
		while((Time.time-startTime)*percentage < 1f)
		{
			SetPercentage((Time.time-startTime)*percentage);
			yield return null;
		}
		
		SetPercentage(0);
		
	}
	
	
	
}
