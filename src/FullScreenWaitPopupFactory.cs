/*
 * Shows one shared full-screen popup with a message and disables tempFingerManagerEvolution while
 * it is up. Callers set that field before showing. Hide re-enables it, clears it and destroys the
 * popup.
 */
using UnityEngine;

public class FullScreenWaitPopupFactory
{
    public static GameObject fullScreenPopup;
    public static FingerManagerEvolution tempFingerManagerEvolution;

    public static GameObject ShowFullScreenWaitPopup(string popupText)
    {
        if(tempFingerManagerEvolution != null)
            tempFingerManagerEvolution.enabled = false;
        if(fullScreenPopup == null)
        {
            // The prefab is loaded only when no popup exists. Repeated calls reuse the popup and
            // just replace its text.
            fullScreenPopup = Object.Instantiate (Resources.Load ("Prefab/PopupTuttoSchermo")) as GameObject;
        }
        tk2dTextMesh t = fullScreenPopup.GetComponentInChildren<tk2dTextMesh>();
        t.text = popupText;
        t.Commit ();
        return fullScreenPopup;
    }

    public static void HideFullScreenWaitPopup()
    {
        if(tempFingerManagerEvolution != null)
        {
            tempFingerManagerEvolution.enabled = true;
            tempFingerManagerEvolution = null;
        }
        if(fullScreenPopup != null)
        {
            GameObject.Destroy(fullScreenPopup);
        }
        fullScreenPopup = null;
    }

    public static bool IsVisible()
    {
        // Hide nulls the field, so this follows the Show and Hide calls.
        return fullScreenPopup != null;
    }
}
