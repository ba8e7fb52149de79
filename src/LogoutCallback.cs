/*
 * An App42 callback for logout: on success or error it logs the result and reloads scene 0.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
public class LogoutCallback : App42CallBack {

	public void OnSuccess (object response)
	{
		Debug.Log (response.ToString ());
		Application.LoadLevel (0);
	}
	public void OnException (System.Exception ex)
	{
		Debug.Log (ex.ToString ());
		Application.LoadLevel (0);
	}
	
}
