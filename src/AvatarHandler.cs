/*
 * Looks up the avatar URL for one username and broadcasts it, with a target GameObject name,
 * through the static AvatarFetched event. AvatarHandler.Init reads a per-user timestamp from
 * PlayerPrefs. If more than 6 hours have passed, or the username is the local player's, it queries
 * the App42 storage collection by Username with an AvatarCallback, which caches the URL and
 * timestamp under per-user keys and raises the event. Otherwise it raises the event straight from
 * the cached URL and destroys its own GameObject. Either way, a coroutine started first destroys
 * the handler 6 to 8 seconds later, whether or not a reply arrived.
 */
using System;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;

public class AvatarCallback : App42CallBack
{
	/// <summary>
	/// Subscribers receive (avatar URL, GameObject name); the name is passed through untouched so a
	/// listener can tell which object the URL belongs to.
	/// </summary>
	public static event Action<string,string> AvatarFetched;
	private string gameobjectName;
	private string username;
	public AvatarCallback(string gameobjectNameArg,string username){
		this.gameobjectName = gameobjectNameArg;
		this.username = username;
	}
	
	public void OnSuccess(object response)
	{
		Storage s = (Storage)response;
		IList<Storage.JSONDocument> jsonDocList = s.GetJsonDocList();
		
		// Every matching document is handled, so duplicate documents for one username fire the
		// event once each and the cache keeps the last URL; an empty list raises nothing and
		// leaves the cache as it was.
		for (int i = 0; i < jsonDocList.Count; i++) {
			Dictionary<string,object> data = JsonConvert.DeserializeObject<Dictionary<string,object>>(jsonDocList[i].GetJsonDoc());
			PlayerPrefs.SetString("AVATAR_CACHED_URL_"+username,data["AvatarUrl"].ToString());
			// Written in the local culture's default format, which Init reads back with
			// DateTime.Parse.
			PlayerPrefs.SetString("LAST_AVATAR_UPDATE_"+username,DateTime.Now.ToString());
			if(AvatarFetched != null) AvatarFetched(data["AvatarUrl"].ToString(),gameobjectName);
		}
	}
	
	/// <summary>
	/// Lets the cached path in Init raise the event, which only this class can invoke.
	/// </summary>
	public static void ForcedAvatarFetched(string avat, string goName){
		if(AvatarFetched != null) AvatarFetched(avat,goName);
	}

	/// <summary>
	/// A failure raises no event; the handler still removes itself through its PrepareToDie timer.
	/// </summary>
	public void OnException (Exception e)
	{

	}
}

public class AvatarHandler : MonoBehaviour {

	
	public void Init(string gameobjectName, string username)
	{
		// Started before either branch so the object is removed even if the query never calls
		// back.
		StartCoroutine(PrepareToDie());
		
		string DB_NAME = "TestDb";
		string COLLECTION_NAME_CHAT = "UserData";
		string KEY = "Username";
		string VALUE_CHAT = username;
		
		
		// A missing timestamp defaults to 1 Jan 1970, so the first request for a username always
		// goes to the server.
		DateTime lastUpdateDateTime = DateTime.Parse(PlayerPrefs.GetString("LAST_AVATAR_UPDATE_"+username,new DateTime(1970,1,1).ToString()));
		TimeSpan timePassed = DateTime.Now.Subtract(lastUpdateDateTime);
		
		// Example: an update 7 hours ago gives TotalHours 7 > 6 and a fetch; one 2 hours ago uses
		// the cache, unless the username is the local player's, which is always fetched.
		if(timePassed.TotalHours > 6 || username == GlobalManager.instance.username){
			Query q1 = QueryBuilder.Build(KEY, VALUE_CHAT, Operator.EQUALS);
			try
			{    
				IxdeVik.MMLib.instance.storageService.SetSessionId(GlobalManager.instance.sessionId);
				IxdeVik.MMLib.instance.storageService.FindDocumentsByQuery(DB_NAME, COLLECTION_NAME_CHAT, q1, 
				                                                                    new AvatarCallback(gameobjectName,username)
				                                                                    );
			}
			catch (App42Exception){}
		}else{
			AvatarCallback.ForcedAvatarFetched(PlayerPrefs.GetString("AVATAR_CACHED_URL_"+username),gameobjectName);
			Destroy(gameObject);
		}
	}
	
	void OnDestroy() {
		StopAllCoroutines();
	}
	
	IEnumerator PrepareToDie(){
		// Lifetime is 6 to 8 seconds: 5 plus a random 1 to 3.
		yield return new WaitForSeconds(5f + UnityEngine.Random.Range(1f,3f));
		Destroy(gameObject);
	}
}
