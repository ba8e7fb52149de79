/*
 * Groups three OpenKeyboard references for username, password and email; it has no behaviour of
 * its own.
 */
using UnityEngine;

public class RegisterButtonLinks : MonoBehaviour
{
	public OpenKeyboard username;
	public OpenKeyboard password;
	public OpenKeyboard email;
}
