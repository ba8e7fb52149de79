/*
 * On a failed call, inserts a document holding only the current username into the Utenti_Loggati
 * collection. Success does nothing.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using IxdeVik;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class SimpleLoginTracker {
    public string Username;
}
public class UtentiLoggatiCallback : App42CallBack 
{

	public void OnSuccess(object response)
	{
	}
	
	/// <summary>
	/// Every exception leads to the insert, whatever its cause.
	/// </summary>
	public void OnException(Exception ex)
	{
        SimpleLoginTracker tracker = new SimpleLoginTracker();
        tracker.Username = GlobalManager.instance.username;
		
        MMLib.instance.storageService.InsertJSONDocument(
            "TestDb",
            "Utenti_Loggati",
            JsonConvert.SerializeObject(tracker), new GenericCallBack());
	}

}
