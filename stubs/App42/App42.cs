// Stand-in for the App42 SDK core (com.shephertz.app42.paas.sdk.csharp): the callback interface,
// the exception, the log, the service base, ServiceAPI and the custom-code service, which hands
// each request to the server stand-in (Server.GameServer). Every call answers exactly once, on a
// later frame, never inside the call.
using System;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception ex);
    }

    /// <summary>An App42 failure. Message is JSON (see App42Service.Error and CustomCodeService).</summary>
    public class App42Exception : Exception
    {
        public int HttpErrorCode { get; private set; }
        public int AppErrorCode { get; private set; }

        public App42Exception(string message, int httpErrorCode = 0, int appErrorCode = 0) : base(message)
        {
            HttpErrorCode = httpErrorCode;
            AppErrorCode = appErrorCode;
        }
    }

    public static class App42Log
    {
        static bool debug;
        public static void SetDebug(bool isDebug) { debug = isDebug; }
        public static void Console(string msg) { if (debug) UnityEngine.Debug.Log(msg); }
    }

    public class App42Service
    {
        /// <summary>
        /// For tests and the host: while true every App42 call fails as with no network, with a
        /// Message that is JSON without "trace" (so MMLib reports 9999 "No internet connection").
        /// </summary>
        public static bool Offline;

        protected string apiKey, secretKey, sessionId;

        public App42Service() { }
        public App42Service(string apiKey, string secretKey) { this.apiKey = apiKey; this.secretKey = secretKey; }

        public void SetSessionId(string sessionId) { this.sessionId = sessionId; }

        /// <summary>
        /// Runs work on a later frame and answers callBack exactly once: OnSuccess(result), or
        /// OnException when work throws an App42Exception.
        /// </summary>
        internal static void Answer(App42CallBack callBack, Func<object> work)
        {
            UnityEngine.Engine.Later(() =>
            {
                object result = null;
                Exception error = null;
                try
                {
                    if (Offline) throw NoConnection();
                    result = work();
                }
                catch (App42Exception e) { error = e; }
                if (callBack == null) return;
                if (error != null) callBack.OnException(error);
                else callBack.OnSuccess(result);
            });
        }

        /// <summary>The flat App42 fault: {"httpErrorCode":"404","appErrorCode":2601,"message":..,"details":..}.</summary>
        internal static App42Exception Error(int httpErrorCode, int appErrorCode, string message, string details)
        {
            var j = new JObject
            {
                ["httpErrorCode"] = httpErrorCode.ToString(),
                ["appErrorCode"] = appErrorCode,
                ["message"] = message,
                ["details"] = details
            };
            return new App42Exception(j.ToString(Newtonsoft.Json.Formatting.None), httpErrorCode, appErrorCode);
        }

        internal static App42Exception NoConnection()
        {
            return Error(0, 0, "No network connection", "The App42 server could not be reached.");
        }
    }

    public class ServiceAPI
    {
        readonly string apiKey, secretKey;

        public ServiceAPI(string apiKey, string secretKey) { this.apiKey = apiKey; this.secretKey = secretKey; }

        public customcode.CustomCodeService BuildCustomCodeService() { return new customcode.CustomCodeService(apiKey, secretKey); }

        public pushNotification.PushNotificationService BuildPushNotificationService()
        {
            return new pushNotification.PushNotificationService(apiKey, secretKey);
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.customcode
{
    public class CustomCodeService : App42Service
    {
        public CustomCodeService(string apiKey, string secretKey) : base(apiKey, secretKey) { }

        /// <summary>
        /// Sends body to Server.GameServer.Handle(name, json). Success: OnSuccess(the answer JSON
        /// text). A Server.ServerException: OnException with Message
        /// {"trace":{"message":..,"appErrorCode":..}}.
        /// </summary>
        public void RunJavaCode(string name, SimpleJSON.JSONClass jsonBody, App42CallBack callBack)
        {
            string request = jsonBody == null ? "{}" : jsonBody.ToString();
            Answer(callBack, () =>
            {
                try
                {
                    return Server.GameServer.Handle(name, request);
                }
                catch (Server.ServerException e)
                {
                    throw Trace(e.AppErrorCode, e.Message);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("Server stand-in failed on " + name + " " + request + ": " + e);
                    throw Trace(1500, "Internal Server Error");
                }
            });
        }

        static App42Exception Trace(int appErrorCode, string message)
        {
            var j = new JObject { ["trace"] = new JObject { ["message"] = message, ["appErrorCode"] = appErrorCode } };
            return new App42Exception(j.ToString(Newtonsoft.Json.Formatting.None), 400, appErrorCode);
        }
    }
}
