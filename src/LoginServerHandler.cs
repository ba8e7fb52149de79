/*
 * Static entry points for Calneza login and registration that take credentials plus success and
 * failure callbacks; as shown, each one only logs the username being tried.
 */
using System;
using UnityEngine;

public static class LoginServerHandler
{
	public static void ExecuteCalnezaLogin (string username, string password, Action<string> OnSuccess, Action<string> OnFailure)
	{
		Debug.Log(string.Format("Trying login with user {0}", username));
	}


	public static void ExecuteCalnezaRegistration (string username, string password, string mail, Action<string> OnSuccess, Action<string> OnFailure)
	{
		Debug.Log(string.Format("Trying to register user {0}", username));
	}
}
