/*
 * Handles sign-in, sign-up and account upkeep by building SimpleJSON requests for the service
 * named "LoginService" and passing them, with the caller's callbacks, to
 * MMLib.instance.RunRemoteCode. The sign-in and sign-up entry points, apart from
 * CreateNewUserUsingFacebookWithAccessToken, first record an analytics event named "Login" through
 * SpaceBoob.LogEvent. The Facebook path runs in two stages: CreateNewUserUsingFacebook subscribes
 * to FacebookManager events and starts a read-permission login through FacebookCombo. Only when
 * the session opens does it call one of the access-token methods. Every request whose "Action" is
 * "Login" carries the locale from GlobalManager.instance.languageCode and the fixed
 * "versionNumber" "1.3".
 */
using System;
using IxdeVik;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace IxdeVik
{
    public class LoginService
    {
        /// <summary>
        /// Target service for every request in this class; static and mutable, so reassigning it
        /// redirects all instances.
        /// </summary>
        private static string LOGIN_SERVICE_NAME = "LoginService";

        public LoginService() { }

        /// <summary>
        /// The analytics event is recorded before the request is built, so it is logged even when
        /// the remote call later fails; username and password go in the request body with
        /// "AccessMethod" "Plain".
        /// </summary>
        public void LoginUsingPlainUser(string username, string password, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Login Calneza");
            SpaceBoob.LogEvent("Login", parameters);

            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "Login");
            postParameters.Add("AccessMethod", "Plain");
            postParameters.Add("Username", username);
            postParameters.Add("Password", password);
            postParameters.Add("Locale", GlobalManager.instance.languageCode);
            postParameters.Add("versionNumber", "1.3");

            
            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        /// <summary>
        /// Sends the same request as LoginUsingPlainUser, with "Action" "Login" and "AccessMethod"
        /// "Plain", plus an "Email" field; on the client side only the analytics value differs.
        /// </summary>
        public void CreateNewPlainUser(string username, string password,string email, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Registrazione Calneza");
            SpaceBoob.LogEvent("Login", parameters);
            
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "Login");
            postParameters.Add("AccessMethod", "Plain");
            postParameters.Add("Username", username);
            postParameters.Add("Password", password);
            postParameters.Add("Email", email);
            postParameters.Add("Locale", GlobalManager.instance.languageCode);
            postParameters.Add("versionNumber", "1.3");

            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        /// <summary>
        /// Starts a Facebook read-permission login and finishes it later in FacebookManager event
        /// handlers; a null newUsername turns this into a sign-in, and any other value into a
        /// sign-up with that name.
        /// </summary>
        public void CreateNewUserUsingFacebook(string[] permissions, string newUsername, Action<JObject> successAction = null, Action<int, string> errorAction = null) {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Registrazione Facebook");
            SpaceBoob.LogEvent("Login", parameters);
            
            // Both handlers are declared as null first so each lambda can refer to the other when
            // unsubscribing; a lambda cannot use a local that is still being initialised by that
            // same lambda.
            Action fbSuccess = null;
            Action<Prime31.P31Error> fbFail = null;
            // Removing both handlers on the first event makes each call react to one outcome only,
            // and stops repeated calls from leaving old handlers that would send extra login
            // requests on a later session event.
            fbSuccess = () => {
            	FacebookManager.sessionOpenedEvent -= fbSuccess;
            	FacebookManager.loginFailedEvent -= fbFail;

                UnityEngine.Debug.Log("ACCESS TOKEN acquired");
                
                // The token is read from FacebookCombo here rather than taken from the event;
                // LoginUsingFacebook passes a null username and so always takes this sign-in
                // branch.
                if(newUsername == null){
                	LoginUsingFacebookWithAccessToken(FacebookCombo.getAccessToken(), successAction, errorAction);
                }else{
                	CreateNewUserUsingFacebookWithAccessToken(FacebookCombo.getAccessToken(), newUsername, successAction, errorAction);
                }
            };

            // The P31Error argument is ignored: the caller gets only code 598 with a fixed
            // message, and gets nothing when errorAction is null.
            fbFail = (Prime31.P31Error obj) => {
            	FacebookManager.sessionOpenedEvent -= fbSuccess;
            	FacebookManager.loginFailedEvent -= fbFail;

				if(errorAction != null){
					errorAction(598, "Unable to acquire Facebook AccessToken");
				}
            };

            // Subscribing before the login call means an event raised during
            // loginWithReadPermissions is still caught.
            FacebookManager.sessionOpenedEvent += fbSuccess;
            FacebookManager.loginFailedEvent += fbFail;

			FacebookCombo.loginWithReadPermissions(permissions);
		}

		/// <summary>
		/// Reuses the sign-up path with a null username, so one successful Facebook login records
		/// three events: "Login Facebook" here, "Registrazione Facebook" in
		/// CreateNewUserUsingFacebook, and "Autologin Facebook" once the token arrives.
		/// </summary>
		public void LoginUsingFacebook(string[] permissions, Action<JObject> successAction = null, Action<int, string> errorAction = null)
		{
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Login Facebook");
            SpaceBoob.LogEvent("Login", parameters);
            CreateNewUserUsingFacebook(permissions, null, successAction, errorAction);
		}


        /// <summary>
        /// Second stage of a Facebook sign-up, which can also be called directly with a token the
        /// caller already holds; unlike the sign-in variant below, it records no analytics event.
        /// </summary>
        public void CreateNewUserUsingFacebookWithAccessToken(string facebookAccessToken, string newUsername,Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "Login");
            postParameters.Add("AccessMethod", "Facebook");
            postParameters.Add("AccessToken", facebookAccessToken);
            postParameters.Add("Username", newUsername);
            postParameters.Add("Locale", GlobalManager.instance.languageCode);
            postParameters.Add("versionNumber", "1.3");
			
            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, postParameters, successAction, errorAction);
        }
		/// <summary>
		/// Sends the token without a "Username" field, which is the only difference in the request
		/// body from the sign-up variant above.
		/// </summary>
		public void LoginUsingFacebookWithAccessToken(string facebookAccessToken, Action<JObject> successAction = null, Action<int, string> errorAction = null)
		{
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Autologin Facebook");
            SpaceBoob.LogEvent("Login", parameters);

            var postParameters = new SimpleJSON.JSONClass();
			postParameters.Add("Action", "Login");
			postParameters.Add("AccessMethod", "Facebook");
            postParameters.Add("Locale", GlobalManager.instance.languageCode);
			postParameters.Add("AccessToken", facebookAccessToken);
			postParameters.Add("versionNumber", "1.3");

			MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, postParameters, successAction, errorAction);

		}



        /// <summary>
        /// DeleteUser and LogoutUser send only the action and the session id.
        /// </summary>
        public void DeleteUser(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "Delete");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void LogoutUser(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "Logout");
            parameters.Add("SessionId", sessionId);
            
            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// The signature takes the new password before the old one; each goes under its own key, so
        /// swapping arguments at a call site swaps the values sent.
        /// </summary>
        public void ChangePassword(string sessionId, string newPassword, string oldPassword, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "ChangePassword");
            parameters.Add("SessionId", sessionId);
            parameters.Add("NewPassword", newPassword);
            parameters.Add("OldPassword", oldPassword);

            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Takes no session id; the request carries only the action and the email.
        /// </summary>
        public void ResetPassword(string email, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "ResetPassword");
            parameters.Add("Email", email);

            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Identifies the user by "Username" rather than by a session id, and sends the Facebook
        /// access token alongside it.
        /// </summary>
        public void UpdateListaAmiciDiFacebook(string username, string accessToken, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "UpdateListaAmiciDiFacebook");
            parameters.Add("Username", username);
            parameters.Add("AccessToken", accessToken);

            MMLib.instance.RunRemoteCode(LOGIN_SERVICE_NAME, parameters, successAction, errorAction);
        }
    }
}
