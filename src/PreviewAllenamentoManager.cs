using UnityEngine;

/// <summary>
/// Has no behaviour yet; its Start and Update methods are empty.
/// </summary>
public class PreviewAllenamentoManager : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
