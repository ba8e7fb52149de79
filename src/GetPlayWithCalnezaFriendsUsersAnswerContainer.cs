/// <summary>
/// Reply wrapper whose Success holds three FacebookFriendUser arrays, splitting friends into
/// non-players, players in a challenge and players not in one.
/// </summary>
public class GetPlayWithCalnezaFriendsUsersAnswerContainer {
	
	public CalnezaFriendUserGroup Success;
	
}

public class CalnezaFriendUserGroup {
	public FacebookFriendUser[] FriendsThatDontPlayNumbers;
	public FacebookFriendUser[] FriendsThatPlayNumbersThatAreInAChallenge;
	public FacebookFriendUser[] FriendsThatPlayNumbersThatAreNotInAChallenge;
}
