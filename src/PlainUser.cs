/*
 * Data for a user search reply. Each user has a name, an avatar and a challengeable flag that
 * starts false, and the found users come back in two arrays under Success.
 */
using UnityEngine;

public class PlainUser  {
	public string Username;
	public string Avatar;
	public bool challengeable;
	
	public PlainUser(){
		Username = string.Empty;
		Avatar = string.Empty;
		challengeable = false;
	}
	
}

public class FindPlainUserSuccess{
	public PlainUser[] ChalleangeableUserFound;
	public PlainUser[] NotChalleangeableUserFound;
}

public class FindPlainUserSuccessAnswer{
	public FindPlainUserSuccess Success;
}
