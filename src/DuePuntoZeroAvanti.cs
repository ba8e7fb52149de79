/*
 * On start, clicking this object's button sets the global duePuntoZeroStatus to 1.
 */
using UnityEngine;

public class DuePuntoZeroAvanti : MonoBehaviour {
    private void Start() {
        this.GetComponent<ButtonBehaviour>().ClickButtonEvent +=
            (ButtonBehaviour arg1, TouchSample arg2) => GlobalManager.instance.duePuntoZeroStatus = 1;
    }
}
