/*
 * Builds one request per friend operation and hands it to MMLib.instance.RunRemoteCode under the
 * service name "FriendsService". Each public method fills a fresh SimpleJSON.JSONClass with an
 * "Action" key naming the operation, the caller's session id and any extra fields. It then passes
 * the caller's success and error callbacks through unchanged. No state is kept between calls apart
 * from the shared service name, so the methods can be called in any order, and since they return
 * void, results reach the caller only through the callbacks.
 */
using System;
using IxdeVik;
using Newtonsoft.Json.Linq;

namespace IxdeVik
{
    public class FriendsService
    {
        #region "SERVICE NAME"

        /// <summary>
        /// Sent as the target service with every request built in this class; it is static and not
        /// readonly, so reassigning it affects every instance.
        /// </summary>
        private static string FRIENDS_SERVICE_NAME = "FriendsService";

        #endregion "SERVICE NAME"

        #region "Public methods"

        /// <summary>
        /// The friend is named by username under "FriendUsername" and the message travels alongside
        /// it; both callbacks default to null and are passed through as null when omitted.
        /// </summary>
        public void SendFriendRequest(string sessionId, string friendName, string message, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "SendFriendRequest");
            parameters.Add("FriendUsername", friendName);
            parameters.Add("Message", message);
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(FRIENDS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void GetFriendRequest(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetFriendRequest");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(FRIENDS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// AcceptFriendRequest and RejectFriendRequest send the same three fields and differ only
        /// in the "Action" value.
        /// </summary>
        public void AcceptFriendRequest(string sessionId, string friendName, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "AcceptFriendRequest");
            parameters.Add("FriendUsername", friendName);
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(FRIENDS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void RejectFriendRequest(string sessionId, string friendName, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "RejectFriendRequest");
            parameters.Add("FriendUsername", friendName);
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(FRIENDS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Needs only the session id; GetFacebookFriends below has the same shape with a different
        /// "Action" value.
        /// </summary>
        public void GetAllFriends(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetAllFriends");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(FRIENDS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void GetFacebookFriends(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetFacebookFriends");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(FRIENDS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        #endregion "Public methods"
    }
}
