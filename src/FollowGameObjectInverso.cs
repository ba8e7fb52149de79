/*
 * Each frame, sets the object's y to toFollow's y, clamped between minY and maxY, in a coroutine
 * that Follow starts. OnDisable ends the loop, and OnEnable restarts it only if Follow has already
 * run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class FollowGameObjectInverso : MonoBehaviour {
	
	public GameObject toFollow;
	public float zOffset;
	public bool autoMinY;
	public float inspectorMaxY;
	public float offset;
	private float _minY;
	private float _maxY;
	public FollowGameObject next;
	public float minY {
		get { return _minY; } 
		set { _minY = value; }
	}
	public float maxY {
		// The stored value is lowered by 30 when read, so a maxY of 500 clamps at 470.
		get { return _maxY-30; } 
		set { _maxY = value; }
	}
	/// <summary>
	/// The flag is static, so setting it false ends the loop of every instance on its next frame.
	/// </summary>
	public static bool follow = true;
	private bool alreadyInitialized;
	private bool stop;
	
	// Use this for initialization
	void Start () {
		// Without autoMinY, minY stays 0 unless other code sets it.
		if(autoMinY)
			minY = inspectorMaxY;
	}
	public void Follow(){
		StartCoroutine(FollowIterator());
		alreadyInitialized = true;
	}
	IEnumerator FollowIterator()
	{
		while (!stop&&follow) {
			transform.position = new Vector3(transform.position.x,toFollow.transform.position.y, transform.position.z);
			if(transform.position.y < minY)
				transform.position = new Vector3(transform.position.x,minY, transform.position.z);
			else if(transform.position.y > maxY)
				transform.position = new Vector3(transform.position.x,maxY, transform.position.z);
			yield return null;
		}
	}
	void OnEnable(){
		if(alreadyInitialized)
		{
			stop = false;
			Follow();
		}
	}
	void OnDisable(){
		stop = true;
	}
	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
