/*
 * When the attached button is clicked, a full-screen wait popup is shown and Unibiller is asked to
 * restore transactions; the popup is hidden when the restored event fires.
 */
using UnityEngine;

public class RipristinoAcquisti : MonoBehaviour {

	// inizialize del ripristino acquisti

	void Start () {
		GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleClickButtonEvent;
	}

	void HandleClickButtonEvent (ButtonBehaviour arg1, TouchSample arg2)
	{
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());

		Unibiller.restoreTransactions();

		Unibiller.onTransactionsRestored += HandleonTransactionsRestored;
	
	}
	
	void HandleonTransactionsRestored (bool obj)
	{
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
	}

}
