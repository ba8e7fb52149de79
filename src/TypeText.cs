/// <summary>
/// Keyboard input filter used by OpenKeyboard.
/// </summary>
public enum TypeText {
	EVERYTHING,
	ALPHANUMERIC,
	NUMERIC
}
