/// <summary>
/// The bonus on a board tile. The server code P maps to it through explicit switches, not by value.
/// </summary>
public enum TipoBonus {
	None,
	DoppiaCasella,
	TriplaCasella,
	DoppiaEspressione
}
