public class FacebookFriendUser {

	public string Username;
	public string Facebook;
	public FacebookFriendType fft;

	/// <summary>
	/// Decides the avatar source in AmicoFacebook: a Facebook id, or a lookup by username.
	/// </summary>
	public TipoAmicoFacebook taf;

	public FacebookFriendUser() {

	}

	public FacebookFriendUser(string arg1, string arg2, TipoAmicoFacebook arg3) {
		this.Username = arg1;
		this.Facebook = arg2;
		this.taf = arg3;
	}
}
