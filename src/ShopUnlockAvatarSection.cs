/*
 * Lists avatar packages as buttons showing cost and icon, and removes the right image of bought
 * ones. Tapping a button pushes a configured UnlockAvatarPackageScreen. updateUI runs again on
 * restore so that purchases are reflected.
 */
using UnityEngine;

public class ShopUnlockAvatarSection : LazySection
{

	public ButtonBehaviour[] packagesButtons;
	public string[] packagesNames;
	public LazySection packageBuyScreenRef;

	private UnlockAvatarPackageScreen buyScreen;

	public override void InitializeSection (params GameObject[] initializationData)
	{
		updateUI();
	}

	private void handlePackageButton(ButtonBehaviour b, TouchSample t){
		buyScreen = Instantiate(packageBuyScreenRef) as UnlockAvatarPackageScreen;
		buyScreen.stackManager = stackManager;
		// The button name is its index, so button "1" selects packagesNames[1] and the bundle at
		// index 1.
		buyScreen.packageName = packagesNames[int.Parse(b.name)];
		buyScreen.packageBundle = BoughtSectionsManager.availableAvatarPackListBundle[int.Parse(b.name)];
		buyScreen.bought = boughtSet.Contains(buyScreen.packageName);
		buyScreen.InitializeSection();
		stackManager.PushPage(buyScreen);
	}

	public override void OnRestore (LazySection actualSection=null)
	{
		updateUI();
	}

	System.Collections.Generic.HashSet<string> boughtSet;
	private void updateUI(){
		boughtSet = new System.Collections.Generic.HashSet<string>(BoughtSectionsManager.avatarPack);
		for(int i = 0; i < packagesButtons.Length; i++){
			// Handlers are cleared before re-adding because updateUI runs again on every restore.
			packagesButtons[i].DeleteClickEvents();
			packagesButtons[i].ClickButtonEvent += handlePackageButton;
			packagesButtons[i].name = string.Empty+i;
			GenericRowCellGraphic grcg = packagesButtons[i].GetComponent<GenericRowCellGraphic>();
			grcg.AccessoryText = BoughtSectionsManager.availableAvatarPackCostList[i].ToString();
			// The icon is named by the text before the first underscore: "abc_2" gives "abc".
			grcg.leftImage.spriteId = grcg.leftImage.GetSpriteIdByName(packagesNames[i].Split ('_')[0]);
			if(boughtSet.Contains(packagesNames[i])){
				if(grcg.rightImage){
					Destroy(grcg.rightImage.gameObject);
				}
			}
		}
	}
}
