/*
 * Holds references to two buttons and a drag box, with no behaviour.
 */
using UnityEngine;

public class NotificaAmicizia : MonoBehaviour {

    public ButtonBehaviour main, bottoncino;
    public DragBoxBehaviour drag;
}
