/*
 * Fills an info page for the purchasable item at index BottoneCompraPacchetto.idScelto in
 * SpaceBoob's item array, setting three texts and a sprite and hiding the buy button when the item
 * is already owned. A click on the button asks SpaceBoob to buy that item, and each completed
 * Unibiller purchase is recorded in PlayerPrefsManager. The static Unibiller subscription is
 * removed in OnDestroy.
 */
using UnityEngine;

public class ItemPageFSM : LazySection
{
	public ButtonBehaviour bb;
	public tk2dTextMesh sopra;
	public tk2dTextMesh sotto;
	public tk2dTextMesh titolo;
	public tk2dSprite sprite;

	#region implemented abstract members of LazySection

	public override void InitializeSection (params GameObject[] initializationData)
	{
		if(PlayerPrefsManager.IsItemBought(SpaceBoob.Instance.PurchasableItemsArray[BottoneCompraPacchetto.idScelto].Id) ||
		   BottoneCompraPacchetto.alreadyHave){
			// The button is hidden by scaling it to zero; HandleonPurchaseCompleteEvent hides it
			// the same way.
			bb.gameObject.transform.localScale = Vector3.zero;
		}
		bb.ClickButtonEvent += HandleClickButtonEvent;
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;

		try{
			// The key is the item Id with dots turned into underscores plus a suffix, so Id "a.b"
			// gives "a_b_INFO0"; on any exception a fixed key is used instead.
			sopra.text = (SpaceBoob.Instance.PurchasableItemsArray[BottoneCompraPacchetto.idScelto].Id.Replace('.','_')+"_INFO0").t();
			sopra.Commit();
		}catch(System.Exception){
			sopra.text = "com_welvotia_funb3rs_turbo3_INFO0".t();
			sopra.Commit();
		}

		try{
			sotto.text = (SpaceBoob.Instance.PurchasableItemsArray[BottoneCompraPacchetto.idScelto].Id.Replace('.','_')+"_INFO1").t();
			sotto.Commit();
		}catch(System.Exception){
			sotto.text = "com_welvotia_funb3rs_turbo3_INFO1".t();
			sotto.Commit();
		}

		try{
			titolo.text = (SpaceBoob.Instance.PurchasableItemsArray[BottoneCompraPacchetto.idScelto].Id.Replace('.','_')+"_NOMEINFOPAGE").t();
			titolo.Commit();
		}catch(System.Exception){
			titolo.text = "com_welvotia_funb3rs_turbo3_NOMEINFOPAGE".t();
			titolo.Commit();
		}

		sprite.spriteId = sprite.GetSpriteIdByName(BottoneCompraPacchetto.spriteIdScelta);

	}

	void HandleClickButtonEvent (ButtonBehaviour arg1, TouchSample arg2)
	{
		try{

			SpaceBoob.Instance.PurchaseItem(SpaceBoob.Instance.PurchasableItemsArray[BottoneCompraPacchetto.idScelto]);

		}catch(System.Exception e){
			Debug.Log(e.ToString());}
	}
	
	void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
	{
		Debug.Log("EVENTO: "+obj.ToString());
		// Every completed purchase is recorded, but the button hides only when the Id matches the
		// shown item.
		PlayerPrefsManager.SetItemBought(obj.PurchasedItem.Id);
		if(obj.PurchasedItem.Id == SpaceBoob.Instance.PurchasableItemsArray[BottoneCompraPacchetto.idScelto].Id){
			bb.transform.localScale = Vector3.zero;
		}
	}

	void OnDestroy ()
	{
		// Without this, the static event would keep calling into a destroyed page.
		Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
	}
	
	#endregion
}
