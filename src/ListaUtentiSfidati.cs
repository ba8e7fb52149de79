/*
 * Chat list shapes: dates as stored strings, and parsed DateTime pairs for sorting.
 */
using System;

public class ListaChat {
    public string Username;
    public UserEData[] chat;
}

public class UserEData{
	public string username;
	public string dateTime;
}

public class UserEDateTime{
	public string username;
	public DateTime dateTime;
}
