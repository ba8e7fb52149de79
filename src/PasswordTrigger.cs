/*
 * Publishes the most recently awakened instance through the static instance field.
 */
using UnityEngine;

public class PasswordTrigger : MonoBehaviour
{
	public static PasswordTrigger instance;
	public tk2dSprite v;

	void Awake ()
	{
		instance = this;
	}
}
