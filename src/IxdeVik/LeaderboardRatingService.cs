/*
 * Asks for the leaderboard by sending a "GetLeaderboard" action with the session id to the service
 * named "NumbersService" through MMLib.instance.RunRemoteCode, passing the caller's callbacks
 * through unchanged.
 */
using System;
using IxdeVik;
using Newtonsoft.Json.Linq;

namespace IxdeVik
{
public class LeaderboardRatingService {
    private static string LEADERBOARD_RATING_SERVICE_NAME = "NumbersService";
    

    public LeaderboardRatingService() { }

    public void GetLeaderboard(string sessionId, Action<JObject> successAction = null, Action<int, string> errorAction = null) {
        var parameters = new SimpleJSON.JSONClass();
        parameters.Add("Action", "GetLeaderboard");
        parameters.Add("SessionId", sessionId);

		MMLib.instance.RunRemoteCode(LEADERBOARD_RATING_SERVICE_NAME, parameters, successAction, errorAction);
	}

}
}
