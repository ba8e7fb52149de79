// Stands in for the server's "NumbersService" custom code about challenges: the challenge model
// (two players, up to 3 rounds, each round a 4x4 board whose targets are sums of paths of
// adjacent tiles), the challenge list (gzip + base64 when CompressData is "true"), sending a
// challenge (to a player or to a random one), accepting, refusing, dismissing and hiding, and the
// lists of players to challenge (friends, recent opponents, Facebook friends, a search).
// GetRound, PlayRound, EndRound, QuitChallenge and the rest build on the public model below,
// kept in ServerState.Challenges, and answer a challenge with ChallengeJson.
//
// Statuses: Pending (sent, P1 has not answered), Running (accepted), Completed, Quitted, Refused
// (P1 said no: left out of every list). P0 is the challenger. A round is "Open" or "Closed"; a
// player's round data is the client's PlayerRoundData, {"Status": "NOT_PLAYED"} until played.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class ServerState
    {
        /// <summary>Challenge id -> challenge.</summary>
        public Dictionary<string, Challenge> Challenges = new Dictionary<string, Challenge>();

        /// <summary>The challenge, or 3004 "Challenge not found".</summary>
        public Challenge GetChallenge(string id)
        {
            Challenge c;
            if (id == null || !Challenges.TryGetValue(id, out c)) throw new ServerException(GameServer.ChallengeNotFound, "Challenge not found");
            return c;
        }

        /// <summary>The user's challenges, the latest change first.</summary>
        public IEnumerable<Challenge> ChallengesOf(string username)
        {
            return Challenges.Values.Where(c => c.Has(username)).OrderByDescending(c => c.Updated);
        }

        public bool InChallenge(string a, string b)
        {
            return Challenges.Values.Any(c => c.Open && c.Has(a) && c.Has(b));
        }
    }

    public class Challenge
    {
        public const string Pending = "Pending", Running = "Running", Completed = "Completed", Quitted = "Quitted", Refused = "Refused";

        public string Id = Guid.NewGuid().ToString("N"), Status = Pending, P0, P1;
        /// <summary>Username of the winner once over; null for a draw or while playing.</summary>
        public string Winner;
        public List<ChallengeRound> Rounds = new List<ChallengeRound>();
        public DateTime Created = DateTime.UtcNow, Updated = DateTime.UtcNow;
        /// <summary>Users who took it off their list (HideChallenges).</summary>
        public List<string> HiddenBy = new List<string>();
        /// <summary>The client's ChallengeClosedInformation once over.</summary>
        public JObject ClosedInformations;
        public float P0RatingDelta, P1RatingDelta;
        public int P0Monete, P1Monete;

        public bool Open { get { return Status == Pending || Status == Running; } }
        public bool Has(string u) { return Same(P0, u) || Same(P1, u); }
        public bool IsP0(string u) { return Same(P0, u); }
        public string Opponent(string u) { return IsP0(u) ? P1 : P0; }

        /// <summary>Appends the next round with a fresh board.</summary>
        public ChallengeRound AddRound(Random rnd)
        {
            var r = new ChallengeRound { Matrix = Board.Generate(rnd, Rounds.Count) };
            Rounds.Add(r);
            return r;
        }

        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
    }

    public class ChallengeRound
    {
        public Board Matrix;
        public string Status = "Open";
        public JObject P0Data = NotPlayed(), P1Data = NotPlayed();
        public string P0StartTime = "", P1StartTime = "";

        public static JObject NotPlayed() { return new JObject { ["Status"] = "NOT_PLAYED" }; }
    }

    /// <summary>The client's MatrixData: 16 tiles, target -> one path making it, the targets in order.</summary>
    public class Board
    {
        public const int Side = 4, MaxPath = 8, MinTarget = 10;
        /// <summary>Bonus codes as the client reads P.</summary>
        public const int DoppiaEspressione = 0, None = 1, DoppiaCasella = 2, TriplaCasella = 3;

        public List<Cell> G = new List<Cell>();
        public Dictionary<string, int[]> S = new Dictionary<string, int[]>();
        public List<int> F = new List<int>();

        /// <summary>Tiles side by side or one above the other: a path of them is a path on any board view.</summary>
        public static bool Adjacent(int a, int b)
        {
            int dr = Math.Abs(a / Side - b / Side), dc = Math.Abs(a % Side - b % Side);
            return dr + dc == 1;
        }

        /// <summary>
        /// Digits 1-9 once and 7 more drawn from two further copies of each (as the training boards);
        /// round 1 has 1-2 bonus tiles, round 2 has 3-4. Targets: every sum of at least MinTarget made
        /// by a path of 2 to MaxPath adjacent tiles, each with its shortest path; in rising blocks of
        /// ten, shuffled within the block.
        /// </summary>
        public static Board Generate(Random rnd, int roundIndex)
        {
            var numbers = Enumerable.Range(1, 9).ToList();
            var pool = numbers.Concat(numbers).ToList();
            while (numbers.Count < Side * Side)
            {
                int k = rnd.Next(pool.Count);
                numbers.Add(pool[k]);
                pool.RemoveAt(k);
            }
            numbers = numbers.OrderBy(n => rnd.Next()).ToList();
            var b = new Board();
            for (int i = 0; i < numbers.Count; i++)
                b.G.Add(new Cell { N = numbers[i], I = i, P = None });
            int bonuses = roundIndex == 0 ? 0 : roundIndex == 1 ? 1 + rnd.Next(2) : 3 + rnd.Next(2);
            foreach (var cell in b.G.OrderBy(c => rnd.Next()).Take(bonuses))
                cell.P = new[] { DoppiaEspressione, DoppiaCasella, TriplaCasella }[rnd.Next(3)];

            var paths = new Dictionary<int, int[]>();
            var path = new List<int>();
            for (int length = 2; length <= MaxPath; length++)
                for (int start = 0; start < b.G.Count; start++)
                {
                    path.Add(start);
                    Walk(b, path, length, paths);
                    path.Clear();
                }
            foreach (var p in paths.OrderBy(p => p.Key))
                b.S[p.Key.ToString()] = p.Value;
            b.F = paths.Keys.OrderBy(t => t / 10).ThenBy(t => rnd.Next()).ToList();
            return b;
        }

        static void Walk(Board b, List<int> path, int length, Dictionary<int, int[]> paths)
        {
            if (path.Count == length)
            {
                int sum = path.Sum(i => b.G[i].N);
                if (sum >= MinTarget && !paths.ContainsKey(sum)) paths[sum] = path.ToArray();
                return;
            }
            for (int next = 0; next < b.G.Count; next++)
                if (!path.Contains(next) && Adjacent(path[path.Count - 1], next))
                {
                    path.Add(next);
                    Walk(b, path, length, paths);
                    path.RemoveAt(path.Count - 1);
                }
        }
    }

    public class Cell { public int N, I, P; }

    public static partial class GameServer
    {
        public const int ChallengeNotFound = 3004, CannotChallengeYourself = 3001, AlreadyInChallenge = 3002,
            NoOpponentAvailable = 3003, NotAllowedOnChallenge = 3005;
        public const int SearchLimit = 50;

        static readonly Random rnd = new Random();

        static partial void AddMoreActions(Dictionary<string, Func<JObject, JToken>> a)
        {
            a["NumbersService/GetChallenges"] = req =>
            {
                var s = State; var me = s.Me(req);
                var list = new JArray(s.ChallengesOf(me.Username)
                    .Where(c => c.Status != Challenge.Refused && !c.HiddenBy.Contains(me.Username, StringComparer.OrdinalIgnoreCase))
                    .Select(c => ChallengeJson(c, me.Username, Str(req, "PruneMatrix") == "true", Str(req, "PruneMatches") == "true")));
                return Str(req, "CompressData") == "true" ? (JToken)Compress(list.ToString(Formatting.None)) : list;
            };
            a["NumbersService/SendChallenge"] = req =>
            {
                var s = State;
                return ChallengeJson(NewChallenge(s, s.Me(req), s.Get(Str(req, "ChallengedUsername"))), s.UserOfSession(req), false, false);
            };
            a["NumbersService/SendRandomChallenge"] = req =>
            {
                var s = State; var me = s.Me(req);
                var free = s.Users.Values.Where(u => u != me && !s.InChallenge(me.Username, u.Username)).ToList();
                if (free.Count == 0) throw new ServerException(NoOpponentAvailable, "No opponent available");
                return ChallengeJson(NewChallenge(s, me, free[rnd.Next(free.Count)]), me.Username, false, false);
            };
            a["NumbersService/AcceptChallenge"] = req => Answer(req, c => c.Status = Challenge.Running, false);
            a["NumbersService/RefuseChallenge"] = req => Answer(req, c => c.Status = Challenge.Refused, false);
            a["NumbersService/DismissChallenge"] = req => Answer(req, c => State.Challenges.Remove(c.Id), true);
            a["NumbersService/HideChallenges"] = req =>
            {
                var s = State; string me = s.UserOfSession(req);
                var ids = req["ChallengeId"] is JArray arr ? arr.Select(t => (string)t) : new[] { Str(req, "ChallengeId") };
                foreach (var c in ids.Where(id => id != null && s.Challenges.ContainsKey(id)).Select(id => s.Challenges[id]))
                    if (c.Has(me) && !c.HiddenBy.Contains(me)) c.HiddenBy.Add(me);
                return new JObject();
            };
            a["NumbersService/GetPlayWithFriendsUsers"] = req =>
            {
                var s = State; var me = s.Me(req);
                var friends = me.Friends.Select(s.Find).Where(u => u != null).ToList();
                return new JObject
                {
                    ["FriendsThatDontPlayNumbers"] = new JArray(),
                    ["FriendsThatPlayNumbersThatAreInAChallenge"] = Players(friends.Where(u => s.InChallenge(me.Username, u.Username)), "GiaSfidato"),
                    ["FriendsThatPlayNumbersThatAreNotInAChallenge"] = Players(friends.Where(u => !s.InChallenge(me.Username, u.Username)), "DaSfidare"),
                };
            };
            a["NumbersService/GetPlayWithRecentUsers"] = req =>
            {
                var s = State; var me = s.Me(req);
                var recent = s.ChallengesOf(me.Username).Select(c => s.Find(c.Opponent(me.Username))).Where(u => u != null).Distinct().ToList();
                return new JObject
                {
                    ["allRecentInAChallenge"] = Players(recent.Where(u => s.InChallenge(me.Username, u.Username)), "GiaSfidato"),
                    ["allRecentNotInAChallenge"] = Players(recent.Where(u => !s.InChallenge(me.Username, u.Username)), "DaSfidare"),
                };
            };
            a["NumbersService/GetPlayWithFacebookFriendsUsers"] = req =>
            {
                var s = State; var me = s.Me(req);
                var ids = s.FacebookFriendsOf(me);
                var users = ids.Select(s.ByFacebookId).Where(u => u != null && u != me).ToList();
                return new JObject
                {
                    ["FacebookFriendsThatAreNotCalnezaUsers"] = new JArray(ids.Where(id => s.ByFacebookId(id) == null).Select(id => new JObject
                    { ["Username"] = id, ["Facebook"] = ServerState.FacebookPicture(id), ["fft"] = "Facebook", ["taf"] = "DaInvitare" })),
                    ["FacebookFriendsThatAreCalnezaUsersThatDontPlayNumbers"] = new JArray(),
                    ["FacebookFriendsThatAreCalnezaUsersThatPlayNumbersThatAreInAChallenge"] = Players(users.Where(u => s.InChallenge(me.Username, u.Username)), "GiaSfidato"),
                    ["FacebookFriendsThatAreCalnezaUsersThatPlayNumbersThatAreNotInAChallenge"] = Players(users.Where(u => !s.InChallenge(me.Username, u.Username)), "DaSfidare"),
                };
            };
            a["NumbersService/GetChallengeableUsers"] = req =>
            {
                var s = State; var me = s.Me(req);
                string filter = (Str(req, "Filter") ?? "").Trim();
                var found = filter.Length == 0 ? new List<User>() : s.Users.Values
                    .Where(u => u != me && u.Username.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    .OrderBy(u => u.Username, StringComparer.OrdinalIgnoreCase).Take(SearchLimit).ToList();
                Func<User, JObject> plain = u => new JObject
                { ["Username"] = u.Username, ["Avatar"] = u.Avatar ?? ServerState.DefaultAvatar, ["challengeable"] = !s.InChallenge(me.Username, u.Username) };
                return new JObject
                {
                    ["ChalleangeableUserFound"] = new JArray(found.Where(u => !s.InChallenge(me.Username, u.Username)).Select(plain)),
                    ["NotChalleangeableUserFound"] = new JArray(found.Where(u => s.InChallenge(me.Username, u.Username)).Select(plain)),
                };
            };
        }

        /// <summary>A challenge as the client's ListaSfideFromMMLib reads it, seen by username me.
        /// pruneMatrix leaves the boards out (the client then sees a null G[0]); pruneMatches leaves
        /// out the paths and numbers found of each player's round data.</summary>
        public static JObject ChallengeJson(Challenge c, string me, bool pruneMatrix, bool pruneMatches)
        {
            var s = State;
            Func<JObject, JObject> data = d =>
            {
                var copy = (JObject)d.DeepClone();
                if (pruneMatches)
                    foreach (var k in new[] { "numeriTrovati", "cammminoConPiuPunti", "camminoMassimo" }) copy.Remove(k);
                return copy;
            };
            var j = new JObject
            {
                ["Status"] = c.Status,
                ["Id"] = c.Id,
                ["P0"] = c.P0,
                ["P1"] = c.P1,
                ["P0Avatar"] = s.Find(c.P0)?.Avatar ?? ServerState.DefaultAvatar,
                ["P1Avatar"] = s.Find(c.P1)?.Avatar ?? ServerState.DefaultAvatar,
                ["P0RatingDelta"] = c.P0RatingDelta.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ["P1RatingDelta"] = c.P1RatingDelta.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ["P0Monete"] = c.P0Monete.ToString(),
                ["P1Monete"] = c.P1Monete.ToString(),
                ["Rounds"] = new JArray(c.Rounds.Select(r =>
                {
                    var rj = new JObject
                    {
                        ["Status"] = r.Status,
                        ["P0Data"] = data(r.P0Data),
                        ["P1Data"] = data(r.P1Data),
                        ["P0StartTime"] = r.P0StartTime,
                        ["P1StartTime"] = r.P1StartTime,
                    };
                    if (!pruneMatrix) rj["Matrix"] = JObject.FromObject(r.Matrix);
                    return rj;
                })),
                ["Vinta"] = c.Winner != null && string.Equals(c.Winner, me, StringComparison.OrdinalIgnoreCase),
                ["Winner"] = new JObject { ["Username"] = c.Winner },
                ["monete"] = c.IsP0(me) ? c.P0Monete : c.P1Monete,
                ["updatedAt"] = c.Updated.ToString("o"),
            };
            if (c.ClosedInformations != null) j["ChallengeClosedInformations"] = c.ClosedInformations;
            return j;
        }

        /// <summary>Gzip of the UTF-8 text, in base64: the list's CompressData form.</summary>
        public static string Compress(string text)
        {
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gz.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>A new Pending challenge from me (P0) to other (P1) with its first round; each
        /// becomes the other's most recent opponent (App42 Recent_Challenged_User_Collection).</summary>
        static Challenge NewChallenge(ServerState s, User me, User other)
        {
            if (me == other) throw new ServerException(CannotChallengeYourself, "You cannot challenge yourself");
            if (s.InChallenge(me.Username, other.Username)) throw new ServerException(AlreadyInChallenge, "Already in a challenge with " + other.Username);
            var c = new Challenge { P0 = me.Username, P1 = other.Username };
            c.AddRound(rnd);
            s.Challenges[c.Id] = c;
            Recent(me.Username, other.Username);
            Recent(other.Username, me.Username);
            return c;
        }

        /// <summary>opponent null: only makes sure the user's document exists (from the account's creation on).</summary>
        static void Recent(string user, string opponent)
        {
            const string db = "TestDb", collection = "Recent_Challenged_User_Collection";
            var doc = App42Store.FindByKeyValue(db, collection, "Username", user).Select(JObject.Parse).FirstOrDefault();
            var recent = doc?["RecentArray"]?.ToObject<List<string>>() ?? new List<string>();
            if (opponent == null && doc != null) return;
            recent.RemoveAll(r => string.Equals(r, opponent, StringComparison.OrdinalIgnoreCase));
            if (opponent != null) recent.Insert(0, opponent);
            string json = new JObject { ["Username"] = user, ["RecentArray"] = new JArray(recent) }.ToString(Formatting.None);
            if (doc == null) App42Store.Insert(db, collection, json);
            else App42Store.UpdateByKeyValue(db, collection, "Username", user, json);
        }

        /// <summary>Accept and refuse are P1's on a Pending challenge, dismiss (withdraw) is P0's.</summary>
        static JToken Answer(JObject req, Action<Challenge> change, bool byChallenger)
        {
            var s = State; string me = s.UserOfSession(req);
            var c = s.GetChallenge(Str(req, "ChallengeId"));
            if (c.Status != Challenge.Pending || !c.Has(me) || c.IsP0(me) != byChallenger)
                throw new ServerException(NotAllowedOnChallenge, "Not allowed on this challenge");
            change(c);
            c.Updated = DateTime.UtcNow;
            return new JObject();
        }

        /// <summary>Rows of the "play with" lists: the client's FacebookFriendUser.</summary>
        static JArray Players(IEnumerable<User> users, string taf)
        {
            return new JArray(users.Select(u => new JObject
            {
                ["Username"] = u.Username,
                ["Facebook"] = u.FacebookId == null ? "" : ServerState.FacebookPicture(u.FacebookId),
                ["fft"] = "Facebook",
                ["taf"] = taf,
            }));
        }
    }
}
