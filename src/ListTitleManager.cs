/*
 * Runs one coroutine per FollowGameObject in ancoratiInAlto. Each frame it copies that header's
 * toFollow y and caps it at the header's maxY. Initialize starts them, by itself when autoStart is
 * set; later enables restart them, and disables end them through stop.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ListTitleManager : MonoBehaviour {
	public List<FollowGameObject> ancoratiInAlto;
	
	public bool autoStart;
	private bool alreadyInitialized;
	public bool stop;
	// Use this for initialization
	void Start ()
	{
		if(autoStart)
			Initialize();
	}
	
	public void Initialize()
	{
		stop = false;
		foreach(FollowGameObject go in ancoratiInAlto)
		{
			// Headers added through Follow after this loop get no coroutine until the next
			// OnEnable.
			StartCoroutine(GestioneFollow(go));
		}
		alreadyInitialized = true;
	}
	
	void OnEnable(){
		if(alreadyInitialized)
		{
			stop = false;
			foreach(FollowGameObject go in ancoratiInAlto)
			{
				StartCoroutine(GestioneFollow(go));
			}
		}
	}
	void OnDisable(){
		stop = true;
	}
	
	private IEnumerator GestioneFollow(FollowGameObject go)
	{
		while (!stop) {
			try{
				go.transform.position = new Vector3(go.transform.position.x,go.toFollow.transform.position.y, go.transform.position.z);
				if(go.transform.position.y > go.maxY)
					go.transform.position = new Vector3(go.transform.position.x,go.maxY, go.transform.position.z);
			}catch(MissingReferenceException)
			{
				// A destroyed header or target raises this, which ends only that header's
				// coroutine.
				yield break;
			}
			yield return null;
		}
	}
	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
