/*
 * One chat message deserialized from a stored JSON document: sender and text.
 */
using UnityEngine;

public class MessaggioChat {
	public string username;
	public string message;
}
