/*
 * Loads the player's UserValute record from storage replies into GlobalManager and raises
 * MessaggiUpdated with the message count. On an error, the exception message is parsed as App42
 * error JSON. A 404 means no record exists yet, so a default record is inserted with another
 * ValuteCallback. Any other error retries the lookup by username.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using IxdeVik;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class ValuteCallback : App42CallBack {

    public static event Action<int> MessaggiUpdated;
	public void OnSuccess(object response)
	{
        Debug.Log(response);
		Storage s = (Storage)response;
		
		// Only the first document of the reply is used.
		GlobalManager.instance.userValute = JsonConvert.DeserializeObject<UserValute>(s.GetJsonDocList()[0].jsonDoc);
	    if (MessaggiUpdated != null) MessaggiUpdated(GlobalManager.instance.userValute.messaggi);
    }
	
	public void OnException(Exception ex)
	{
        Debug.Log(ex);
        ChatSectionFSM.App42ErrorJSON j = null;
        // A message that is not JSON leaves j null, so the error goes to the retry branch.
        try { j = JsonConvert.DeserializeObject<ChatSectionFSM.App42ErrorJSON>(ex.Message); } catch (JsonException) { }
		if(j != null && j.httpErrorCode == "404"){
            UserValute userValute = new UserValute(GlobalManager.instance.username);
			
            MMLib.instance.storageService.InsertJSONDocument(
                "TestDb",
                "Valute_Collection",
              JsonConvert.SerializeObject(userValute), new ValuteCallback());
		}else{
			// Any other error asks again after a 2-second pause.
			GlobalManager.instance.StartCoroutine(Riprova());
		}
	}

	System.Collections.IEnumerator Riprova()
	{
		yield return new WaitForSeconds(2f);
		IxdeVik.MMLib.instance.storageService.FindDocumentByKeyValue(
			"TestDb",
			"Valute_Collection",
			"Username",
			GlobalManager.instance.username,
			new ValuteCallback());
	}

}
