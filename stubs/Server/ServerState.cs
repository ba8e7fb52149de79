// Stands in for the game server's database: users, sessions, Facebook tokens, friends and
// friend requests, receipts. Saved whole to server.json (see GameServer). A later file of this
// folder adds challenges, rounds, statistics and ratings as more fields of this partial class.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class ServerState
    {
        public const string DefaultAvatar = "base_RGBA32$base_1";
        public const string BasePack = "base_RGBA32";
        public const int StartCredits = 200, AchievementCount = 36;
        public const float DefaultRating = 1500f;

        public Dictionary<string, User> Users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        /// <summary>SessionId -> username.</summary>
        public Dictionary<string, string> Sessions = new Dictionary<string, string>();
        /// <summary>Facebook access token -> Facebook id (the stand-in's "Graph API").</summary>
        public Dictionary<string, string> FacebookTokens = new Dictionary<string, string>();
        /// <summary>Store receipts already credited by BuyMoney.</summary>
        public HashSet<string> UsedReceipts = new HashSet<string>();

        /// <summary>The username behind req["SessionId"]; 1401 "Invalid session" when none.</summary>
        public string UserOfSession(JObject req)
        {
            string sid = (string)req["SessionId"], name;
            if (sid == null || !Sessions.TryGetValue(sid, out name) || !Users.ContainsKey(name))
                throw new ServerException(GameServer.InvalidSession, "Invalid session");
            return Users[name].Username;
        }

        public User Me(JObject req) { return Users[UserOfSession(req)]; }

        /// <summary>The user, or 2000 "User not found".</summary>
        public User Get(string username)
        {
            User u;
            if (username == null || !Users.TryGetValue(username, out u))
                throw new ServerException(2000, "User not found");
            return u;
        }

        public User Find(string username)
        {
            User u;
            return username != null && Users.TryGetValue(username, out u) ? u : null;
        }

        public User ByFacebookId(string facebookId)
        {
            return facebookId == null ? null : Users.Values.FirstOrDefault(u => u.FacebookId == facebookId);
        }

        public User ByEmail(string email)
        {
            return email == null ? null : Users.Values.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Facebook ids of the friends of u on Facebook: the setting GameServer.FacebookFriends
        /// (GAME_FACEBOOK_FRIENDS, a comma list) when given, else every other Facebook-linked user.</summary>
        public List<string> FacebookFriendsOf(User u)
        {
            if (u.FacebookId == null) return new List<string>();
            var list = GameServer.FacebookFriends ?? Users.Values.Where(o => o.FacebookId != null).Select(o => o.FacebookId);
            return list.Where(id => id != u.FacebookId).Distinct().ToList();
        }

        public static string FacebookPicture(string facebookId)
        {
            return "https://graph.facebook.com/" + facebookId + "/picture?width=156&height=156";
        }

        public string NewSession(User u)
        {
            string sid = Guid.NewGuid().ToString("N");
            Sessions[sid] = u.Username;
            return sid;
        }
    }

    public class User
    {
        public string Username, Password, Email, FacebookId, Locale;
        public string Avatar = ServerState.DefaultAvatar;
        public int Credits = ServerState.StartCredits;
        public float Rating = ServerState.DefaultRating;
        /// <summary>Set by ResetPassword: the next login answers ChangePassword=true.</summary>
        public bool MustChangePassword;
        public List<string> Sections = new List<string>();
        public List<string> AvatarPacks = new List<string> { ServerState.BasePack };
        /// <summary>Indexed by achievement id (0-35), as the client's list.</summary>
        public List<AchievementProgress> Achievements =
            Enumerable.Range(0, ServerState.AchievementCount).Select(i => new AchievementProgress { id = i }).ToList();
        public List<string> Friends = new List<string>();
        /// <summary>Friend requests received and not yet answered.</summary>
        public List<FriendRequest> FriendRequests = new List<FriendRequest>();
        public DateTime Created = DateTime.UtcNow;
    }

    public class AchievementProgress { public int id, perc; }

    public class FriendRequest { public string Username, Message; public DateTime Date = DateTime.UtcNow; }
}
