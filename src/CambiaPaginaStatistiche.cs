/*
 * On click, shows daMostrare and hides daNascondere when statistics are bought or unlocked through
 * BoughtSectionsManager; otherwise an acknowledge popup appears instead.
 */
using UnityEngine;

public class CambiaPaginaStatistiche : MonoBehaviour
{
	public GameObject daNascondere;
	public GameObject daMostrare;
	void Start () {
		GetComponent<ButtonBehaviour>().ClickButtonEvent += delegate (ButtonBehaviour arg1, TouchSample arg2) {
			if(PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche")|| BoughtSectionsManager.statistics)
			{
				daMostrare.SetActive(true);
				daNascondere.SetActive(false);
			}else{
				PopupConferma.initAcknowledgeAlert(transform.parent,true,"POPUP_STATISTICHE_GENERAL".t(),100f);
			}
		};
	}
}
