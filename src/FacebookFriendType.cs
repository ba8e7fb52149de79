/// <summary>
/// A friend's kind, with Facebook as its single member.
/// </summary>
public enum FacebookFriendType {
	Facebook
}
