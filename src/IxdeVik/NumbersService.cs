/*
 * Wraps game requests for challenges, rounds, statistics, purchases and avatars as SimpleJSON
 * requests for the service named "NumbersService". Each request is handed, with the caller's
 * callbacks, to MMLib.instance.RunRemoteCode. Each method builds a fresh parameter object with an
 * "Action" key and, in most cases, the session id, so no state passes between calls except the
 * shared service name. The send, random-send, dismiss, refuse, accept and quit challenge calls
 * first record an analytics event named "Sfida" through SpaceBoob.LogEvent, and ChangeAvatar
 * records one named "AvatarScelto". Flags and numbers are sent as strings, such as "true", "false"
 * or "5".
 */
using System;
using IxdeVik;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace IxdeVik {
    public class NumbersService
    {
        #region "SERVICE NAME"

        /// <summary>
        /// Target service for every request in this class; LeaderboardRatingService sends to the
        /// same name, and since the field is static and mutable, reassigning it affects all
        /// instances.
        /// </summary>
        private static string NUMBERS_SERVICE_NAME = "NumbersService";

        #endregion "SERVICE NAME"

        #region "Public methods"

        /// <summary>
        /// The filter string is forwarded as given under "Filter"; its allowed values are not
        /// checked here.
        /// </summary>
        public void GetChallengeableUsers(string sessionId, string filter, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetChallengeableUsers");
            parameters.Add("SessionId", sessionId);
            parameters.Add("Filter", filter);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// GetPlayWithFriendsUsers and GetPlayWithRecentUsers send only the action and the session
        /// id.
        /// </summary>
        public void GetPlayWithFriendsUsers(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetPlayWithFriendsUsers");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void GetPlayWithRecentUsers(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetPlayWithRecentUsers");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// "SearchAvatars" is always sent as the string "false" and cannot be changed by the
        /// caller.
        /// </summary>
        public void GetPlayWithFacebookFriendsUsers(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetPlayWithFacebookFriendsUsers");
            parameters.Add("SessionId", sessionId);
            parameters.Add("SearchAvatars", "false");

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Records the "Sfida" event before building the request, so the event is logged even when
        /// the request fails; the opponent is named by username.
        /// </summary>
        public void SendChallenge(string sessionId, string challengedUsername, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Sfida a utente inviata");
            SpaceBoob.LogEvent("Sfida", parameters);
            
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "SendChallenge");
            postParameters.Add("SessionId", sessionId);
            postParameters.Add("ChallengedUsername", challengedUsername);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        /// <summary>
        /// Names no opponent; the request carries only the action and the session id after the
        /// event is recorded.
        /// </summary>
        public void SendRandomChallenge(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Sfida random inviata");
            SpaceBoob.LogEvent("Sfida", parameters);
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "SendRandomChallenge");
            postParameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        /// <summary>
        /// Sends all three flags as the string "true" on every call; none of them can be turned off
        /// through this method.
        /// </summary>
        public void GetChallenges(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetChallenges");
            parameters.Add("SessionId", sessionId);
            parameters.Add("PruneMatrix", "true");
            parameters.Add("PruneMatches", "true");
            parameters.Add("CompressData", "true");
            // Logs the request without the session id, which stays out of the Unity log.
            UnityEngine.Debug.Log("GetChallenges PruneMatrix CompressData");
            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// DismissChallenge, RefuseChallenge, AcceptChallenge and QuitChallenge share one shape: a
        /// "Sfida" event with its own value, then the action, session id and challenge id.
        /// </summary>
        public void DismissChallenge(string sessionId, string challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Cancellata richiesta");
            SpaceBoob.LogEvent("Sfida", parameters);
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "DismissChallenge");
            postParameters.Add("SessionId", sessionId);
            postParameters.Add("ChallengeId", challengeId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        public void RefuseChallenge(string sessionId, string challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Sfida rifiutata");
            SpaceBoob.LogEvent("Sfida", parameters);
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "RefuseChallenge");
            postParameters.Add("SessionId", sessionId);
            postParameters.Add("ChallengeId", challengeId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        public void AcceptChallenge(string sessionId, string challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Sfida accettata");
            SpaceBoob.LogEvent("Sfida", parameters);
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "AcceptChallenge");
            postParameters.Add("SessionId", sessionId);
            postParameters.Add("ChallengeId", challengeId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        public void QuitChallenge(string sessionId, string challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("value", "Sfida abbandonata");
            SpaceBoob.LogEvent("Sfida", parameters);
            var postParameters = new SimpleJSON.JSONClass();
            postParameters.Add("Action", "QuitChallenge");
            postParameters.Add("SessionId", sessionId);
            postParameters.Add("ChallengeId", challengeId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, postParameters, successAction, errorAction);
        }

        /// <summary>
        /// Copies the ids in order into a JSON array sent under the singular key "ChallengeId"; an
        /// empty array sends an empty list, and a null array throws at the foreach before anything
        /// is sent.
        /// </summary>
        public void HideChallenges(string sessionId, string[] challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "HideChallenges");
            parameters.Add("SessionId", sessionId);
            SimpleJSON.JArray challengeIds = new SimpleJSON.JArray();
            foreach (string challengeIdMember in challengeId)
            {
                challengeIds.Add(challengeIdMember);
            }
            parameters.Add("ChallengeId", challengeIds);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// GetRound and PlayRound send the same fields and differ only in the "Action" value.
        /// </summary>
        public void GetRound(string sessionId, string challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetRound");
            parameters.Add("SessionId", sessionId);
            parameters.Add("ChallengeId", challengeId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void PlayRound(string sessionId, string challengeId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "PlayRound");
            parameters.Add("SessionId", sessionId);
            parameters.Add("ChallengeId", challengeId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// roundData is sent as one string under "RoundData"; any structure inside it is built by
        /// the caller.
        /// </summary>
        public void EndRound(string sessionId, string challengeId, string roundData, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "EndRound");
            parameters.Add("SessionId", sessionId);
            parameters.Add("ChallengeId", challengeId);
            parameters.Add("RoundData", roundData);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// The action sent is "SyncAchievements"; the achievement data is passed through as one
        /// string under "AchievementsData".
        /// </summary>
        public void SyncAchies(string sessionId, string AchievementsData, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "SyncAchievements");
            parameters.Add("SessionId", sessionId);
            parameters.Add("AchievementsData", AchievementsData);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Sends only the action and the session id; GetStatisticsForUsername below adds a
        /// username.
        /// </summary>
        public void GetStatistics(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetStatistics");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// The action sent is "GetUsernameProfile", naming a user by username alongside the
        /// caller's session id.
        /// </summary>
        public void GetStatisticsForUsername(string sessionId, string username, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetUsernameProfile");
            parameters.Add("SessionId", sessionId);
            parameters.Add("Username", username);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Sends only the action and the session id.
        /// </summary>
        public void GetBoughtItems(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "GetBoughtItems");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Sends the section name as given under "Section"; BuyAvatarPack below follows the same
        /// shape under "AvatarPack".
        /// </summary>
        public void BuySection(string sessionId, string section, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "BuySection");
            parameters.Add("Section", section);
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        public void BuyAvatarPack(string sessionId, string avatar, Action<JObject> successAction = null, Action<int, string> errorAction = null) {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "BuyAvatarPack");
            parameters.Add("AvatarPack", avatar);
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// The quantity travels as a string under "Value", together with the receipt string; both
        /// are forwarded unchanged.
        /// </summary>
        public void BuyMoney(string sessionId, string quantity, string receipt, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "BuyMoney");
            parameters.Add("Value", quantity);
            parameters.Add("Receipt", receipt);
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// "SkipChallengeUpdate" is always "true". The analytics value is "Facebook" when newAvatar
        /// contains "http" and the avatar name otherwise; for example, "cat" is logged as "cat". A
        /// null newAvatar throws at Contains, after the parameters are built but before the request
        /// is sent.
        /// </summary>
        public void ChangeAvatar(string sessionId, string newAvatar, Action<JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "ChangeAvatar");
            parameters.Add("SessionId", sessionId);
            parameters.Add("NewAvatar", newAvatar);
            parameters.Add("SkipChallengeUpdate", "true");

            Dictionary<string, string> eventparameters = new Dictionary<string, string>();
            eventparameters.Add("Value", (newAvatar.Contains("http") ? "Facebook" : newAvatar));
            SpaceBoob.LogEvent("AvatarScelto", eventparameters);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

        /// <summary>
        /// Sends the integer as text, so 5 becomes "5", with no session id; the action name
        /// "createMatrix" starts in lower case, unlike most others here.
        /// </summary>
        public void CreaMatrice(int i, Action<JObject> successAction = null, Action<int, string> errorAction = null) {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "createMatrix");
            parameters.Add("Number", i + string.Empty);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);
        }

    
        /// <summary>
        /// Sends the "VideoSeen" action with only the session id.
        /// </summary>
        public void VideoSeen(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null) {
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "VideoSeen");
            parameters.Add("SessionId", sessionId);

            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);    

        }

        /// <summary>
        /// Takes no session id from the caller, so every call sends the same request; the action
        /// name "pruneChallenges" starts in lower case.
        /// </summary>
        public void PruneChallenges(Action<JObject> successAction = null, Action<int, string> errorAction = null) { 
            var parameters = new SimpleJSON.JSONClass();
            parameters.Add("Action", "pruneChallenges");
            parameters.Add("SessionId", "YOUR_PRUNE_SESSION_KEY");
            
            MMLib.instance.RunRemoteCode(NUMBERS_SERVICE_NAME, parameters, successAction, errorAction);


        }

        #endregion "Public methods"
    }


}
