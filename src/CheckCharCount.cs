using UnityEngine;

/// <summary>
/// Has no behaviour yet; its Start and Update methods are empty.
/// </summary>
public class CheckCharCount : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	void Update () {
	}
}
