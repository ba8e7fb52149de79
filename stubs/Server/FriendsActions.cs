// Stands in for the server's "FriendsService" custom code: friend requests (send, list, accept,
// reject) and the friend lists (the game's friends, the Facebook friends who play).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static partial class GameServer
    {
        static void AddFriendsActions(Dictionary<string, Func<JObject, JToken>> a)
        {
            a["FriendsService/SendFriendRequest"] = req =>
            {
                var s = State; var me = s.Me(req); var to = s.Get(Str(req, "FriendUsername"));
                if (to == me) throw new ServerException(2010, "You cannot befriend yourself");
                if (IsFriend(me, to)) throw new ServerException(2011, "Already friends");
                if (me.FriendRequests.Any(r => Same(r.Username, to.Username))) return Befriend(me, to);   // crossed requests
                if (!to.FriendRequests.Any(r => Same(r.Username, me.Username)))
                    to.FriendRequests.Add(new FriendRequest { Username = me.Username, Message = Str(req, "Message") });
                return new JObject();
            };
            a["FriendsService/GetFriendRequest"] = req => new JObject
            {
                ["Pending"] = new JArray(State.Me(req).FriendRequests.Select(r => Entry(State.Find(r.Username), r.Username)))
            };
            a["FriendsService/AcceptFriendRequest"] = req =>
            {
                var s = State; var me = s.Me(req);
                var from = s.Get(TakeRequest(me, Str(req, "FriendUsername")));
                return Befriend(me, from);
            };
            a["FriendsService/RejectFriendRequest"] = req =>
            {
                TakeRequest(State.Me(req), Str(req, "FriendUsername"));
                return new JObject();
            };
            a["FriendsService/GetAllFriends"] = req => new JObject
            {
                ["Friends"] = new JArray(State.Me(req).Friends.Select(f => Entry(State.Find(f), f)))
            };
            a["FriendsService/GetFacebookFriends"] = req =>
            {
                var s = State;
                return new JObject
                {
                    ["FacebookFriends"] = new JArray(s.FacebookFriendsOf(s.Me(req)).Select(s.ByFacebookId).Where(u => u != null)
                        .Select(u => new JObject { ["Username"] = u.Username, ["Avatar"] = u.Avatar, ["FacebookId"] = u.FacebookId }))
                };
            };
        }

        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        static bool IsFriend(User a, User b) { return a.Friends.Any(f => Same(f, b.Username)); }

        static JObject Entry(User u, string name)
        {
            return new JObject { ["Username"] = u?.Username ?? name, ["Avatar"] = u?.Avatar ?? ServerState.DefaultAvatar };
        }

        /// <summary>Removes the request from that user; 2012 when there is none.</summary>
        static string TakeRequest(User me, string from)
        {
            var r = me.FriendRequests.FirstOrDefault(x => Same(x.Username, from));
            if (r == null) throw new ServerException(2012, "No friend request from " + from);
            me.FriendRequests.Remove(r);
            return r.Username;
        }

        static JObject Befriend(User a, User b)
        {
            a.FriendRequests.RemoveAll(r => Same(r.Username, b.Username));
            b.FriendRequests.RemoveAll(r => Same(r.Username, a.Username));
            if (!IsFriend(a, b)) a.Friends.Add(b.Username);
            if (!IsFriend(b, a)) b.Friends.Add(a.Username);
            return new JObject();
        }
    }
}
