using UnityEngine;

/// <summary>
/// Holds the button and text references for the pass-and-play settings screen, assigned in the
/// inspector.
/// </summary>
public class ImpostazioniPaP : MonoBehaviour {
    public ButtonBehaviour[] buttons;
    public tk2dTextMesh[] testi;
}
