/*
 * Drives one shop entry. At start it finds the store item whose Id equals package, shows that
 * item's localized price on the buy button, and hides the button if the item is recorded as bought
 * or the owned check passes. A buy click sends the item at the found index to the purchase call.
 * An info click copies this entry's index, sprite id and owned flag into static fields, then
 * pushes the item-info page.
 */
using UnityEngine;

public class BottoneCompraPacchetto : MonoBehaviour {
	
	public string package;
    int indice;
	
	public ButtonBehaviour info, compra;

    public string spriteId;

    /// <summary>
    /// These statics are shared by all entries, and each info click overwrites them.
    /// </summary>
    public static int idScelto;
    public static string spriteIdScelta;
    public static bool alreadyHave;

    public string checkIfAlreadyHave;

    private bool _alreadyHave;
  
    void Start() {
        _alreadyHave = false;

        try
        {
            // If no item matches, indice stays 0, and the bought check and the buy click then use
            // item 0. With duplicate ids, the last match wins.
            for (int i = 0; i < SpaceBoob.Instance.PurchasableItemsArray.Length; ++i)
            {
                if (SpaceBoob.Instance.PurchasableItemsArray[i].Id == package)
                {
                    compra.gameObject.GetComponentInChildren<tk2dTextMesh>().text = 
                        SpaceBoob.Instance.PurchasableItemsArray[i].localizedPriceString;
                    compra.gameObject.GetComponentInChildren<tk2dTextMesh>().Commit();
                    indice = i;
                }
            }
        

            compra.ClickButtonEvent += HandleClickButtonEvent;

            if(PlayerPrefsManager.IsItemBought(SpaceBoob.Instance.PurchasableItemsArray[indice].Id))
            {
                compra.gameObject.transform.localScale = Vector3.zero;
            }
            else if(!string.IsNullOrEmpty(checkIfAlreadyHave) &&
            BoughtSectionsManager.CheckIfIAlreadyHave(checkIfAlreadyHave)) {
                _alreadyHave = true;
                compra.gameObject.transform.localScale = Vector3.zero;
            }

            Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
        }
        catch (System.Exception e)
        {
            
            Debug.Log("Something went wrong: " + e.ToString());
        }

        // This is outside the try, so the info button is wired even when store setup throws.
        info.ClickButtonEvent += VaiAPaginaInfo;
    }

    void OnDestroy() {
        Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
    }

    void HandleonPurchaseCompleteEvent(PurchaseEvent obj){
        // Every completed purchase is recorded, not only this package's, because each entry's
        // handler receives all purchases.
        PlayerPrefsManager.SetItemBought(obj.PurchasedItem.Id);
        if (obj.PurchasedItem.Id == package) {
            compra.gameObject.transform.localScale = Vector3.zero;
            BoughtSectionsManager.UpdateSections(BoughtSectionsManager.lastJson);
        }
    }

    void VaiAPaginaInfo(ButtonBehaviour arg1, TouchSample arg2) {
        alreadyHave = _alreadyHave;
        idScelto = indice;
        spriteIdScelta = spriteId;
        SettingsSectionFSM.instance.pageManager.InstantiateAndPushPage(ShopSectionFSM.instance.itemInfoPage);
    }

    void HandleClickButtonEvent(ButtonBehaviour arg1, TouchSample arg2) {
        SpaceBoob.Instance.PurchaseItem(SpaceBoob.Instance.PurchasableItemsArray[indice]);
    }

}
