/*
 * Polls an App42 queue named username + "_GENERAL_NOTIFY" and keeps its pending messages, plus the
 * newest date per payload username, in static fields. Start waits 5 seconds, then waits frame by
 * frame until MMLib is initialized and a username is set, before the first request. QueueCallback
 * handles each reply and calls CercaNotifiche again after success or failure, so another request
 * follows about 5 seconds after every reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using com.shephertz.app42.paas.sdk.csharp;
using Queue = com.shephertz.app42.paas.sdk.csharp.message.Queue;
using Message = com.shephertz.app42.paas.sdk.csharp.message.Queue.Message;

public class PollingNotifiche : MonoBehaviour { 
    public static List<Message> notifiche;
    public static PollingNotifiche instance;
    void Awake(){
        instance = this;
    }
	IEnumerator Start () {     
       yield return new WaitForSeconds(5);
        while(!IxdeVik.MMLib.inizialized){
            yield return 0;
        }
        while(string.IsNullOrEmpty(GlobalManager.instance.username)){
            yield return 0;
        }
        notifiche = new List<Message>();
        notificheDate = new Dictionary<string, System.DateTime>();
        CercaNotifiche();
    }


    //usato dal codice esterno alla classe
    public static Dictionary<string, System.DateTime> notificheDate;
    /// <summary>
    /// Runs the coroutine on the scene instance, so it works from static callers such as
    /// QueueCallback but needs Awake to have run.
    /// </summary>
    public static void CercaNotifiche () {
        instance.StartCoroutine (instance.CercaNotificheIterator ());  
    }

    public IEnumerator CercaNotificheIterator () {
        yield return new WaitForSeconds(5);
        
        // The reply arrives in a new QueueCallback rather than in this coroutine, which ends right
        // after the request.
        IxdeVik.MMLib.instance.queueService.PendingMessages(GlobalManager.instance.username + "_GENERAL_NOTIFY", new QueueCallback());
    }

    /// <summary>
    /// Each stored message whose payload deserializes to the given username is requested by its
    /// correlationId on the same queue, with long.MaxValue as the timeout argument; replies are
    /// only logged by GenericCallBack.
    /// </summary>
    public static void CancellaNotificheDiUtente(string utente){
        foreach (var item in notifiche) {
            var correlationId = item.correlationId;
        
            if(JsonConvert.DeserializeObject<UserEData>(item.payLoad).username == utente)
                IxdeVik.MMLib.instance.queueService.ReceiveMessageByCorrelationId( GlobalManager.instance.username + "_GENERAL_NOTIFY", long.MaxValue, correlationId, new GenericCallBack());
        }
    }

    /// <summary>
    /// Same as CancellaNotificheDiUtente but for every stored message, whatever its sender.
    /// </summary>
    public void CancellaNotifiche () {
        foreach (var item in notifiche) {
            var correlationId = item.correlationId;
        
            IxdeVik.MMLib.instance.queueService.ReceiveMessageByCorrelationId( GlobalManager.instance.username + "_GENERAL_NOTIFY", long.MaxValue, correlationId, new GenericCallBack());
        }
    }
}

//metodo generico di risposta, lo si lascia perché comunque ritornerà qualcosa
//anche se non è un json
public class GenericCallBack : App42CallBack {
    public void OnSuccess( object response ){
        Debug.Log(response);
    }
    public void OnException(Exception ex){
        Debug.Log(ex);
    }
}

public class QueueCallback : App42CallBack{
	public QueueCallback() {
		
	}		
    
	public void OnSuccess(object response)
	{            
        Queue queueObj = (Queue)response;
        // Both collections are replaced, not appended to, so they mirror the latest reply.
        PollingNotifiche.notifiche = new List<Message>();
        PollingNotifiche.notificheDate = new Dictionary<string, System.DateTime>();
        foreach(Message message in queueObj.messageList)
        {
            Debug.Log (message.payLoad);
            PollingNotifiche.notifiche.Add(message);
            //dovrebbe produrre solo quella più recente per ogni utente
            UserEData data = JsonConvert.DeserializeObject<UserEData>(message.payLoad);
            // Keeps the newest date per username: a later dateTime replaces the stored one, an
            // earlier or equal one is ignored, and a new username is added; e.g. dates 10:00 then
            // 09:00 for one user leave 10:00.
            if(PollingNotifiche.notificheDate.ContainsKey(data.username) && System.DateTime.Parse(data.dateTime) > PollingNotifiche.notificheDate[data.username]){
                PollingNotifiche.notificheDate[data.username] = System.DateTime.Parse(data.dateTime);
            }else if(!PollingNotifiche.notificheDate.ContainsKey(data.username)){
                PollingNotifiche.notificheDate.Add(data.username, System.DateTime.Parse(data.dateTime));
            }
        }
        // bollinoRosso is scaled to one on any successful reply, even one with an empty
        // messageList; the null check covers times when no MenuPrincipaleManager exists.
        if(MenuPrincipaleManager.instance != null){
            MenuPrincipaleManager.instance.bollinoRosso.transform.localScale = Vector3.one;
        }

        PollingNotifiche.CercaNotifiche();
        
    }

    public void OnException(System.Exception ex){
        // The exception message is read as App42 error JSON. A 404 hides the badge, and any other
        // code, or a message that is not error JSON, leaves it unchanged.
        ChatSectionFSM.App42ErrorJSON errore = null;
        try { errore = JsonConvert.DeserializeObject<ChatSectionFSM.App42ErrorJSON>(ex.Message); } catch (JsonException) { }
        switch (errore != null ? errore.httpErrorCode : null) {
            case "404":                    
                if(MenuPrincipaleManager.instance != null)
                    MenuPrincipaleManager.instance.bollinoRosso.transform.localScale = Vector3.zero;
                break;                
            default:
                break;
        }
        

        // After any failure the collections are emptied before polling restarts.
        PollingNotifiche.notifiche = new List<Message>();
        PollingNotifiche.notificheDate = new Dictionary<string, System.DateTime>();

        PollingNotifiche.CercaNotifiche();
    }
}
