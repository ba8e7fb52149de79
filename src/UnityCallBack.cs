/*
 * Logs App42 push-notification results to the App42 console. OnSuccess casts the response to
 * PushNotification, which throws InvalidCastException for any other type, and OnException logs the
 * exception text.
 */
using System;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;

public class UnityCallBack: App42CallBack
{
	public UnityCallBack(){
	}

	public void OnSuccess(Object response)
	{
		PushNotification push = (PushNotification)response;
		App42Log.Console("UserName is " + push.GetUserName());
		App42Log.Console("Type is " + push.GetType());
		App42Log.Console("DeviceToken is " + push.GetDeviceToken());
	}
	
	public void OnException(Exception e)
	{
		App42Log.Console("Exception : " + e);
	}
}
