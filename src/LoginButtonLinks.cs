/*
 * Holds two public OpenKeyboard references, one for the username and one for the password.
 */
using UnityEngine;

public class LoginButtonLinks : MonoBehaviour {

	public OpenKeyboard username;
	public OpenKeyboard password;
}
