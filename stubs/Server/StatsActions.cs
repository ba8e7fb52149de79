// Stands in for the server's "NumbersService" custom code about statistics: GetStatistics (the
// player's own) and GetUsernameProfile (another player's, with that player's friends), both
// computed from the finished challenges (Completed or Quitted, ChallengeActions.cs) in the order
// they ended. BasicStatisticValues follow the client's STAT_0..7 texts: best score of a challenge,
// most numbers found in a challenge, longest and current run of wins, longest chain, wins, losses,
// highest rating. RatingValues: the rating before the first challenge, then after each one (each
// challenge's rating delta). WinLoss: wins and losses per opponent, the latest opponent first.
// Plugged in by writing into GameServer.Actions when the module loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static partial class GameServer
    {
#pragma warning disable CA2255 // a module initializer is the hook GameServer.cs leaves ("before the call")
        [ModuleInitializer]
        internal static void AddStatsActions()
        {
            Actions["NumbersService/GetStatistics"] = req => Statistics(State, State.UserOfSession(req));
            Actions["NumbersService/GetUsernameProfile"] = req =>
            {
                var s = State; s.UserOfSession(req);
                var u = s.Get(Str(req, "Username"));
                var stats = Statistics(s, u.Username);
                stats["Username"] = u.Username;
                return new JObject
                {
                    ["Statistics"] = stats,
                    ["CalnezaFriends"] = new JArray(u.Friends.Select(f => Entry(s.Find(f), f))),
                };
            };
        }

        /// <summary>The statistics of username: {BasicStatisticValues, RatingValues, WinLoss}.</summary>
        public static JObject Statistics(ServerState s, string username)
        {
            var finished = s.ChallengesOf(username).Where(c => c.Status == Challenge.Completed || c.Status == Challenge.Quitted)
                .OrderBy(c => c.Updated).ToList();
            int best = 0, found = 0, chain = 0, wins = 0, losses = 0, run = 0, longestRun = 0;
            float rating = ServerState.DefaultRating;
            var ratings = new List<int> { (int)Math.Round(rating) };
            var perOpponent = new List<string>();
            var record = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var c in finished)
            {
                bool p0 = c.IsP0(username);
                var mine = c.Rounds.Select(r => p0 ? r.P0Data : r.P1Data).Where(d => (string)d["Status"] != "NOT_PLAYED").ToList();
                best = Math.Max(best, mine.Sum(d => (int?)d["punteggio"] ?? 0));
                found = Math.Max(found, mine.Sum(d => (int?)d["giuste"] ?? 0));
                chain = Math.Max(chain, mine.Select(d => Math.Max((int?)d["maxLunghezza"] ?? 0, (d["camminoMassimo"] as JArray)?.Count ?? 0)).DefaultIfEmpty(0).Max());
                rating += p0 ? c.P0RatingDelta : c.P1RatingDelta;
                ratings.Add((int)Math.Round(rating));

                string other = c.Opponent(username);
                if (!record.ContainsKey(other)) record[other] = new int[2];
                perOpponent.Remove(other);
                perOpponent.Insert(0, other);
                bool won = string.Equals(c.Winner, username, StringComparison.OrdinalIgnoreCase);
                bool lost = c.Winner != null && !won;
                if (won) { wins++; record[other][0]++; longestRun = Math.Max(longestRun, ++run); }
                else run = 0;
                if (lost) { losses++; record[other][1]++; }
            }
            return new JObject
            {
                ["BasicStatisticValues"] = new JArray(best, found, longestRun, run, chain, wins, losses, ratings.Max()),
                ["RatingValues"] = new JArray(ratings),
                ["WinLoss"] = new JArray(perOpponent.Select(o => new JObject
                { ["U"] = s.Find(o)?.Username ?? o, ["W"] = record[o][0].ToString(), ["L"] = record[o][1].ToString() })),
            };
        }
    }
}
