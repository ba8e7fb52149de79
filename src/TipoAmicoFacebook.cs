/// <summary>
/// The kind of row in the friends list.
/// </summary>
public enum TipoAmicoFacebook {
	Facebook,
	DaInvitare,
	DaSfidare,
	GiaSfidato
}
