/// <summary>
/// How the player logged in; Offline makes the menu skip its server calls.
/// </summary>
public enum LoginModality {
	Offline,
	Calneza,
	Facebook,
	NonCalneza
}
