/*
 * On click, opens a confirmation popup; yes opens the localized privacy address, sets ci.accepted
 * and closes the popup, while no only closes it.
 */
using UnityEngine;

public class ApriInformativa : MonoBehaviour {
	public CheckInformativa ci;
	void Start(){
		GetComponent<ButtonBehaviour>().ClickButtonEvent += delegate (ButtonBehaviour arg1, TouchSample arg2){
			// The popup is parented two levels above this button.
			PopupConferma pc = PopupConferma.initAlertPopup(transform.parent.parent, PopupConferma.PopupType.CONFIRM_ALERT,-100);
			pc.Text = "ABBANDONO_APP".t();
			pc.no.ClickButtonEvent += delegate (ButtonBehaviour arg3, TouchSample arg4){
				Destroy(pc.gameObject);
			};
			pc.si.ClickButtonEvent += delegate (ButtonBehaviour arg3, TouchSample arg4){
				Application.OpenURL("PRIVACY_URL".t());
				ci.accepted = true;
				Destroy(pc.gameObject);
			};
		};
	}
}
