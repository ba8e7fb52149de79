/// <summary>
/// Per-player record stored as JSON in Valute_Collection. A new record starts with every prova flag
/// true and 100 messaggi. ToString leaves out messaggi.
/// </summary>
public class UserValute {
	public string Username;
	public bool provaStriscia3;
	public bool provaStriscia6;
	public bool provaCombo3;
	public bool provaCombo6;
	public bool provaFreeze;
	public int messaggi;
	public UserValute(string username){
		Username = username;
		provaCombo3 = true;
		provaCombo6 = true;
		provaStriscia3 = true;
		provaStriscia6 = true;
		provaFreeze = true;
        messaggi = 100;
	}
	public override string ToString ()
	{
		return string.Format ("Username: {0}, provaCombo3? {1}, provaCombo6? {2}, provaStriscia3? {3}, provaStriscia6? {4}, provaFreeze? {5}", Username, provaCombo3, provaCombo6,provaStriscia3,provaStriscia6,provaFreeze);
	}
}
