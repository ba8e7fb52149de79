/// <summary>
/// Plain data record of a friend: the username, the Facebook value, a FacebookFriendType, and the
/// TipoAmicoFacebook that picks the avatar source.
/// </summary>
public class FacebookFriendUser {

	public string Username;
	public string Facebook;
	public FacebookFriendType fft;

	public TipoAmicoFacebook taf;

	public FacebookFriendUser() {

	}

	public FacebookFriendUser(string username, string facebook, TipoAmicoFacebook taf) {
		this.Username = username;
		this.Facebook = facebook;
		this.taf = taf;
	}
}
