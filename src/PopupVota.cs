using UnityEngine;

/// <summary>
/// Holds the three buttons of the rating popup.
/// </summary>
public class PopupVota : MonoBehaviour{

	public ButtonBehaviour ok;
	public ButtonBehaviour dopo;
	public ButtonBehaviour mai;
}
