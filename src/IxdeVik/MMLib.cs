/*
 * Wraps an App42 backend. Configure stores the API and secret keys in static fields, and the first
 * read of instance uses them to build the single MMLib, its App42 service objects and the service
 * helpers exposed as fields. RunRemoteCode runs one named custom code call at a time and passes
 * itself as the App42 callback. It keeps the caller's success and error delegates in fields until
 * OnSuccess or OnException uses them. IsWorking is true from the call until its callback, so
 * callers can tell whether a new call would be dropped.
 */
using System;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json;
using SimpleJSON;
using UnityEngine;
using Action = System.Action;

namespace IxdeVik
{
    /// <summary>
    /// Class that rappresents the IxdeVik backend.
    /// It is accessible via a singleton object.
    /// To access the singleton, you should call MMLib.instance.
    /// The class provides access to the services that can be used to interact
    /// with the server side.
    /// </summary>
    public class MMLib : App42CallBack
    {
        public static bool inizialized { get; private set; }

        /// <summary>
        /// Only the first call takes effect; later calls log an error and keep the first keys.
        /// App42 debug logging is switched off here.
        /// </summary>
        public static void Configure(string app42ApiKey, string app42ApiSecretKey, string app42AdminKey = null)
        {
            if(apiKey != null || secretKey != null)
            {
                Debug.LogError("MMLib Singleton is already configured");
                return;
            }

            App42Log.SetDebug(false);

            apiKey = app42ApiKey;
            secretKey = app42ApiSecretKey;
            inizialized = true;
        }

        /// <summary>
        /// Get the singleton instance, FYI, the setter doesn't work
        /// </summary>
        public static MMLib instance
        {
            get
            {
                // Built lazily on first access. Until Configure has run, every read logs an error
                // and returns null, so callers must configure first.
                if(_instance == null)
                {
                    if(apiKey == null || secretKey == null)
                    {
                        Debug.LogError("MMLib not configured, call Configure first");
                        return null;
                    }

                    _instance = new MMLib(apiKey, secretKey);
                }

                return _instance;
            }

            private set {}
        }
        /// <summary>
        /// Returns true if a remote operations is in progress
        /// </summary>
        public bool IsWorking { get; private set; }

        /// <summary>
        /// These helpers are created with each MMLib, before the constructor body runs.
        /// </summary>
        public readonly LoginService loginService = new LoginService();
        public readonly FriendsService friendsService = new FriendsService();
        public readonly NumbersService numbersService = new NumbersService();

        public readonly FacebookClient facebookClient = new FacebookClient();

        public readonly LeaderboardRatingService leaderboardService = new LeaderboardRatingService();
    
        private static string apiKey = null;
        private static string secretKey;

        private static MMLib _instance;
        private Action<Newtonsoft.Json.Linq.JObject> g_successAction;
        private Action<int, string> g_errorAction;

        private readonly ServiceAPI serviceApi;

        private readonly com.shephertz.app42.paas.sdk.csharp.customcode.CustomCodeService customCodeService;
        public com.shephertz.app42.paas.sdk.csharp.storage.StorageService storageService;
        public com.shephertz.app42.paas.sdk.csharp.message.QueueService queueService;
        public com.shephertz.app42.paas.sdk.csharp.pushNotification.PushNotificationService pushNotificationService;

        /// <summary>
        /// Private so that instances come only from the instance getter. The custom code and push
        /// services come from a ServiceAPI, while the storage and queue services are built directly
        /// from the same keys.
        /// </summary>
        private MMLib(string app42ApiKey, string app42ApiSecretKey)
        {
            serviceApi = new ServiceAPI(app42ApiKey, app42ApiSecretKey);
            customCodeService = serviceApi.BuildCustomCodeService();
            pushNotificationService = serviceApi.BuildPushNotificationService();
            storageService = new com.shephertz.app42.paas.sdk.csharp.storage.StorageService(app42ApiKey, app42ApiSecretKey);
            queueService = new com.shephertz.app42.paas.sdk.csharp.message.QueueService(app42ApiKey, app42ApiSecretKey);
        }

        internal void RegisterToPushNotifications(string username, string deviceToken, string deviceType, UnityCallBack unityCallback)
        {
            PushSample.instance.Initialize();
        }

        internal void RunRemoteCode(string name, JSONClass jsonBody, Action<Newtonsoft.Json.Linq.JObject> successAction, Action<int, string> errorAction)
        {
            // A call made while another is in flight returns at once, and neither of its delegates
            // is ever called.
            if(IsWorking)
                return;

            IsWorking = true;

            // Only one pair of delegates is held at a time, which is why a second concurrent call
            // has to be refused.
            this.g_successAction = successAction;
            this.g_errorAction = errorAction;
            
            customCodeService.RunJavaCode(name, jsonBody, this);
        }

        public void OnSuccess(object response)
        {
            // The response text is parsed with Json.NET into a JObject before the state is reset.
            var jsonResponse = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(response.ToString());
            var action = g_successAction;

            // The delegates and IsWorking are cleared before the callback runs, so the callback
            // itself may start another RunRemoteCode.
            g_successAction = null;
            g_errorAction = null;

            IsWorking = false;

            if(action != null)
                action(jsonResponse);
        }

        public void OnException(Exception ex)
        {
            string message = string.Empty;
            int errorCode = -1;

            try
            {
                // The error details are read as JSON from the exception message, from a trace
                // object holding message and appErrorCode.
                var traceObj = SimpleJSON.JObject.Parse(ex.Message)["trace"].AsObject;

                message = (string)traceObj["message"];
                errorCode = traceObj["appErrorCode"].AsInt;
            }

            catch(NullReferenceException)
            {
                // If reading the trace fields throws a NullReferenceException, the error is
                // reported as code 9999 with a no-connection message. Only this exception type is
                // caught here.
                message = "No internet connection";
                errorCode = 9999;
            }

            var action = g_errorAction;

            // Follows the same reset order as OnSuccess: state is cleared before the error
            // delegate runs.
            g_successAction = null;
            g_errorAction = null;

            IsWorking = false;

            if(action != null)
                action(errorCode, message);
        }
    }
}
