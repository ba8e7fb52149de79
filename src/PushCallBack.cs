/*
 * Receives results from the push-service SDK and only logs them. An instance is passed when the
 * device token is stored.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp;
using System;

public class PushCallBack : App42CallBack
{
    private string  gameobjectName  = null;
    public static event Action<string, string> AvatarFetched;

    public  void OnSuccess(object response) {
        Debug.Log("ON SUCCESS PUSH CALLBACK: " + response.ToString());
    }

    public  void OnException(Exception e) {
        Debug.Log("ON EXCEPTION PUSH CALLBACK: " + e.ToString());
    }
}
