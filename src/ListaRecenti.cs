/// <summary>
/// Recent opponents document; RecentArray lists names read by GetRecentUserCallback.
/// </summary>
public class ListaRecenti {
    public string Username;
    public string[] RecentArray;
}
