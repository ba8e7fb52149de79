/*
 * Shows one avatar package: its title, a grid of sprites from the SpriteCollections resource named
 * after the package, and an unlock button. The button shows the localized price, or is disabled
 * when the package is bought. Clicking starts a Unibiller purchase, and completion of this bundle
 * disables the button; OnRestore rechecks ownership. Error handling shows popups, and the no-cash
 * popup switches to or pushes the shop.
 */
using UnityEngine;
using System.Collections;

public class UnlockAvatarPackageScreen : LazySection
{
	public string packageName;
	public string packageBundle;
	public bool bought;
	public SpriteOrderedSet cellRef;
	public OneColumnScrollBehaviour scroll;
	public tk2dSpriteCollectionData selectedAtlas;
	public ButtonBehaviour unlockButton;
	public tk2dTextMesh packageTitle;
	public bool IsAlternateTitlePosition{get;set;}
	public int alternateTitlePosition = 394;
	public GameObject title;

	public LazySection shopRef;

	public override void InitializeSection (params GameObject[] initializationData)
	{
		if(IsAlternateTitlePosition){
			// The title moves to the y value alternateTitlePosition, with z set to -8.
			title.transform.localPosition = Vector3.up*alternateTitlePosition+Vector3.forward*-8f;
		}
		packageTitle.text = packageName.t();
		packageTitle.Commit();
		string avatarBaseName = packageName.Split ('_')[0];
		selectedAtlas = Resources.Load ("SpriteCollections/"+packageName, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
		// Integer division spreads 15 sprites over rows of cellRef.set.Length cells: 5 per row
		// gives 3 rows covering 15, and 4 per row gives 3 rows covering 12.
		int rowsNumber = 15/cellRef.set.Length;
		System.Collections.Generic.List<OneColumnScrollRowCell> cells = new System.Collections.Generic.List<OneColumnScrollRowCell>();
		for(int i = 0; i < rowsNumber; i++){
			SpriteOrderedSet equippableSprite = Instantiate(cellRef) as SpriteOrderedSet;
			for(int j = 0; j < equippableSprite.set.Length; j++){
				equippableSprite.set[j].name = string.Empty+i+"/"+j;
				tk2dSprite spriteToEveryCell = equippableSprite.set[j].GetComponent<tk2dSprite>();
				try {
					// Sprites are numbered from 1 across rows: with 5 per row, i=1 and j=2 give
					// suffix "_8". Only a NullReferenceException is caught and logged, leaving
					// that cell's sprite unchanged.
					spriteToEveryCell.SetSprite (selectedAtlas, avatarBaseName+"_"+(i*cellRef.set.Length+j+1));
				}
				catch (System.NullReferenceException) {
					Debug.Log ("cant find sprite "+avatarBaseName+"_"+(i*cellRef.set.Length+j+1));
				}

			}
			cells.Add(equippableSprite.GetComponent<OneColumnScrollRowCell>());
		}
		scroll.InitializeScrollContent(cells.ToArray(),0f,true);

		if(bought){
			disableBuyButton();
		}else{
			// If several items match, the last one sets the price; if none match, the description
			// is left as it is.
			foreach(PurchasableItem item in Unibiller.AllPurchasableItems){
				if(item.Id == packageBundle){
					unlockButton.GetComponent<GenericRowCellGraphic>().Description = item.localizedPriceString;
				}
			}
			unlockButton.ClickButtonEvent += delegate {
				Unibiller.initiatePurchase(packageBundle, string.Empty);
				// The Id check means only completion of this screen's bundle disables the button.
				Unibiller.onPurchaseCompleteEvent += delegate(PurchaseEvent obj) {
					if(obj.PurchasedItem.Id == packageBundle){
						disableBuyButton();
					}
				};
			};
		}
	}
	
	public override void OnRestore (LazySection actualSection)
	{
		System.Collections.Generic.HashSet<string> boughtSet = new System.Collections.Generic.HashSet<string>(BoughtSectionsManager.avatarPack);
		bought = boughtSet.Contains(packageName);
		if(bought){
			disableBuyButton();
		}
	}

	/// <summary>
	/// Makes disableBuyButton act once, since InitializeSection, OnRestore and the purchase handler
	/// can each call it and it destroys child objects.
	/// </summary>
	bool buyButtonDisabled = false;
	private void disableBuyButton(){
		if(buyButtonDisabled){
			return;
		}
		GenericRowCellGraphic grcg = unlockButton.GetComponent<GenericRowCellGraphic>();
		unlockButton.collider.enabled = false;
		Destroy(grcg.rowDescription.gameObject);
		Destroy(grcg.rightImage.gameObject);
		Destroy(grcg.rowTitle.GetComponent<tk2dTextMeshFunbers>());
		grcg.Title = "PACCHETTO_SBLOCCATO".t();
		grcg.rowTitle.anchor = TextAnchor.MiddleCenter;
		grcg.rowTitle.transform.localPosition = Vector3.down*5f;
		buyButtonDisabled = true;
	}

	private void packageBought(Newtonsoft.Json.Linq.JObject response){

		BoughtSectionsManager.UpdateSections (response);
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		// Logs a "Shop" event with Avatar set to packageName, then pops this screen.
		System.Collections.Generic.Dictionary<string, string> eventData = new System.Collections.Generic.Dictionary<string, string>();
		eventData.Add ("Avatar", packageName);
		SpaceBoob.LogEvent("Shop", eventData);
		stackManager.PopPage();
	}

	//
	//GENERIC METHODS
	//
	
	private void genericErrorCallback(int code, string description){
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		// Code 902 shows the no-cash popup. Code 9999 shows an alert whose button turns autoLogin
		// off and loads scene 0. Any other code shows SOMETHING_WRONG.
		switch(code){
		case 902:
			showNoCashPopup();
			break;
		case 9999:
			PopupConferma popupNoConnection = PopupConferma.initAcknowledgeAlert(transform, false, "NO_INTERNET_CONNECTION".t(), 100f);
			popupNoConnection.si.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
				SoundEffectManager.instance.Play(Audio.Button, 1);
				PlayerPrefsManager.autoLogin = false;
				Application.LoadLevel(0);
			};
			break;
		default:
			PopupConferma.initAcknowledgeAlert(transform, "SOMETHING_WRONG".t(), true, null, 100f);
			break;
		}
	}

	private void showNoCashPopup(){
		PopupConferma popupWannaBuyCash = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT, 100f);
		popupWannaBuyCash.Text = "MONETE_NON_SUFFICIENTI".t();
		popupWannaBuyCash.no.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
			Destroy(popupWannaBuyCash.gameObject);
		};
		popupWannaBuyCash.si.ClickButtonEvent += delegate(ButtonBehaviour b, TouchSample t) {
			// If an object tagged ShopSectionFSM exists, its tab is switched; otherwise a shop
			// page is pushed and its tab switched once it is initialised.
			GameObject shopFSM = GameObject.FindGameObjectWithTag("ShopSectionFSM");
			if(shopFSM != null){
				shopFSM.GetComponent<ShopSectionFSM>().SwitchTab();
			}else{
				StartCoroutine(pushShopStandaloneShop());
			}
			Destroy(popupWannaBuyCash.gameObject);
		};
	}

	IEnumerator pushShopStandaloneShop(){
		yield return StartCoroutine(stackManager.InstantiateAndPushPageCoroutine (shopRef, delegate(LazySection initedShop) {
			(initedShop as ShopSectionFSM).SwitchTab();
		}));
	}
}	
