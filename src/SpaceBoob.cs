/*
 * Runs one MonoSingleton component that starts the billing, ad and analytics libraries once and
 * handles in-app purchases through Unibill events. PurchaseItem stores four callbacks in fields,
 * and the purchase events and server replies consume and clear them, so only one purchase is
 * tracked at a time. A purchase made with a success callback has its receipt saved as pending and
 * sent to BuyMoney, and packageBought drops that receipt once the server accepts it.
 * ValidatePendingReceipts later resends saved receipts one at a time in a coroutine and keeps only
 * the ones that fail.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using IxdeVik;
using Newtonsoft.Json.Linq;

public class SpaceBoob :MonoSingleton<SpaceBoob>
{
	/// <summary>
	/// Makes Initialize subscribe handlers and start the libraries only on its first call;
	/// subscribing again would make each Unibill event fire twice.
	/// </summary>
	bool initialized = false;
	/// <summary>
	/// Copied from Application.persistentDataPath during Initialize, and null before that.
	/// </summary>
	public static string persistentDataPath;
	/// <summary>
	/// Filled from Unibiller.AllPurchasableItems only when billing initialises with SUCCESS.
	/// </summary>
	PurchasableItem[] items;

	/// <summary>
	/// Set by PurchaseItem for the purchase in progress. Each is nulled after use, so a later event
	/// cannot reach the caller of an earlier purchase.
	/// </summary>
	System.Action<PurchasableItem,string> successCallback;
	System.Action<PurchasableItem> failureCallback;

	System.Action<PurchasableItem> validationSuccessCallback;
	System.Action<PurchasableItem, int, string> validationErrorCallback;


	string currentValidation;
	/// <summary>
	/// Item of the latest purchase made with a success callback; packageBought and
	/// genericErrorCallback report against it.
	/// </summary>
	PurchasableItem currentValidationItem;


	
	bool clearingPending;
    /// <summary>
    /// Handshake between validationLoop and the two BuyMoney callbacks. The loop waits for
    /// validationCicleCompleted, reads errorOnValidationCicle, then resets both flags.
    /// </summary>
    bool validationCicleCompleted;
    bool errorOnValidationCicle;
	
	
	static System.Action<PurchasableItem> storedPurchaseCallback;

	#region API

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Initialize ()
	{
		if (!initialized) {
			persistentDataPath = Application.persistentDataPath;
			// The shop stays marked unavailable until onInitialised reports SUCCESS.
			BoughtSectionsManager.shopAvailable=false;
			Unibiller.onBillerReady += onInitialised;
			Unibiller.onTransactionsRestored += onTransactionsRestored;
			Unibiller.onPurchaseCancelled += onCancelled;
			Unibiller.onPurchaseFailed += onFailed;
			Unibiller.onPurchaseCompleteEvent += onPurchased;
			Unibiller.onPurchaseRefunded += (PurchasableItem obj) => {
				Unibiller.clearTransactions();		
			};
			// Initialise runs only after every handler is attached, so onBillerReady cannot be
			// raised before onInitialised is listening.
			Unibiller.Initialise ();
			if (!MMLib.inizialized){
				MMLib.Configure("YOUR_MMLIB_APP_KEY", "YOUR_MMLIB_SECRET_KEY");
			}
			Vungle.init ("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID");
			FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", false, false);

			initialized = true;
		}
	}

	/// <summary>
	/// Logs the event every time, and also once per user with " Unico" appended, using a
	/// PlayerPrefs flag as the marker. Example: username "u1" and event "Shop" give the key
	/// "u1_ALREADY_SENTShop"; the first call logs "Shop" and "Shop Unico", and later calls log only
	/// "Shop".
	/// </summary>
	public static void LogEvent(string eventName) {
        FlurryAndroid.logEvent (eventName);
        
        if (PlayerPrefs.GetInt (GlobalManager.instance.username+"_ALREADY_SENT"+eventName, 0) == 0) {
            FlurryAndroid.logEvent (eventName+" Unico");
            PlayerPrefs.SetInt (GlobalManager.instance.username+"_ALREADY_SENT"+eventName, 1);
        }
    }

	/// <summary>
	/// This overload has no once-per-user variant.
	/// </summary>
	public static void LogEvent(string eventName, Dictionary<string, string> parameters) {
		FlurryAndroid.logEvent (eventName, parameters);
	}

	#endregion

	#region Unibill

	/// <summary>
	/// Gets the purchasable items.
	/// </summary>
	/// <value>The purchasable items.</value>
	public PurchasableItem[]  PurchasableItemsArray{
		get{
			return items;
		}
	}

	/// <summary>
	/// Raises the initialised event.
	/// </summary>
	/// <param name="result">Result.</param>
	void onInitialised(UnibillState result){
		Debug.Log("UNIBILL STATE : " +result);
		Unibiller.restoreTransactions();
        // Only full SUCCESS opens the shop and loads items. With errors or a critical error the
        // shop stays closed and items keeps its previous value.
        if (result==UnibillState.SUCCESS)
        {
			BoughtSectionsManager.shopAvailable=true;
			items = Unibiller.AllPurchasableItems;
		}
		else if (result == UnibillState.SUCCESS_WITH_ERRORS)
		{
			Debug.Log("UNIBILL SUCCESS_WITH_ERRORS " + Unibiller.Errors);
			BoughtSectionsManager.shopAvailable=false;
		}
		else if (result == UnibillState.CRITICAL_ERROR)
		{
			Debug.Log("UNIBILL CRITICAL_ERROR " + Unibiller.Errors);
			BoughtSectionsManager.shopAvailable=false;
		}
	}

	/// <summary>
	/// Raises the transactions restored event.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	void onTransactionsRestored (bool success){
		Debug.Log("Transactions restored.");
	}

	/// <summary>
	/// Purchase item.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="successCallback">Success callback.</param>
	/// <param name="failureCallback">Failure callback.</param>
	public void PurchaseItem(PurchasableItem item, System.Action<PurchasableItem,string> successCallback = null, System.Action<PurchasableItem> failureCallback = null,
	                         	System.Action<PurchasableItem> validationSuccessCallback = null, System.Action<PurchasableItem, int, string> validationErrorCallback = null){
		// Each call overwrites the stored callbacks, so a second purchase started before the first
		// finishes drops the first caller's callbacks. Without a successCallback, onPurchased
		// skips receipt saving and server validation.
		this.successCallback = successCallback;
		this.failureCallback = failureCallback;
		this.validationSuccessCallback = validationSuccessCallback;
		this.validationErrorCallback = validationErrorCallback;

		// The outcome arrives later through onPurchased, onCancelled or onFailed.
		Unibiller.initiatePurchase(item, string.Empty);
	}

	/// <summary>
	/// Raises the purchased event.
	/// </summary>
	/// <param name="obj">Purchase event.</param>
	void onPurchased(PurchaseEvent obj){
		Debug.Log("Purchase OK: " + obj.PurchasedItem.Id);
		
		// The item is recorded as bought locally before any server check.
		PlayerPrefsManager.SetItemBought (obj.PurchasedItem.Id);
		
		if (BoughtSectionsManager.lastJson != null) {
			BoughtSectionsManager.UpdateSections (BoughtSectionsManager.lastJson);
		}

		// Only a coin package is bought with callbacks: its receipt is kept until the server credits it.
		if (successCallback != null) {
			currentValidationItem = obj.PurchasedItem;
			// The receipt is saved before BuyMoney is sent, so if the app stops before the server
			// answers, ValidatePendingReceipts can resend it.
			PlayerPrefsManager.AddPendingReceipt (obj.PurchasedItem.Id, obj.Receipt);
			successCallback (obj.PurchasedItem, obj.Receipt);
			// Cleared so this callback cannot fire for a later purchase. The validation callbacks
			// stay set for packageBought or genericErrorCallback.
			successCallback = null;
			MMLib.instance.numbersService.BuyMoney (GlobalManager.instance.sessionId, obj.PurchasedItem.Id, obj.Receipt, packageBought, genericErrorCallback);
		}
	}

	/// <summary>
	/// Raises the cancelled event.
	/// </summary>
	/// <param name="item">Item.</param>
	void onCancelled(PurchasableItem item){
		Debug.Log("Purchase cancelled: " + item.Id);
		// A cancel is reported as code -1 through genericErrorCallback, so it reaches only
		// validationErrorCallback, if one is set; failureCallback is not called for a cancel.
		genericErrorCallback (-1, "Purchase cancelled");
	}

	/// <summary>
	/// Raises the failed event.
	/// </summary>
	/// <param name="item">Item.</param>
	void onFailed(PurchasableItem item){
		Debug.Log("Purchase failed: " + item.Id);
		// failureCallback runs first, then all four stored callbacks are cleared, ending this
		// purchase.
		if (failureCallback != null) {
			failureCallback(item);
		}
				
		successCallback = null;
		failureCallback = null;
		
		validationSuccessCallback = null;
		validationErrorCallback = null;
		
	}

	#endregion
	
	#region Receipt validation
	
	/// <summary>
	/// Returns at once; endCallback later receives the count of receipts that are still
	/// unvalidated.
	/// </summary>
	public void ValidatePendingReceipts(Action<int> endCallback) {
		StartCoroutine(validationLoop(endCallback));
	}
	
	IEnumerator validationLoop(Action<int> endCallback) {
		PlayerPrefsManager.NotValidatedTransaction[] pendingReceipts = PlayerPrefsManager.GetPendingReceipts();
		validationCicleCompleted = false;
		
		List<PlayerPrefsManager.NotValidatedTransaction> notValidated = new List<PlayerPrefsManager.NotValidatedTransaction>();
		
		foreach (PlayerPrefsManager.NotValidatedTransaction transaction in pendingReceipts) {
			MMLib.instance.numbersService.BuyMoney (GlobalManager.instance.sessionId, transaction.purchasedItem, transaction.receipt, validationCicleCompletedCallback, validationCicleCompletedWithErrorCallback);
			// Waits one frame at a time until a BuyMoney callback sets the completion flag, so
			// receipts are sent strictly one after another.
			while (!validationCicleCompleted) {
				yield return null;
			}
			
			if (errorOnValidationCicle) {
				notValidated.Add(transaction);
			}
			
			// Both flags are reset so that one receipt's failure is not counted against the next.
			validationCicleCompleted = false;
			errorOnValidationCicle = false;
		}
		
		// Example: with three saved receipts and the second rejected, the stored list is rewritten
		// to that one receipt and endCallback gets 1. With no saved receipts it gets 0.
		int pendingTransactions = notValidated.Count;
        PlayerPrefsManager.ClearPendingReceipts();
        PlayerPrefsManager.AddPendingReceipt(notValidated.ToArray());
		
		endCallback(pendingTransactions);
		
	}
	
	void validationCicleCompletedCallback(JObject response) {
		validationCicleCompleted = true;
	}
	
	/// <summary>
	/// Sets the error flag together with the completion flag; validationLoop reads it after its
	/// wait ends.
	/// </summary>
	void validationCicleCompletedWithErrorCallback(int code, string description) {
		Debug.Log(code + "-" + description);
		validationCicleCompleted = true;
		errorOnValidationCicle = true;
	}
	
	/// <summary>
	/// Handles BuyMoney success for a live purchase: it refreshes sections from the reply, then
	/// finds the first pending receipt whose purchasedItem equals currentValidationItem.Id. For
	/// example, pending items A, B, A with current item A leave B, A stored.
	/// validationSuccessCallback runs only when a receipt is removed.
	/// </summary>
	void packageBought(JObject response) {
		Debug.Log("Package bought ");
		
		BoughtSectionsManager.UpdateSections(response);
		
		PlayerPrefsManager.NotValidatedTransaction[] rawReceipts = PlayerPrefsManager.GetPendingReceipts();
		
		Debug.Log("RAW RECEIPTS " + rawReceipts.PrintToString());
		
        //Riaggiungere le ricevute
        List<PlayerPrefsManager.NotValidatedTransaction> newRawReceipts = new List<PlayerPrefsManager.NotValidatedTransaction>();
        // Copies the stored receipts into a list so that one can be removed before the rest are
        // written back.
        foreach (PlayerPrefsManager.NotValidatedTransaction receipt in rawReceipts) {
            newRawReceipts.Add(receipt);
        }
		
		
		PlayerPrefsManager.NotValidatedTransaction rec = null;
		for (int i = 0; i < rawReceipts.Length; i++) {
			if (rawReceipts[i] != null) {
				if (rawReceipts[i].purchasedItem != null) {
                    // Receipts are matched by item id only, not by receipt text.
                    if (rawReceipts[i].purchasedItem.Equals (currentValidationItem.Id)) {
                        rec = rawReceipts[i];
                        break;
                    } else {
                        Debug.Log(string.Format("{0} not equal to {1}", rawReceipts[i].purchasedItem, currentValidationItem.Id));
                    }
                } else {
                    Debug.Log("purchasedItem is null!");
                }
            } else {
                Debug.Log("Receipt is null! WTF!!");
            }
        }

		Debug.Log("RAW RECEIPTS AFTER : " + rawReceipts.PrintToString());
		
		if (rec != null) {
			newRawReceipts.Remove(rec);
			
			Debug.Log("Removing receipt");
			
			// The stored list is cleared and rewritten rather than edited in place.
			PlayerPrefsManager.ClearPendingReceipts();
			PlayerPrefsManager.AddPendingReceipt(newRawReceipts.ToArray());

			if (validationSuccessCallback != null) {
				Debug.Log("Calling validationSuccessCallback");
                validationSuccessCallback(currentValidationItem);
				
				validationErrorCallback = null;
				validationSuccessCallback = null;
			}
		} else {
			// When no receipt matches, the stored list and the validation callbacks stay
			// unchanged.
			Debug.Log("Receipt not found");
		}
	}

	/// <summary>
	/// Passes a server error or a cancel to validationErrorCallback with the current item, then
	/// clears both validation callbacks so only the first error is reported.
	/// </summary>
	void genericErrorCallback(int code, string description) {
		Debug.Log("genericErrorCallback");
		if (validationErrorCallback != null) {
            validationErrorCallback(currentValidationItem, code, description);
			
			validationErrorCallback = null;
			validationSuccessCallback = null;
		}
	}
	
	#endregion
}
