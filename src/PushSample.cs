/*
 * Registers the Android device for push notifications through a native plugin. Awake publishes the
 * component as a static instance. Initialize keeps it across scene loads, renames its GameObject
 * to the configured name and registers it. Registration takes the current Unity activity, creates
 * the plugin, and passes it keys, project number, user, session and callback names. The plugin
 * calls back by object name: StoreDeviceId saves the token with the user, and Success keeps
 * incoming message text.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using System;
using IxdeVik;

public class PushSample : MonoBehaviour {
    
    public static PushSample instance;
    AndroidJavaObject pushService = null;
    AndroidJavaObject playerActivityContext= null;
    Constants constants = new Constants();
    string message  ="TEST MESSAGE";

    void Awake() {
        instance = this;
    }

    public void Initialize()
    {
        GameObject.DontDestroyOnLoad(transform.gameObject);
        // The plugin is given this name for its callbacks, so the rename must come before
        // registration.
        gameObject.name = constants.gameObjectName;
        Debug.Log("BEFORE PUSH REGISTRATION");
        RegisterForPush();
    }


    public void StoreDeviceId(string deviceId)
    {
        // The session id is set before the token is stored, using the session and user held by
        // GlobalManager.
        MMLib.instance.pushNotificationService.SetSessionId(GlobalManager.instance.sessionId);
        MMLib.instance.pushNotificationService.StoreDeviceToken(GlobalManager.instance.username, deviceId, "Android", new PushCallBack());
    }

    void RegisterForPush() {
        
        try
        {
            Debug.Log("RegisterForPush");

            object[] projectno = {constants.projectNo};
            object[] Key = {constants.apiKey, constants.secretKey};
            object[] user = {GlobalManager.instance.username};
            // Passes the callback method names and the object name that the plugin uses to reach
            // this component.
            object[] callback = {constants.callBackMethod, constants.gameObjectName, "StoreDeviceId"};
            object[] sessionId = { GlobalManager.instance.sessionId };

		
            // Only the first successful creation builds the plugin. Later calls just log the
            // existing one.
            if (pushService == null)
            {
                // The using blocks dispose only the Java class handles. The activity and the
                // plugin object stay in fields.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    using (AndroidJavaClass pushServiceClass = new AndroidJavaClass("com.mixelweb.funb3rs.android.pushservice.App42PushService"))
                    {
                        if (pushServiceClass != null)
                        {
                            pushService = pushServiceClass.CallStatic<AndroidJavaObject>("instance", playerActivityContext);
                            Debug.Log("intialize");
                            pushService.Call("intialize", Key);
                            Debug.Log("setProjectNo");
                            pushService.Call("setProjectNo", projectno);
                            Debug.Log("setCurrentUser");
                            pushService.Call("setCurrentUser", user);
                            Debug.Log("setSessionId");
                            pushService.Call("setSessionId", sessionId);
                            Debug.Log("registerForNotification");
                            pushService.Call("registerForNotification", callback);
                            Debug.Log("registrato");
                        }
                        else
                        {
                            Debug.Log("plugin null");
                        }
                    }
                }
            }
            else
            {
                Debug.Log("not_null" + pushService);
            }
        }
        catch (Exception ex)
        {
            // If the failure happens before the plugin is assigned, pushService stays null and a
            // later call tries again.
            Debug.Log("EXC::::" + ex.ToString());
        }
	}
	
	
	/// <summary>
	/// A null value is ignored. Each non-null message replaces the previous one.
	/// </summary>
	public void Success(string val) {
        Debug.Log("callback");
        if (val != null)
        {
            Debug.Log("Push Message is Here: " + val);
            message = val;
        }
    }
	
}
