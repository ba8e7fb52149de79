// Stand-in for the Unibill in-app billing plugin. Items come from the game's inventory data file
// (src/Resources/unibillInventory.json). Every purchase answers unpaid (onPurchaseFailed); only a
// test's own call (TestCompletePurchase) makes the next purchase of an item complete; restoreTransactions
// replays only TestOwnedItems. All events are raised on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS,
    CRITICAL_ERROR
}

public class PurchasableItem
{
    public string Id { get; private set; }
    public string localizedPriceString { get; private set; }

    public PurchasableItem(string id, string localizedPriceString) { Id = id; this.localizedPriceString = localizedPriceString; }

    public override string ToString() { return Id; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; private set; }
    public string Receipt { get; private set; }

    public PurchaseEvent(PurchasableItem item, string receipt) { PurchasedItem = item; Receipt = receipt; }
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseRefunded;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    public const string InventoryFileName = "unibillInventory.json";

    /// <summary>The inventory file: by default src/Resources/unibillInventory.json above the program or the current folder.</summary>
    public static string InventoryPath = FindInventory();

    /// <summary>FOR TESTS ONLY: ids that restoreTransactions replays as owned.</summary>
    public static readonly List<string> TestOwnedItems = new List<string>();

    /// <summary>Item id -> receipt of the next purchase of that item, which completes (see TestCompletePurchase).</summary>
    static readonly Dictionary<string, string> testPaid = new Dictionary<string, string>();

    public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];
    public static string[] Errors { get; private set; } = new string[0];

    /// <summary>Reads the inventory; onBillerReady(SUCCESS) on a later frame, CRITICAL_ERROR if it cannot be read.</summary>
    public static void Initialise()
    {
        UnityEngine.Engine.Later(() =>
        {
            UnibillState state;
            try
            {
                AllPurchasableItems = JObject.Parse(File.ReadAllText(InventoryPath))["items"]
                    .Select(i => new PurchasableItem((string)i["id"], (string)i["price"])).ToArray();
                Errors = new string[0];
                state = UnibillState.SUCCESS;
            }
            catch (Exception e)
            {
                Errors = new[] { "Inventory not readable (" + InventoryPath + "): " + e.Message };
                state = UnibillState.CRITICAL_ERROR;
            }
            if (onBillerReady != null) onBillerReady(state);
        });
    }

    /// <summary>Replays each of TestOwnedItems as a completed purchase, then onTransactionsRestored(true).</summary>
    public static void restoreTransactions()
    {
        UnityEngine.Engine.Later(() =>
        {
            foreach (string id in TestOwnedItems.ToList())
                if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(Item(id), "test-receipt-" + id));
            if (onTransactionsRestored != null) onTransactionsRestored(true);
        });
    }

    public static void clearTransactions() { TestOwnedItems.Clear(); }

    /// <summary>No payment is ever made: answers onPurchaseFailed on a later frame (unless a test paid for it).</summary>
    public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
    {
        string receipt;
        if (testPaid.TryGetValue(item.Id, out receipt))
        {
            testPaid.Remove(item.Id);
            UnityEngine.Debug.Log("[Unibill] purchase of " + item.Id + ": paid by the test");
            UnityEngine.Engine.Later(() => { if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(item, receipt)); });
            return;
        }
        UnityEngine.Debug.Log("[Unibill] purchase of " + item.Id + " " + item.localizedPriceString + ": not paid");
        UnityEngine.Engine.Later(() => { if (onPurchaseFailed != null) onPurchaseFailed(item); });
    }

    public static void initiatePurchase(string purchasableId, string developerPayload = "")
    {
        initiatePurchase(Item(purchasableId), developerPayload);
    }

    /// <summary>FOR TESTS ONLY: the next purchase of that item the game starts completes (onPurchaseCompleteEvent
    /// with this receipt, on a later frame) instead of failing, as if the player paid.</summary>
    public static void TestCompletePurchase(string id, string receipt = "test-receipt")
    {
        testPaid[id] = receipt;
    }

    static PurchasableItem Item(string id)
    {
        return AllPurchasableItems.FirstOrDefault(i => i.Id == id) ?? new PurchasableItem(id, "");
    }

    static string FindInventory()
    {
        foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "src", "Resources", InventoryFileName);
                if (File.Exists(p)) return p;
            }
        return Path.Combine("src", "Resources", InventoryFileName);
    }
}
