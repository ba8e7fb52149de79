/*
 * Holds the player's purchased sections, avatar packs and credits as static state, refreshed from
 * the numbers service's bought-items JSON. UpdateSections with callbacks requests the data and
 * routes the reply through UpdateSections(JObject). That method deserializes it into
 * BoughtJSONContainer, merges in purchases recorded by PlayerPrefsManager, and pushes the credit
 * count to the main menu label, if one exists, and to GlobalManager. It then raises CashUpdated.
 * CheckIfIAlreadyHave reads lastBought, so it needs one completed update first. UpdateMonete sets
 * a credit value directly through the same label-and-event path.
 */
using System;
using System.Linq;
using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Mirrors the reply's top-level shape, where the payload sits under a Success key.
/// </summary>
public class BoughtJSONContainer{
	
	public BoughtJSON Success;
}

public class BoughtJSON{

	public string[] AvatarPack;
	
	public string[] Sections;
	
	/// <summary>
	/// Kept as a string here and parsed to an int when applied.
	/// </summary>
	public string Credits;

}

public static class BoughtSectionsManager {
	
	public const int COSTO_PASS_AND_PLAY = 5000;
	public const int COSTO_STATISTICHE = 20000;
	public const int COSTO_PACCHETTO_AVATAR = 10000;
    public const string PASS_AND_PLAY_KEY = "PassAndPlay";
    public const string STATISTIC_KEY = "Statistics";

	public static bool passAndPlay = false;
	public static bool statistics = false;
	public static string[] avatarPack = new string[0];
	
	public static bool shopAvailable = false;



	/// <summary>
	/// This and the next two arrays are parallel: index i gives a pack's name, its bundle string
	/// and its cost.
	/// </summary>
	public static string[] availableAvatarPackList = new string[]{
		"base_RGBA32",
		"animal_RGBA32",
		"famous_RGBA32",
		"flag_RGBA32"

	};
	public static string[] availableAvatarPackListBundle = new string[]{
		"com.welvotia.funb3rs.base",
		"com.welvotia.funb3rs.avatar0",
		"com.welvotia.funb3rs.avatar1",
		"com.welvotia.funb3rs.avatar2",
	};
	public static int[] availableAvatarPackCostList = new int[]{
		COSTO_PACCHETTO_AVATAR,
		COSTO_PACCHETTO_AVATAR,
		COSTO_PACCHETTO_AVATAR,
		COSTO_PACCHETTO_AVATAR
	};
	
	public static int[] availableCoinPackagePayload = new int[]{5000,12500,27000,55000,110000,250000,500000};
	


	/// <summary>
	/// Raised with the new credit total after either update path.
	/// </summary>
	public static event Action<int> CashUpdated;

    public static BoughtJSONContainer lastBought;
    public static JObject lastJson;
    /// <summary>
    /// The success callback runs after the static state has been refreshed, so it can already read
    /// lastBought and the flags.
    /// </summary>
    public static void UpdateSections(Action<JObject> successAction = null,Action<int,string> errorAction = null){
       MMLib.instance.numbersService.GetBoughtItems(GlobalManager.instance.sessionId,(JObject json)=>
                                       {UpdateSections(json);
                                           if (successAction != null) successAction(json);
                                         },errorAction);
        
    }
    
	/// <summary>
	/// Checks server-side section names first, then the merged avatarPack list, which also holds
	/// packs recorded locally.
	/// </summary>
	public static bool CheckIfIAlreadyHave(string s){
		if (lastBought.Success.Sections.Contains(s)) return true;
		if(avatarPack.Contains(s))return true;
        
		return false;
	}
	
	/// <summary>
	/// Leaves lastBought alone, so its Credits string can differ from GlobalManager's count until
	/// the next UpdateSections.
	/// </summary>
	public static void UpdateMonete(int monete){
		
		if(MenuPrincipaleManager.instance != null)
		{
			MenuPrincipaleManager.instance.textCrediti.text = monete+"";
			MenuPrincipaleManager.instance.StartCoroutine(TransformExtensions.Bounce(MenuPrincipaleManager.instance.textCrediti.transform));
			MenuPrincipaleManager.instance.textCrediti.Commit();
		}
		
		GlobalManager.instance.crediti = monete;
		
		if(CashUpdated != null) CashUpdated(GlobalManager.instance.crediti);
		
	}
	
	public static void UpdateSections(JObject json){
        lastJson = json;
		 // Round-trips through the JSON text to bind the reply to the typed container.
		 lastBought = JsonConvert.DeserializeObject<BoughtJSONContainer>(json.ToString());

        // Cleared first: IsItemBought answers from these flags too, which may still be another account's.
        passAndPlay = statistics = false;
        passAndPlay = lastBought.Success.Sections.Contains(PASS_AND_PLAY_KEY) || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.passandplay");
        statistics = lastBought.Success.Sections.Contains(STATISTIC_KEY) || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche");
		avatarPack = lastBought.Success.AvatarPack;

        // Example: server packs [base_RGBA32] plus a local avatar1 purchase give [base_RGBA32,
        // famous_RGBA32]; a pack recorded in both places appears twice, which Contains checks
        // tolerate.
        var avPackList = avatarPack.ToList();
        if (PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.avatar0")) avPackList.Add("animal_RGBA32");
        if (PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.avatar1")) avPackList.Add("famous_RGBA32");
        if (PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.avatar2")) avPackList.Add("flag_RGBA32");

        avatarPack = avPackList.ToArray();

		if(MenuPrincipaleManager.instance != null)
		{
			MenuPrincipaleManager.instance.textCrediti.text = lastBought.Success.Credits;
			MenuPrincipaleManager.instance.StartCoroutine(TransformExtensions.Bounce(MenuPrincipaleManager.instance.textCrediti.transform));
			MenuPrincipaleManager.instance.textCrediti.Commit();
		}
		
		// Int32.Parse throws if Credits is not a plain integer, and then CashUpdated is not
		// raised.
		GlobalManager.instance.crediti = Int32.Parse(lastBought.Success.Credits);
      
		if(CashUpdated != null) CashUpdated(GlobalManager.instance.crediti);

	}
	
}
