/*
 * Each button handler plays a sound and then either closes the popup or calls the server and
 * reports the outcome with an acknowledge alert. Start switches fmp off and OnDestroy switches it
 * back on. Because of this, every way the popup is destroyed, the successful purchase included,
 * gives the menu its input back.
 */
using UnityEngine;

/// <summary>
/// The popup the menu's statistics button opens while statistics are not bought: buy them for
/// coins (as the shop does), watch a video for coins, or cancel. The menu's input stays off until
/// it closes.
/// </summary>
public class PopupStatistiche : MonoBehaviour {

	public ButtonBehaviour compra;
	public ButtonBehaviour annulla;
	public ButtonBehaviour video;

	void Start () {
		GlobalManager.instance.fmp.enabled = false;
		annulla.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
			Destroy(gameObject);
		};
		compra.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.Button, 1f);
			// The local coin check only avoids a pointless request; the server can still refuse,
			// and the failure handler reports that.
			if (GlobalManager.instance.crediti < BoughtSectionsManager.COSTO_STATISTICHE) {
				PopupConferma.initAcknowledgeAlert(transform, true, "NOT_ENOUGH_MONEY".t());
				return;
			}
			PopupConferma popup = PopupConferma.initAlertPopup(transform);
			popup.Text = string.Format("COMPRA_STATISTICHE".t(), BoughtSectionsManager.COSTO_STATISTICHE);
			popup.no.ClickButtonEvent += (bb, tt) => Destroy(popup.gameObject);
			popup.si.ClickButtonEvent += (bb, tt) => {
				Destroy(popup.gameObject);
				FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("POPUP_ACQUISTO".t());
				IxdeVik.MMLib.instance.numbersService.BuySection(GlobalManager.instance.sessionId, BoughtSectionsManager.STATISTIC_KEY, (json) => {
					FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
					BoughtSectionsManager.UpdateSections(json);
					// Sections are refreshed from the server reply before the alert is shown, and
					// the popup itself is destroyed through the alert's callback.
					PopupConferma.initAcknowledgeAlert(transform, "SHOP_STATS_POSITIVEFEED".t(), true, () => Destroy(gameObject));
				}, (code, description) => {
					FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
					// Code 902 is shown as not enough money; any other failure code gets the
					// generic error text.
					PopupConferma.initAcknowledgeAlert(transform, true, (code == 902 ? "NOT_ENOUGH_MONEY" : "SOMETHING_WRONG").t());
				});
			};
		};
		// As the shop's free video: coins for each video seen.
		video.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.Button, 1f);
			if (!Vungle.isAdvertAvailable()) {
				PopupConferma.initAcknowledgeAlert(transform, true, "VIDEO_NON_DISPONIBILI".t());
				return;
			}
			Vungle.displayIncentivizedAdvert(false, GlobalManager.instance.username);
			IxdeVik.MMLib.instance.numbersService.VideoSeen(GlobalManager.instance.sessionId, (json) => {
				// The reward shown is the difference in crediti read before and after
				// UpdateSections applies the reply.
				int prima = GlobalManager.instance.crediti;
				BoughtSectionsManager.UpdateSections(json);
				PopupConferma.initAcknowledgeAlert(transform, true, string.Format("VIDEO_VISTO".t(), GlobalManager.instance.crediti - prima));
			}, (code, description) => PopupConferma.initAcknowledgeAlert(transform, true, "VIDEO_NON_DISPONIBILI".t()));
		};
	}

	void OnDestroy () {
		if (GlobalManager.instance != null)
			GlobalManager.instance.fmp.enabled = true;
	}
}
