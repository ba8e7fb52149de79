/*
 * Builds the coin shop tab, with a rewarded-video button and one row per coin package. A package
 * purchase goes through a confirm popup and then SpaceBoob.PurchaseItem with four callbacks. Those
 * callbacks share probablePurchaseIndex with the confirm handler. A full-screen wait popup stays
 * up from confirmation until a failure or success callback hides it.
 */
using UnityEngine;

public class ShopObtainSectionRoot : LazySection
{
	public ButtonBehaviour watchVideoButton;
	public GameObject cash;
	enum PopupType{
		ACKNOWLEDGE_ALERT,CONFIRM_ALERT
	}

	/// <summary>
	/// Set to 100 in InitializeSection and used only as the format argument of the VIDEO_VISTO
	/// text.
	/// </summary>
	int videoReward;

	public float[] prices;

	public LazySection[] contents;

	public VerticalScrollBehaviour scroll;
	public OneColumnScrollRowCell cellRef;

	PurchasableItem[] purchasableItems;

	public override void InitializeSection (params GameObject[] initializationData)
	{
		videoReward = 100;
		purchasableItems = SpaceBoob.Instance.PurchasableItemsArray;
		watchVideoButton.ClickButtonEvent += delegate {
			if(Vungle.isAdvertAvailable()){
				Vungle.displayIncentivizedAdvert(false, GlobalManager.instance.username);

				// The seen-video report is sent as soon as the advert is requested. On success the
				// response refreshes BoughtSectionsManager and the reward alert appears; on error
				// an acknowledge alert is shown.
				IxdeVik.MMLib.instance.numbersService.VideoSeen(GlobalManager.instance.sessionId, delegate (Newtonsoft.Json.Linq.JObject j) {
					BoughtSectionsManager.UpdateSections(j);
					showVideoWatchedAlert();
				}, delegate (int code, string description) {
					PopupConferma.initAcknowledgeAlert(transform, true, "VIDEO_NON_DISPONIBILI".t(), 100f);
				});

				SpaceBoob.LogEvent("Video Visto da Shop");
			}else{
				PopupConferma alert = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, 100f);
				alert.Text = "VIDEO_NON_DISPONIBILI".t();
				alert.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
					Destroy(alert.gameObject);
				};
			}
		};



		if(BoughtSectionsManager.shopAvailable){
			int[] payloads = BoughtSectionsManager.availableCoinPackagePayload;
			System.Collections.Generic.List<OneColumnScrollRowCell> rowCells = new System.Collections.Generic.List<OneColumnScrollRowCell>();
			// The coin packages are the first items of the inventory, one for each payload.
			for(int i = 0; i < payloads.Length && i < purchasableItems.Length; i++){
				OneColumnScrollRowCell someRowCell = Instantiate(cellRef) as OneColumnScrollRowCell;
				GenericRowCellGraphic grcg = someRowCell.GetComponent<GenericRowCellGraphic>();
				Destroy (someRowCell.GetComponentInChildren<tk2dTextMeshFunbers>());
				grcg.Title = purchasableItems[i].localizedPriceString;
				grcg.Description = string.Empty+payloads[i];
				ButtonBehaviour b = someRowCell.GetComponent<ButtonBehaviour>();
				b.ClickButtonEvent += handleBuyPackageButton;
				// The row index is stored as the button name and parsed back in
				// handleBuyPackageButton; the third row is named "2".
				b.name = string.Empty+i;
				rowCells.Add (someRowCell);
			}
			scroll.DeactivateHiddenCells = true;
			scroll.AutocorrectLimits = true;
			scroll.InitializeScrollContent(rowCells.ToArray(),true);
		}else{
			// When the shop is unavailable, a message prefab is placed where the loading indicator
			// was, and the indicator is destroyed.
			GameObject newShopDisponibilityMessage = Instantiate(Resources.Load("Prefab/Refs/Shared/Text45Ref")) as GameObject;
			newShopDisponibilityMessage.transform.parent = scroll.loading.transform.parent;
			newShopDisponibilityMessage.transform.localPosition = Vector3.back*2f;
			tk2dTextMesh newShopDisponibilityMessageText = newShopDisponibilityMessage.GetComponent<tk2dTextMesh>();
			newShopDisponibilityMessageText.text = "SHOP_NON_DISPONIBILE".t();
			newShopDisponibilityMessageText.Commit();
			Destroy(scroll.loading.gameObject);
		}
	}

	/// <summary>
	/// Holds the current confirm popup so that a new tap or the video alert destroys the previous
	/// one first.
	/// </summary>
	private GameObject localPopup;


	#region functions
	/// <summary>
	/// Index of the package being bought. It is set when a row is tapped, read when the purchase
	/// starts and again in validationSucceded, and reset to -1 after any failure or success.
	/// </summary>
	private int probablePurchaseIndex;


	private void handleBuyPackageButton(ButtonBehaviour bb, TouchSample tt){
		if(localPopup != null){
			Destroy(localPopup);
		}
		localPopup = null;

		probablePurchaseIndex = int.Parse(bb.name);
		PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT, 100f);
		localPopup = popup.gameObject;
		popup.Text = "Acquistare il pacchetto "+BoughtSectionsManager.availableCoinPackagePayload[probablePurchaseIndex]+
			" per "+purchasableItems[probablePurchaseIndex].localizedPriceString+" ?";
		popup.no.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
			Destroy(popup.gameObject);
		};
		popup.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
			// The wait popup shown here stays up until purchaseFailed, validationSucceded or
			// validationFailed hides it; packageBought only swaps its message.
			FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("POPUP_ACQUISTO".t());
			Destroy(localPopup);
			localPopup = null;
			SpaceBoob.Instance.PurchaseItem(purchasableItems[probablePurchaseIndex], packageBought, purchaseFailed, validationSucceded, validationFailed);
		};
	}


	private void showVideoWatchedAlert(){
		if(localPopup != null){
			Destroy(localPopup);
		}
		localPopup = null;

		// VIDEO_VISTO is a format string that receives videoReward; closing the alert bounces the
		// cash display.
		PopupConferma.initAcknowledgeAlert(transform, string.Format("VIDEO_VISTO".t(), videoReward), true, delegate() {
			cash.transform.Bounce();
		}, 100f);
	}





	private void packageBought(PurchasableItem item, string receipt){
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("POPUP_VALIDO_ACQUISTO".t());
	}
	private void purchaseFailed(PurchasableItem item){
		PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, 100f);
		popup.Text = "SOMETHING_WRONG".t();
		popup.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
			Destroy(popup.gameObject);
		};

		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		probablePurchaseIndex = -1;
	}
	private void validationSucceded(PurchasableItem item){

		PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, 100f);
		// This reads probablePurchaseIndex before it is reset below, so it must still hold the
		// index chosen at confirmation.
		popup.Text = string.Format("HAI_COMPRATO".t(), BoughtSectionsManager.availableCoinPackagePayload[probablePurchaseIndex]);
		popup.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
			Destroy(popup.gameObject);
		};


		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		probablePurchaseIndex = -1;
	}

	private void validationFailed(PurchasableItem item, int code, string description){
		// Code -1 shows SOMETHING_WRONG; every other code shows SOMETHING_QUITE_WRONG.
		if(code == -1){
			PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, 100f);
			popup.Text = "SOMETHING_WRONG".t();
			popup.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
				Destroy(popup.gameObject);
			};
		}else{
			PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT, 100f);
			popup.Text = "SOMETHING_QUITE_WRONG".t();
			popup.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
				Destroy(popup.gameObject);
			};
		}

		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		probablePurchaseIndex = -1;
	}
	#endregion
}
