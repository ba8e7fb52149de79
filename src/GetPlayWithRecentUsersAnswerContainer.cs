/// <summary>
/// Reply wrapper whose Success holds recent users, split by whether they are in a challenge.
/// </summary>
public class GetPlayWithRecentUsersAnswerContainer
{
	public CalnezaRecentUserGroup Success;
	
}

public class CalnezaRecentUserGroup {
	public FacebookFriendUser[] allRecentInAChallenge;
	public FacebookFriendUser[] allRecentNotInAChallenge;
}
