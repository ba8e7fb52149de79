// Stands in for the server's "NumbersService" custom code that plays a challenge (the model is in
// ChallengeActions.cs): GetRound, PlayRound (the last round, while the player's data there is
// NOT_PLAYED), EndRound (stores the player's round data; a round closes when both have played and
// the next one is added; after the third the challenge is Completed), QuitChallenge (the
// opponent wins) and SyncAchievements (AchievementReward coins for each achievement that first
// reaches 100). At the end: the winner by total points (none on a draw), Elo rating changes,
// coins (points / 10, and WinCoins to the winner), message credits (MessagesPerRound for each
// round won) added to the player's UserValute in App42 storage (Valute_Collection, created with
// the client's defaults when missing), and the client's ChallengeClosedInformation. Plugged in
// by writing into GameServer.Actions when the module loads.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static partial class GameServer
    {
        public const int InvalidRoundData = 3006;
        public const int RoundsPerChallenge = 3, WinCoins = 50, AchievementReward = 50, MessagesPerRound = 5;
        public const float EloK = 32f;

#pragma warning disable CA2255 // a module initializer is the hook GameServer.cs leaves ("before the call")
        [ModuleInitializer]
        internal static void AddRoundActions()
        {
            Actions["NumbersService/GetRound"] = req =>
            {
                string me = State.UserOfSession(req);
                return ChallengeJson(MyChallenge(req, me), me, false, false);
            };
            Actions["NumbersService/PlayRound"] = req =>
            {
                string me = State.UserOfSession(req);
                var c = MyChallenge(req, me);
                var r = Playable(c, me);
                if (c.IsP0(me)) r.P0StartTime = DateTime.UtcNow.ToString("o");
                else r.P1StartTime = DateTime.UtcNow.ToString("o");
                return ChallengeJson(c, me, false, false);
            };
            Actions["NumbersService/EndRound"] = req =>
            {
                string me = State.UserOfSession(req);
                var c = MyChallenge(req, me);
                var r = Playable(c, me);
                JObject data;
                try { data = JObject.Parse(Str(req, "RoundData") ?? ""); }
                catch (JsonException) { throw new ServerException(InvalidRoundData, "Round data not valid"); }
                // check is the client's punteggio x giuste.
                if ((string)data["Status"] != "Played" || (string)data["idSfida"] != c.Id
                    || (int?)data["check"] != (int?)data["punteggio"] * (int?)data["giuste"])
                    throw new ServerException(InvalidRoundData, "Round data not valid");
                if (c.IsP0(me)) r.P0Data = data;
                else r.P1Data = data;
                if (Played(r.P0Data) && Played(r.P1Data))
                {
                    r.Status = "Closed";
                    if (c.Rounds.Count < RoundsPerChallenge) c.AddRound(rnd);
                    else Complete(State, c);
                }
                c.Updated = DateTime.UtcNow;
                return ChallengeJson(c, me, false, false);
            };
            Actions["NumbersService/QuitChallenge"] = req =>
            {
                string me = State.UserOfSession(req);
                var c = MyChallenge(req, me);
                if (!c.Open) throw new ServerException(NotAllowedOnChallenge, "Not allowed on this challenge");
                c.Status = Challenge.Quitted;
                c.Winner = c.Opponent(me);
                c.Updated = DateTime.UtcNow;
                return new JObject();
            };
            Actions["NumbersService/SyncAchievements"] = req =>
            {
                var u = State.Me(req);
                // A percentage only grows: the server's own progress is kept when the client's is older.
                foreach (var a in JArray.Parse(Str(req, "AchievementsData") ?? "[]").OfType<JObject>())
                {
                    int id = (int?)a["id"] ?? -1;
                    if (id < 0 || id >= u.Achievements.Count) continue;
                    // The unlocked popup's reward (REWARD_ACHI), once: when the achievement first reaches 100.
                    int perc = Math.Max(u.Achievements[id].perc, Math.Min(100, (int?)a["perc"] ?? 0));
                    if (perc == 100 && u.Achievements[id].perc < 100) u.Credits += AchievementReward;
                    u.Achievements[id].perc = perc;
                }
                return new JObject();
            };
        }

        static Challenge MyChallenge(JObject req, string me)
        {
            var c = State.GetChallenge(Str(req, "ChallengeId"));
            if (!c.Has(me)) throw new ServerException(NotAllowedOnChallenge, "Not allowed on this challenge");
            return c;
        }

        /// <summary>The running challenge's last round, when me has not played it yet.</summary>
        static ChallengeRound Playable(Challenge c, string me)
        {
            var r = c.Rounds.LastOrDefault();
            if (c.Status != Challenge.Running || r == null || Played(c.IsP0(me) ? r.P0Data : r.P1Data))
                throw new ServerException(NotAllowedOnChallenge, "This round can't be played now");
            return r;
        }

        static bool Played(JObject d) { return (string)d["Status"] == "Played"; }

        static int Sum(Challenge c, bool p0, Func<JObject, int> f) { return c.Rounds.Sum(r => f(p0 ? r.P0Data : r.P1Data)); }

        static int Max(Challenge c, bool p0, string key) { return c.Rounds.Max(r => (int?)(p0 ? r.P0Data : r.P1Data)[key] ?? 0); }

        /// <summary>Closes the challenge after its last round: winner, ratings, coins, message credits, closing information.</summary>
        static void Complete(ServerState s, Challenge c)
        {
            int t0 = Sum(c, true, d => (int?)d["punteggio"] ?? 0), t1 = Sum(c, false, d => (int?)d["punteggio"] ?? 0);
            c.Status = Challenge.Completed;
            c.Winner = t0 > t1 ? c.P0 : t1 > t0 ? c.P1 : null;
            User u0 = s.Find(c.P0), u1 = s.Find(c.P1);
            float r0 = u0?.Rating ?? ServerState.DefaultRating, r1 = u1?.Rating ?? ServerState.DefaultRating;
            float expected0 = 1f / (1f + (float)Math.Pow(10, (r1 - r0) / 400f));
            c.P0RatingDelta = (float)Math.Round(EloK * ((t0 > t1 ? 1f : t0 == t1 ? 0.5f : 0f) - expected0), 1);
            c.P1RatingDelta = -c.P0RatingDelta;
            c.P0Monete = t0 / 10 + (t0 > t1 ? WinCoins : 0);
            c.P1Monete = t1 / 10 + (t1 > t0 ? WinCoins : 0);
            int m0 = MessagesPerRound * c.Rounds.Count(r => (int?)r.P0Data["punteggio"] > (int?)r.P1Data["punteggio"]);
            int m1 = MessagesPerRound * c.Rounds.Count(r => (int?)r.P1Data["punteggio"] > (int?)r.P0Data["punteggio"]);
            var info = new JObject { ["Status"] = c.Status };
            foreach (var p in new[] { "P0", "P1" })
            {
                bool p0 = p == "P0";
                User u = p0 ? u0 : u1;
                float start = p0 ? r0 : r1, delta = p0 ? c.P0RatingDelta : c.P1RatingDelta;
                info[p + "RatingDelta"] = delta;
                info[p + "StartRating"] = start;
                info[p + "EndRating"] = start + delta;
                info[p + "Monete"] = p0 ? c.P0Monete : c.P1Monete;
                info[p + "Messaggi"] = p0 ? m0 : m1;
                info[p + "NumeriTrovati"] = Sum(c, p0, d => (int?)d["giuste"] ?? 0);
                info[p + "MaxCombo"] = Max(c, p0, "maxCombo");
                info[p + "MaxCombinazione"] = Max(c, p0, "maxLunghezza");
                // The most in a row a round allowed: the numbers found in it.
                info[p + "MaxTrovate"] = Max(c, p0, "giuste");
                info[p + "maxLunghezzaTeorica"] = Max(c, p0, "maxLunghezzaTeorica");
                if (u == null) continue;
                u.Rating = start + delta;
                u.Credits += p0 ? c.P0Monete : c.P1Monete;
                AddMessages(u.Username, p0 ? m0 : m1);
            }
            c.ClosedInformations = info;
        }

        /// <summary>Adds message credits to the user's UserValute document, made with the client's defaults when missing.</summary>
        static void AddMessages(string username, int messages)
        {
            const string db = "TestDb", collection = "Valute_Collection";
            var doc = App42Store.FindByKeyValue(db, collection, "Username", username).Select(JObject.Parse).FirstOrDefault();
            var valute = doc ?? new JObject
            {
                ["Username"] = username, ["provaStriscia3"] = true, ["provaStriscia6"] = true,
                ["provaCombo3"] = true, ["provaCombo6"] = true, ["provaFreeze"] = true, ["messaggi"] = 100,
            };
            valute["messaggi"] = ((int?)valute["messaggi"] ?? 0) + messages;
            if (doc == null) App42Store.Insert(db, collection, valute.ToString(Formatting.None));
            else App42Store.UpdateByKeyValue(db, collection, "Username", username, valute.ToString(Formatting.None));
        }
    }
}
