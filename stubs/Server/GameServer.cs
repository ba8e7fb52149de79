// Stands in for the game's server code, run on App42 as custom code behind the services
// "LoginService", "NumbersService" and "FriendsService" (leaderboard included, it is a
// NumbersService action). The App42 replacement calls Handle(service, requestJson).
//
// Adding actions: every action is a Func<JObject request, JToken payload> in GameServer.Actions,
// keyed "Service/Action" (e.g. "NumbersService/GetChallenges"); Handle answers
// {"Success": payload} or lets a ServerException through. Another file of this folder adds its
// actions by implementing, once, in `public static partial class GameServer`:
//     static partial void AddMoreActions(Dictionary<string, Func<JObject, JToken>> actions)
// (called by the static constructor after the actions here), or simply by writing into
// GameServer.Actions before the call. Its data goes into new fields of `public partial class
// ServerState` (GameServer.State; helpers UserOfSession(req), Me(req), Get(name)); every public
// field is saved. A key not in Actions fails with UnknownAction.
//
// State: Application.persistentDataPath/server.json, loaded on the first request (again if that
// folder changes, as between tests) and saved after each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static partial class GameServer
    {
        public const int UnknownAction = 1400, InvalidSession = 1401, NotEnoughMoney = 902;
        public const string Version = "1.3";

        public static readonly Dictionary<string, Func<JObject, JToken>> Actions = new Dictionary<string, Func<JObject, JToken>>();

        /// <summary>Facebook ids every Facebook user has as Facebook friends; null: the setting
        /// GAME_FACEBOOK_FRIENDS (comma list), unset: every other Facebook-linked user.</summary>
        public static string[] FacebookFriends = Split(Environment.GetEnvironmentVariable("GAME_FACEBOOK_FRIENDS"));

        static readonly object gate = new object();
        static ServerState state;
        static string statePath;

        static GameServer()
        {
            AddLoginActions(Actions);
            AddNumbersActions(Actions);
            AddFriendsActions(Actions);
            AddMoreActions(Actions);
        }

        static partial void AddMoreActions(Dictionary<string, Func<JObject, JToken>> actions);

        /// <summary>Handles one custom-code request; returns the success JSON text or throws ServerException.</summary>
        public static string Handle(string service, string requestJson)
        {
            lock (gate)
            {
                JObject req;
                try { req = JObject.Parse(string.IsNullOrEmpty(requestJson) ? "{}" : requestJson); }
                catch (JsonException) { throw new ServerException(UnknownAction, "Malformed request"); }
                string key = service + "/" + (string)req["Action"];
                Func<JObject, JToken> action;
                if (!Actions.TryGetValue(key, out action)) throw new ServerException(UnknownAction, "Unknown action " + key);
                try
                {
                    return new JObject { ["Success"] = action(req) ?? new JObject() }.ToString(Formatting.None);
                }
                finally { Save(); }
            }
        }

        /// <summary>The state of the folder Application.persistentDataPath now names.</summary>
        public static ServerState State
        {
            get
            {
                lock (gate)
                {
                    string path = Path.Combine(UnityEngine.Application.persistentDataPath, "server.json");
                    if (state == null || path != statePath)
                    {
                        statePath = path;
                        state = File.Exists(path) ? JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(path), Settings) : new ServerState();
                        state.Users = new Dictionary<string, User>(state.Users, StringComparer.OrdinalIgnoreCase);
                    }
                    return state;
                }
            }
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented,
        };

        public static void Save()
        {
            lock (gate)
            {
                if (state == null) return;
                Directory.CreateDirectory(Path.GetDirectoryName(statePath));
                File.WriteAllText(statePath + ".tmp", JsonConvert.SerializeObject(state, Settings));
                File.Move(statePath + ".tmp", statePath, true);
            }
        }

        /// <summary>The Facebook stand-in's sign-in: a token for the Facebook identity (its Facebook
        /// id), the same one each time, known to Login with AccessMethod Facebook.</summary>
        public static string IssueFacebookToken(string identity)
        {
            lock (gate)
            {
                var s = State;
                string token = s.FacebookTokens.FirstOrDefault(t => t.Value == identity).Key;
                if (token == null) s.FacebookTokens[token = "fbtoken-" + Guid.NewGuid().ToString("N")] = identity;
                Save();
                return token;
            }
        }

        static string[] Split(string list)
        {
            return string.IsNullOrWhiteSpace(list) ? null
                : list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        static string Str(JObject req, string key) { return (string)req[key]; }
    }

    /// <summary>A server-side failure: reaches the client as {"trace":{"message":..,"appErrorCode":..}}.</summary>
    public class ServerException : Exception
    {
        public int AppErrorCode;

        public ServerException(int code, string message) : base(message)
        {
            AppErrorCode = code;
        }
    }
}
