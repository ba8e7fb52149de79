using UnityEngine;

/// <summary>
/// Holds the buy, cancel and video buttons of the purchase popup.
/// </summary>
public class PopupStatistiche : MonoBehaviour {

	public ButtonBehaviour compra;
	public ButtonBehaviour annulla;
	public ButtonBehaviour video;
}
