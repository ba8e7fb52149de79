// Stands in for the server's "NumbersService" custom code, the part about the player's goods and
// the leaderboard: bought items, sections and avatar packs for coins, coins for a video or a store
// receipt, avatar change, the rating leaderboard. (Challenges, rounds, statistics: another file.)
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static partial class GameServer
    {
        /// <summary>Coin prices of the sections and the avatar packs (BoughtSectionsManager's).</summary>
        public static readonly Dictionary<string, int> SectionPrices = new Dictionary<string, int> { ["PassAndPlay"] = 5000, ["Statistics"] = 20000 };
        public static readonly Dictionary<string, int> AvatarPackPrices = new Dictionary<string, int>
        { ["base_RGBA32"] = 10000, ["animal_RGBA32"] = 10000, ["famous_RGBA32"] = 10000, ["flag_RGBA32"] = 10000 };
        /// <summary>The coin packages for money (BoughtSectionsManager.availableCoinPackagePayload).</summary>
        public static readonly int[] CoinPackageAmounts = { 5000, 12500, 27000, 55000, 110000, 250000, 500000 };
        /// <summary>Store product id -> coins, for BuyMoney Values that are product ids (the inventory's com.welvotia.funb3rs.coins&lt;amount&gt;).</summary>
        public static readonly Dictionary<string, int> CoinPackages = CoinPackageAmounts.ToDictionary(n => "com.welvotia.funb3rs.coins" + n);
        public const int VideoReward = 100, LeaderboardTop = 50, LeaderboardNear = 5;

        static void AddNumbersActions(Dictionary<string, Func<JObject, JToken>> a)
        {
            a["NumbersService/GetBoughtItems"] = req => Bought(State.Me(req));
            a["NumbersService/ChangeAvatar"] = req =>
            {
                var u = State.Me(req);
                if (string.IsNullOrEmpty(Str(req, "NewAvatar"))) throw new ServerException(0, "Avatar not valid");
                u.Avatar = Str(req, "NewAvatar");
                // What AvatarHandler reads for everyone else: App42 storage TestDb/UserData {Username, AvatarUrl}.
                string doc = new JObject { ["Username"] = u.Username, ["AvatarUrl"] = u.Avatar }.ToString(Newtonsoft.Json.Formatting.None);
                if (App42Store.UpdateByKeyValue("TestDb", "UserData", "Username", u.Username, doc) == 0) App42Store.Insert("TestDb", "UserData", doc);
                return new JObject { ["Avatar"] = u.Avatar };
            };
            a["NumbersService/BuySection"] = req => Buy(State.Me(req), Str(req, "Section"), SectionPrices, u => u.Sections);
            a["NumbersService/BuyAvatarPack"] = req => Buy(State.Me(req), Str(req, "AvatarPack"), AvatarPackPrices, u => u.AvatarPacks);
            a["NumbersService/VideoSeen"] = req =>
            {
                var u = State.Me(req);
                u.Credits += VideoReward;
                return Bought(u);
            };
            a["NumbersService/BuyMoney"] = req =>
            {
                var s = State; var u = s.Me(req);
                string value = Str(req, "Value"), receipt = Str(req, "Receipt");
                int coins, n;
                if (!CoinPackages.TryGetValue(value ?? "", out coins))
                    coins = int.TryParse(value, out n) && CoinPackageAmounts.Contains(n) ? n : 0;
                if (coins == 0) throw new ServerException(0, "Unknown coin package");
                if (string.IsNullOrEmpty(receipt)) throw new ServerException(0, "Receipt not valid");
                if (s.UsedReceipts.Add(receipt)) u.Credits += coins;
                return Bought(u);
            };
            a["NumbersService/GetLeaderboard"] = req => Leaderboard(State, State.Me(req));
        }

        /// <summary>The answer GetBoughtItems, BuySection, VideoSeen... give (BoughtJSON).</summary>
        public static JObject Bought(User u)
        {
            return new JObject
            {
                ["AvatarPack"] = new JArray(u.AvatarPacks),
                ["Sections"] = new JArray(u.Sections),
                ["Credits"] = u.Credits.ToString(),
            };
        }

        static JObject Buy(User u, string item, Dictionary<string, int> prices, Func<User, List<string>> owned)
        {
            int price;
            if (item == null || !prices.TryGetValue(item, out price)) throw new ServerException(0, "Unknown item");
            if (owned(u).Contains(item)) return Bought(u);
            if (u.Credits < price) throw new ServerException(NotEnoughMoney, "Not enough money");
            u.Credits -= price;
            owned(u).Add(item);
            return Bought(u);
        }

        /// <summary>LeaderboardInfo: my position and rating, the world top, the top among me and my
        /// friends, the players just below and just above me. Positions count from 1.</summary>
        static JObject Leaderboard(ServerState s, User me)
        {
            var world = s.Users.Values.OrderByDescending(u => u.Rating).ThenBy(u => u.Username, StringComparer.OrdinalIgnoreCase).ToList();
            Func<User, int, JObject> row = (u, pos) => new JObject
            { ["username"] = u.Username, ["rating"] = u.Rating, ["posizione"] = pos, ["avatar"] = u.Avatar ?? ServerState.DefaultAvatar };
            int mine = world.IndexOf(me);
            var friends = world.Where(u => u == me || me.Friends.Contains(u.Username, StringComparer.OrdinalIgnoreCase)).ToList();
            return new JObject
            {
                ["myPositionAndRank"] = new JArray(new JObject { ["position"] = mine + 1, ["rating"] = me.Rating }),
                ["topWorldRankers"] = new JArray(world.Take(LeaderboardTop).Select((u, i) => row(u, i + 1))),
                ["topFriendsRankers"] = new JArray(friends.Take(LeaderboardTop).Select((u, i) => row(u, i + 1))),
                ["myScoreDownArray"] = new JArray(world.Skip(mine + 1).Take(LeaderboardNear).Select((u, i) => row(u, mine + 2 + i))),
                ["myScoreUpArray"] = new JArray(world.Take(mine).Skip(Math.Max(0, mine - LeaderboardNear)).Select(u => row(u, world.IndexOf(u) + 1))),
            };
        }
    }
}
