/*
 * Demo IMGUI screen for MMLib logins. Start configures the library, and each OnGUI pass draws the
 * status, the last response and the text fields. Its buttons start a plain login, a plain user
 * creation or a Facebook login through MMLib.instance.loginService, and both outcomes are written
 * into lastResponse.
 */
using IxdeVik;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class LoginExample : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Must run before the first OnGUI reads MMLib.instance, which otherwise logs an error and
		// returns null.
		MMLib.Configure(API_KEY, SECRET_KEY);
	}
	
	void OnGUI()
	{
		// Every control drawn below is disabled while MMLib reports a request in flight.
		GUI.enabled = !MMLib.instance.IsWorking;

		scroll = GUILayout.BeginScrollView(scroll);

		GUILayout.Box(string.Format("MMLIB STATUS: {0}", MMLib.instance.IsWorking ? "working" : "idle"));

		if(!MMLib.instance.IsWorking)
		{
			// The last result is hidden while a request is running.
			GUILayout.Box(lastResponse);
		}

		//Username
		GUILayout.Label("Username");
		plainUserName = GUILayout.TextField(plainUserName);

		//Password
		GUILayout.Label("Password");
		plainUserPassword = GUILayout.TextField(plainUserPassword);

		//Plain login

		if(GUILayout.Button("Plain Login"))
		{
			MMLib.instance.loginService.LoginUsingPlainUser(plainUserName,
				plainUserPassword,
				HandleSuccess,
				HandleException);
		}


		//Username
		GUILayout.Label("Username");
		// These fields edit the same name and password values as the login section above.
		plainUserName = GUILayout.TextField(plainUserName);

		//Password
		GUILayout.Label("Password");
		plainUserPassword = GUILayout.TextField(plainUserPassword);

		//email
		GUILayout.Label("email");
		plainUserEmail = GUILayout.TextField(plainUserEmail);
		
		//Plain user creation
		
		if(GUILayout.Button("Plain Login"))
		{
			// This second button calls CreateNewPlainUser, which also takes the email field.
			MMLib.instance.loginService.CreateNewPlainUser(plainUserName,
			                                               plainUserPassword,
			                                               plainUserEmail,
			                                               HandleSuccess,
			                                               HandleException);
		}


		//Facebook login
		if(GUILayout.Button("Facebook Login"))
		{
			// Passes an empty string array.
			MMLib.instance.loginService.LoginUsingFacebook(new string[0] {},
				HandleSuccess,
				HandleException);
		}

		GUILayout.EndScrollView();

	}

	private void HandleSuccess(object response)
	{
		lastResponse = string.Format("Success: {0}", response);
	}

	/// <summary>
	/// Shows the numeric code and the details on separate lines.
	/// </summary>
	private void HandleException(int errorCode, string details)
	{
		lastResponse = string.Format("App error code {0}\n{1}", errorCode, details);
	}

	private const string API_KEY = "YOUR_APP42_API_KEY";
	private const string SECRET_KEY = "YOUR_APP42_SECRET_KEY";

	private Vector2 scroll;
	private string lastResponse;

	public string plainUserName = "test1";
	public string plainUserPassword = "test1";
	public string plainUserEmail = "test.user@example.com";
	public string facebookAccessToken = "YOUR_FACEBOOK_ACCESS_TOKEN";
}
