/// <summary>
/// Reply wrapper whose Success sorts Facebook friends into four FacebookFriendUser arrays:
/// non-Calneza users, and Calneza users who don't play, play in a challenge, or play outside one.
/// </summary>
public class GetPlayWithFacebookFriendsUsersAnswerContainer {

	public FacebookFriendUserGroup Success;
	
}

public class FacebookFriendUserGroup {
	public FacebookFriendUser[] FacebookFriendsThatAreNotCalnezaUsers;
	public FacebookFriendUser[] FacebookFriendsThatAreCalnezaUsersThatDontPlayNumbers;
	public FacebookFriendUser[] FacebookFriendsThatAreCalnezaUsersThatPlayNumbersThatAreInAChallenge;
	public FacebookFriendUser[] FacebookFriendsThatAreCalnezaUsersThatPlayNumbersThatAreNotInAChallenge;
}
