// Stands in for the server's "LoginService" custom code: plain and Facebook login, registration,
// Facebook friends update, password change and reset (the mail is printed), logout, delete.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static partial class GameServer
    {
        static void AddLoginActions(Dictionary<string, Func<JObject, JToken>> a)
        {
            a["LoginService/Login"] = Login;
            a["LoginService/UpdateListaAmiciDiFacebook"] = req =>
            {
                // The client retries this without limit: it always succeeds.
                var s = State; string fb;
                var u = s.Find(Str(req, "Username"));
                if (u != null && s.FacebookTokens.TryGetValue(Str(req, "AccessToken") ?? "", out fb) && fb == u.FacebookId)
                    return new JObject { ["FacebookFriends"] = new JArray(s.FacebookFriendsOf(u)) };
                return new JObject();
            };
            a["LoginService/ChangePassword"] = req =>
            {
                var u = State.Me(req);
                if (u.Password == null || u.Password != Str(req, "OldPassword")) throw new ServerException(2002, "Wrong password");
                if (string.IsNullOrEmpty(Str(req, "NewPassword"))) throw new ServerException(0, "Password not valid");
                u.Password = Str(req, "NewPassword");
                u.MustChangePassword = false;
                return new JObject();
            };
            a["LoginService/ResetPassword"] = req =>
            {
                var u = State.ByEmail(Str(req, "Email"));
                if (u == null) throw new ServerException(2000, "No user with this email");
                const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
                var rnd = new Random();
                u.Password = new string(Enumerable.Range(0, 8).Select(i => chars[rnd.Next(chars.Length)]).ToArray());
                u.MustChangePassword = true;
                Console.WriteLine("[mail to " + u.Email + "] " + u.Username + ", your new password: " + u.Password);
                return new JObject();
            };
            a["LoginService/Logout"] = req =>
            {
                State.UserOfSession(req);
                State.Sessions.Remove(Str(req, "SessionId"));
                return new JObject();
            };
            a["LoginService/Delete"] = req =>
            {
                var s = State; var u = s.Me(req);
                s.Users.Remove(u.Username);
                foreach (var sid in s.Sessions.Where(p => p.Value.Equals(u.Username, StringComparison.OrdinalIgnoreCase)).Select(p => p.Key).ToList())
                    s.Sessions.Remove(sid);
                foreach (var o in s.Users.Values)
                {
                    o.Friends.RemoveAll(f => f.Equals(u.Username, StringComparison.OrdinalIgnoreCase));
                    o.FriendRequests.RemoveAll(r => r.Username.Equals(u.Username, StringComparison.OrdinalIgnoreCase));
                }
                return new JObject();
            };
        }

        /// <summary>Action "Login": AccessMethod Plain (with Email: registration) or Facebook (with
        /// Username: registration linked to the token's Facebook id).</summary>
        static JToken Login(JObject req)
        {
            var s = State;
            if (Str(req, "versionNumber") != Version) throw new ServerException(9000, "App outdated");
            string name = Str(req, "Username");
            if (Str(req, "AccessMethod") == "Facebook")
            {
                string fb;
                if (!s.FacebookTokens.TryGetValue(Str(req, "AccessToken") ?? "", out fb))
                    throw new ServerException(601, "Invalid Facebook access token");
                var linked = s.ByFacebookId(fb);
                if (name == null)
                {
                    if (linked == null) throw new ServerException(608, "Facebook user not registered");
                    return LoginAnswer(s, linked, req);
                }
                CheckName(name);
                if (linked != null) throw new ServerException(611, "This Facebook account is already registered");
                if (s.Find(name) != null) throw new ServerException(2001, "Username already exists");
                var nu = new User { Username = name, FacebookId = fb };
                s.Users[name] = nu;
                Recent(name, null);
                return LoginAnswer(s, nu, req);
            }
            if (Str(req, "AccessMethod") != "Plain") throw new ServerException(UnknownAction, "Unknown AccessMethod");
            string email = Str(req, "Email"), password = Str(req, "Password");
            if (req["Email"] != null)
            {
                CheckName(name);
                if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) throw new ServerException(0, "Email not valid");
                if (s.Find(name) != null) throw new ServerException(2001, "Username already exists");
                if (s.ByEmail(email) != null) throw new ServerException(2005, "Email already in use");
                s.Users[name] = new User { Username = name, Password = password ?? "", Email = email, Locale = Str(req, "Locale") };
                Recent(name, null);
                Console.WriteLine("[mail to " + email + "] welcome to the game, " + name);
                return new JObject();
            }
            if (name == null || !Regex.IsMatch(name, "^[A-Za-z0-9]+$")) throw new ServerException(612, "Username must be alphanumeric");
            var u = s.Get(name);
            if (u.Password == null || u.Password != password) throw new ServerException(2002, "Username/Password did not match");
            return LoginAnswer(s, u, req);
        }

        /// <summary>612 not alphanumeric (A-Z, 0-9), 613 not 4 to 10 characters.</summary>
        static void CheckName(string name)
        {
            if (name == null || !Regex.IsMatch(name, "^[A-Za-z0-9]*$")) throw new ServerException(612, "Username must be alphanumeric");
            if (name.Length < 4 || name.Length > 10) throw new ServerException(613, "Username must have 4 to 10 characters");
        }

        static JObject LoginAnswer(ServerState s, User u, JObject req)
        {
            if (Str(req, "Locale") != null) u.Locale = Str(req, "Locale");
            string token = Str(req, "AccessToken") ?? (u.FacebookId == null ? null : s.FacebookTokens.FirstOrDefault(t => t.Value == u.FacebookId).Key) ?? "";
            return new JObject
            {
                ["SessionId"] = s.NewSession(u),
                ["Username"] = u.Username,
                ["AccessToken"] = token,
                ["Achievements"] = JArray.FromObject(u.Achievements),
                ["Avatar"] = u.Avatar ?? ServerState.DefaultAvatar,
                ["Credits"] = u.Credits,
                ["FacebookId"] = u.FacebookId ?? "",
                ["ChangePassword"] = u.MustChangePassword,
            };
        }
    }
}
