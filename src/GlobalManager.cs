/*
 * Stores device-wide and per-user settings, purchase flags, pending purchase receipts and unsent
 * round data in player preferences, and runs the startup and login sequence that ends at the main
 * menu. Many keys are prefixed with the username held by the GlobalManager singleton, so those
 * properties read a different slot once a login changes it, and instance must already be set when
 * any of them is read. Start first waits for a one-time popup to close. It then either shows a
 * login screen or replays a stored password or access token. Login success fills the singleton's
 * session fields and refreshes bought sections, and both outcomes of that refresh continue to the
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public static class PlayerPrefsManager
{
	/// <summary>
	/// Returns true for the two section ids when BoughtSectionsManager reports them unlocked, even
	/// if no local flag was saved. Any other id falls back to the stored obscured flag, which reads
	/// false when the key is absent.
	/// </summary>
	public static bool IsItemBought(string id)
	{
		if( id == "com.welvotia.funb3rs.statistiche" && BoughtSectionsManager.statistics)
			return true;

		if( id == "com.welvotia.funb3rs.passandplay" && BoughtSectionsManager.passAndPlay)
			return true;

		return ObscuredPrefs.GetBool(id);
	}
	
	/// <summary>
	/// Only ever writes true; nothing here clears a purchase flag.
	/// </summary>
	public static void SetItemBought(string id)
	{
		ObscuredPrefs.SetBool(id, true);
	}

	/// <summary>
	/// Booleans are stored as 0/1 ints, so an absent key or any stored value other than 1 reads as
	/// false.
	/// </summary>
	public static bool mute
	{
		get{ return PlayerPrefs.GetInt("SETTING_AUDIO_MUTED", 0) == 1; }
		set{ PlayerPrefs.SetInt("SETTING_AUDIO_MUTED", value == true ? 1:0); } 
	}

	/// <summary>
	/// The key is prefixed with the current username, so each account on the device keeps its own
	/// flag; before any login the prefix is "OFFLINE".
	/// </summary>
	public static bool vistoTutorial
	{
		get{ return PlayerPrefs.GetInt(GlobalManager.instance.username + "VISTO_TUTORIAL", 0) == 1; }
		set{ PlayerPrefs.SetInt(GlobalManager.instance.username + "VISTO_TUTORIAL", value == true ? 1:0); } 
	}

	public static bool autoLogin
	{
		get{ return PlayerPrefs.GetInt("SETTING_AUTO_LOGIN_2", 0) == 1; }
		set{ PlayerPrefs.SetInt("SETTING_AUTO_LOGIN_2", value == true ? 1:0); } 
	}
	
	public static bool duePuntoZero
	{
		get { return PlayerPrefs.GetInt("DUE_PUNTO_ZERO",0) == 1;}
		set { PlayerPrefs.SetInt("DUE_PUNTO_ZERO", value == true ? 1:0); }
	}

	public static bool loggedOnceInFacebook
	{
		get { return PlayerPrefs.GetInt("LOGGED_ONCE_FACEBOOK", 0) == 1;}
		set { PlayerPrefs.SetInt("LOGGED_ONCE_FACEBOOK", value == true ? 1:0); }
	}

	public static bool updatedFacebookFriends
	{
		get { return PlayerPrefs.GetInt(GlobalManager.instance.username + "UPDATED_FACEBOOK_FRIENDS",0) == 1;}
		set { PlayerPrefs.SetInt(GlobalManager.instance.username + "UPDATED_FACEBOOK_FRIENDS", value == true ? 1:0); }
	}

	public static bool visteMoneteBonus
	{
		get { return PlayerPrefs.GetInt(GlobalManager.instance.username + "visteMoneteBonus",0) == 1;}
		set { PlayerPrefs.SetInt(GlobalManager.instance.username + "visteMoneteBonus", value == true ? 1:0); }
	}

	public static bool loginFacebook
	{
		get { return PlayerPrefs.GetInt("SETTING_AUTO_LOGIN_FACEBOOK", 0) == 1; }
		// Writing true also records loggedOnceInFacebook, while writing false leaves that flag as
		// it is, so it stays true once any Facebook login was saved.
		set{ 
			PlayerPrefs.SetInt("SETTING_AUTO_LOGIN_FACEBOOK", value == true ? 1:0); 
			
			if(value == true)
			 	loggedOnceInFacebook = true;
		}
	}

	public static bool appVotata
	{
		get { return PlayerPrefs.GetInt("APP_VOTATA", 0) == 1; }
		set{ PlayerPrefs.SetInt("APP_VOTATA", value == true ? 1:0); }
	}

	/// <summary>
	/// An absent key reads as 0.
	/// </summary>
	public static int aperturaApp
	{
		get { return PlayerPrefs.GetInt("NUMERO_APERTURA_APP_v2", 0); }
		set{ PlayerPrefs.SetInt("NUMERO_APERTURA_APP_v2", value); }
	}
	
	public static string username
	{
		get{ return PlayerPrefs.GetString("USERNAME_AUTO_LOGIN", string.Empty ); }
		set{ PlayerPrefs.SetString("USERNAME_AUTO_LOGIN", value); }
	}
	
	/// <summary>
	/// The password goes through ObscuredPrefs while the username sits in plain PlayerPrefs. Both
	/// default to empty, and Start passes them unchanged to the plain login whenever autoLogin is
	/// set.
	/// </summary>
	public static string password
	{
		get{ return ObscuredPrefs.GetString("PASSWORD_AUTO_LOGIN", string.Empty ); }
		set{ ObscuredPrefs.SetString("PASSWORD_AUTO_LOGIN", value); }
	}

	public static string accessToken
	{
		get{ return PlayerPrefs.GetString("ACCESSTOKEN_AUTO_LOGIN", string.Empty ); }
		set{ PlayerPrefs.SetString("ACCESSTOKEN_AUTO_LOGIN", value); }
	}

	public static string serializedChallengeWon
	{
		// The default is the JSON text of an empty list, so a user with no record deserializes to
		// an empty list rather than null.
		get{ return ObscuredPrefs.GetString(GlobalManager.instance.username + "SERIALIZED_CHALLENGE_WON", JsonConvert.SerializeObject(new List<string>())); }
		set{ ObscuredPrefs.SetString(GlobalManager.instance.username + "SERIALIZED_CHALLENGE_WON", value); } 
	}

	public static string serializedChallengeLost
	{
		get{ return ObscuredPrefs.GetString(GlobalManager.instance.username + "SERIALIZED_CHALLENGE_LOST", JsonConvert.SerializeObject(new List<string>())); }
		set{ ObscuredPrefs.SetString(GlobalManager.instance.username + "SERIALIZED_CHALLENGE_LOST", value); } 
	}

	private static readonly string serializedReceiptsArrayKey = "SERIALIZED_RECEIPTS_ARRAY"; 
	/// <summary>
	/// Defaults to null rather than "[]", which lets GetPendingReceipts tell a key that was never
	/// written from an empty stored array.
	/// </summary>
	private static string serializedReceiptsArray  
	{
		get{ return PlayerPrefs.GetString(serializedReceiptsArrayKey, null); }
		set{ PlayerPrefs.SetString(serializedReceiptsArrayKey, value); } 
	}

	public static string utentiBloccati
	{
		// Holds a per-user JSON string array; an absent key yields the text of an empty array.
		get{ return PlayerPrefs.GetString( GlobalManager.instance.username + "_UTENTI_BLOCCATI", JsonConvert.SerializeObject(new string[0]) ); }
		set{ PlayerPrefs.SetString(GlobalManager.instance.username + "_UTENTI_BLOCCATI", value); }
	}
	
	/// <summary>
	/// A never-written key gives a fresh empty array. Otherwise it returns whatever Json.NET
	/// deserializes, which is null if the stored text is the JSON literal null; both
	/// AddPendingReceipt overloads handle that null.
	/// </summary>
	public static NotValidatedTransaction[] GetPendingReceipts()
	{
		if(serializedReceiptsArray == null)
		{ 
			Debug.Log("Initialize PendingReceipts array");
			return new NotValidatedTransaction[0]; 
		}
		
		NotValidatedTransaction[] p = JsonConvert.DeserializeObject<NotValidatedTransaction[]>(serializedReceiptsArray);
		if(p!=null)
			Debug.Log("PendingReceipts : " + p.PrintToString());
		else
			Debug.Log("PendingReceipts : NULL!!");
		return p;
	}
	
	public static void ClearPendingReceipts()
	{
		ObscuredPrefs.DeleteKey(serializedReceiptsArrayKey);
		
		// The read-back that follows serves only to log the resulting state.
		Debug.Log("DEBUG GetPendingReceipts AFTER ClearPendingReceipts");
		GetPendingReceipts(); 
	}

	/// <summary>
	/// Reads the whole stored array, grows it by one, writes the new transaction into the last slot
	/// and reserializes everything. Example: with 2 receipts stored, p grows to length 3 and index
	/// 2 gets the new entry.
	/// </summary>
	public static void AddPendingReceipt(string purchasedItem, string receipt)
	{
		NotValidatedTransaction[] p = GetPendingReceipts();
		if(p!=null)
			Array.Resize(ref p, p.Length + 1);
		else
			p = new NotValidatedTransaction[1];
		
		p[p.Length-1] = new NotValidatedTransaction(purchasedItem, receipt);
		
		if(p!=null)
			Debug.Log("PendingReceipts : " + p.PrintToString());
		else
			Debug.Log("PendingReceipts : NULL!!");
		
		serializedReceiptsArray = Newtonsoft.Json.JsonConvert.SerializeObject(p);
		
		Debug.Log("ADDED PendingReceipt");
	}

	public static void AddPendingReceipt(params NotValidatedTransaction[] notValidatedTransactionsArray)
	{
		// Empty input returns before storage is read or rewritten.
		if(notValidatedTransactionsArray.Length == 0)
			return;

		NotValidatedTransaction[] p = GetPendingReceipts();
		
		if(p!=null)
			Array.Resize(ref p, p.Length + notValidatedTransactionsArray.Length);
		else
			p = new NotValidatedTransaction[notValidatedTransactionsArray.Length];

		// New items are copied to the tail of the grown array. Example: with 3 stored and 2
		// passed, p has length 5, start_index is 3, and slots 3 and 4 receive items 0 and 1.
		int start_index = p.Length - notValidatedTransactionsArray.Length;
		for( int i=start_index; i<p.Length; ++i)
			p[i] = notValidatedTransactionsArray[i-start_index];

		if(p!=null)
			Debug.Log("PendingReceipts : " + p.PrintToString());
		else
			Debug.Log("PendingReceipts : NULL!!");
		
		serializedReceiptsArray = Newtonsoft.Json.JsonConvert.SerializeObject(p);
		
	}


	/// <summary>
	/// Pairs a purchased item id with its store receipt until validation; the parameterless
	/// constructor lets Json.NET build instances when reading the stored array.
	/// </summary>
	public class NotValidatedTransaction
	{
		public string purchasedItem;
		public string receipt;
		
		public NotValidatedTransaction()
		{
			this.purchasedItem = null;
			this.receipt = null;
		}
		
		public NotValidatedTransaction(string purchasedItem, string receipt)
		{
			this.purchasedItem = purchasedItem;
			this.receipt = receipt;
		}
		
		/// <summary>
		/// The receipt is left out, so logging through PrintToString shows only the item id.
		/// </summary>
		public override string ToString()
		{
			return string.Format ("[NotValidatedTransaction - purchasedItem {0}]", purchasedItem);
		}
	}

	/// <summary>
	/// Stored per user as a JSON array; a missing key defaults to an empty array, so the result is
	/// an empty list, not null.
	/// </summary>
	public static List<PlayerRoundData> GetPendingRounds()
	{
		string s = ObscuredPrefs.GetString(GlobalManager.instance.username + "__PLAYER_ROUNDS_DATA", JsonConvert.SerializeObject(new PlayerRoundData[0]));
		List<PlayerRoundData> ret = JsonConvert.DeserializeObject<PlayerRoundData[]>(s).ToList();
		return ret;
	}

	/// <summary>
	/// Overwrites the whole stored list, so callers must pass every round they want to keep.
	/// </summary>
	public static void SavePendingRounds(List<PlayerRoundData> prd)
	{
		ObscuredPrefs.SetString(GlobalManager.instance.username + "__PLAYER_ROUNDS_DATA", JsonConvert.SerializeObject(prd));
	}
}



/// <summary>
/// Scene singleton holding session state such as username, session id, token and credits, and
/// running the startup flow; other code reaches it through instance.
/// </summary>
public class GlobalManager : MonoBehaviour 
{
	public bool distanceTresholdActive = true;
	public string username = "OFFLINE";
	public LoginModality loginModality = LoginModality.Offline;
	public AchievementLogicController alc;
	public FingerManagerPrecedence fmp;
 	public static GlobalManager instance;
	public string sessionId;
	public string myAccessToken;
	public string facebookId = string.Empty;
	public string loginPrefabPath;
	public string mainMenuPrefabPath;
	public string myAvatarUrl;
	public GameObject loginGameObject;
	public LoginManager lm;
	public GameObject buildNumber;
	public string languageCode;
	private int _crediti;
	/// <summary>
	/// The setter also pushes the value to the main menu credit label when that menu exists, so
	/// assigning here keeps the display in step.
	/// </summary>
	public int crediti
	{
		get { return _crediti; }
		set 
		{
			_crediti = value;
			if(MenuPrincipaleManager.instance != null)
			{
				MenuPrincipaleManager.instance.textCrediti.text = _crediti + string.Empty;
				MenuPrincipaleManager.instance.textCrediti.Commit();
			}
		}
	}
	public GameObject loading;

	/// <summary>
	/// Start sets this to 0 while the popup is open and polls it every frame until other code sets
	/// a non-zero value.
	/// </summary>
	public int duePuntoZeroStatus;

	public UserValute userValute;
	
	/// <summary>
	/// Sets instance before the username-keyed preferences can be read. Every system language
	/// except Italian maps to "EN", and the base item is marked bought on each launch.
	/// </summary>
	void Awake()
	{
		instance = this;

		switch( Application.systemLanguage )
		{
			case SystemLanguage.Italian:
				languageCode = "IT";
				break;
			default:
				languageCode = "EN";
				break;
		}

		PlayerPrefsManager.SetItemBought("com.welvotia.funb3rs.base");
	}

	IEnumerator Start () 
	{ 
		// Start runs as a coroutine, so it can pause on the popup loop without blocking the frame.
		Application.targetFrameRate = 35;
		MonoSingleton<SpaceBoob>.Instance.Initialize();

		Instantiate(buildNumber);

		if(PlayerPrefsManager.duePuntoZero == false)
		{
			// Input through fmp is disabled while the popup is up and re-enabled after it closes;
			// the duePuntoZero flag makes the popup appear only until its first completion.
			GlobalManager.instance.fmp.enabled = false;
			
			GameObject duepuntozero = Instantiate(Resources.Load("Prefab/PopupDuePuntoZero")) as GameObject;
			duePuntoZeroStatus = 0;
			
			while(duePuntoZeroStatus == 0)
				yield return null;

			Destroy(duepuntozero);
			PlayerPrefsManager.duePuntoZero = true;
			GlobalManager.instance.fmp.enabled = true;
		}
		
		if(PlayerPrefsManager.autoLogin == false)
		{	//Non si è già loggato una volta
			// Reuses an object tagged "Login" if the scene already has one, otherwise instantiates
			// the prefab; its Procedi event leads to ProcediAlMenu.
			if(GameObject.FindGameObjectWithTag("Login") == null)
				loginGameObject = Instantiate(loginPrefab) as GameObject;	
			else
				loginGameObject = GameObject.FindGameObjectWithTag("Login");
			
			lm = loginGameObject.GetComponent<LoginManager>();
			lm.Procedi += ProcediAlMenu;
		}
		else
		{	//Si è già loggato una volta
			// Shows the splash at a random 20 to 30 percent, then replays the saved plain
			// credentials or the saved Facebook token, chosen by loginFacebook.
			GameObject loadSplash = Instantiate( LoadingSplashPrefab ) as GameObject;
			loadSplash.GetComponent<LoadingSplash>().SetPercentage(UnityEngine.Random.Range(0.2f, 0.3f));
			
			if(PlayerPrefsManager.loginFacebook == false)
			{
				IxdeVik.MMLib.instance.loginService.LoginUsingPlainUser(
					PlayerPrefsManager.username,
					PlayerPrefsManager.password,
					OnSuccessCalnezaLogin,
					OnFailureCalnezaLogin
				);
			}
			else
			{
				IxdeVik.MMLib.instance.loginService.LoginUsingFacebookWithAccessToken(
					PlayerPrefsManager.accessToken,
					FacebookLoginSuccess,
					FacebookLoginFailed
				);
			}
		}
	}
	
	public GameObject loginPrefab, LoadingSplashPrefab, mainMenuPrefab;
	GameObject mp;
	
	private tk2dTextMesh debugLog;

	private void Prune()
	{
		MMLib.instance.numbersService.PruneChallenges( ( JObject jobj ) =>
		       	{ 
			       	debugLog.text = jobj.ToString(); debugLog.Commit(); Prune();
		       	}, ( int i, string e ) =>
			   	{ debugLog.text = i + ":" + e; debugLog.Commit(); Prune(); }
	   	);
	}

 

	void OnSuccessCalnezaLogin(JObject obj)
	{
		LoadingSplash.instance.SetPercentage(UnityEngine.Random.Range(0.4f, 0.5f));
		// The plain-login response is parsed with the same answer type as the Facebook login, but
		// no access token or Facebook id is copied here.
		FacebookLoginSuccessAnswerData flsad = JsonConvert.DeserializeObject<FacebookLoginSuccessAnswerData>(obj.ToString());
		
		GlobalManager.instance.loginModality = LoginModality.Calneza;
		GlobalManager.instance.sessionId = flsad.Success.SessionId;
		GlobalManager.instance.username = flsad.Success.Username;
		GlobalManager.instance.alc.sa = flsad.Success.Achievements.ToList();
		GlobalManager.instance.myAvatarUrl = flsad.Success.Avatar;
		GlobalManager.instance.crediti = flsad.Success.Credits;
		
		
		PlayerPrefsManager.autoLogin = true;
		PlayerPrefsManager.loginFacebook = false;
		
		PushSample.instance.Initialize();
		// Random.Range with equal bounds always returns 0.6.
		LoadingSplash.instance.SetPercentage(UnityEngine.Random.Range(0.6f, 0.6f));
		
		
		// Success and failure of the section refresh both go on to the menu, so a failed refresh
		// does not block login.
		BoughtSectionsManager.UpdateSections(
			(JObject json) =>
			{
				StartCoroutine(ProcediConLoading());
			},
			(int i, string s) =>
			{
				StartCoroutine(ProcediConLoading());
			}
		);
	}
	
	void OnFailureCalnezaLogin(int errorCode, string errorDescription)
	{
		// Removes any fullscreen popup and hides the loading object by scaling it to zero, then
		// shows the login screen the same way Start does.
		Destroy( GameObject.FindGameObjectWithTag("PopupTuttoSchermo") );
		loading.transform.localScale = Vector3.zero;
		
		if(GameObject.FindGameObjectWithTag("Login") == null)
			loginGameObject = Instantiate(loginPrefab) as GameObject;	
		else
			loginGameObject = GameObject.FindGameObjectWithTag("Login");
		
		lm = loginGameObject.GetComponent<LoginManager>();
		lm.Procedi += ProcediAlMenu;
	}



	void FacebookLoginSuccess(JObject jsonAnswer)
	{
		LoadingSplash.instance.SetPercentage(UnityEngine.Random.Range(0.4f, 0.5f));
		
		Debug.Log("LOGIN: OK");
		
		FacebookLoginSuccessAnswerData flsad = JsonConvert.DeserializeObject<FacebookLoginSuccessAnswerData>(jsonAnswer.ToString());
		
		GlobalManager.instance.loginModality = LoginModality.Facebook;
		GlobalManager.instance.sessionId = flsad.Success.SessionId;
		GlobalManager.instance.username = flsad.Success.Username;
		GlobalManager.instance.myAccessToken = flsad.Success.AccessToken;
		GlobalManager.instance.alc.sa = flsad.Success.Achievements.ToList();
		GlobalManager.instance.myAvatarUrl = flsad.Success.Avatar;
		GlobalManager.instance.crediti = flsad.Success.Credits;
		GlobalManager.instance.facebookId = flsad.Success.FacebookId;

		// Saving the returned token lets the next launch log in with it instead of prompting
		// again.
		PlayerPrefsManager.accessToken = flsad.Success.AccessToken;
		PlayerPrefsManager.autoLogin = true;
		PlayerPrefsManager.loginFacebook = true;

		PushSample.instance.Initialize();
		
		LoadingSplash.instance.SetPercentage(UnityEngine.Random.Range(0.5f, 0.6f));
		
		UpdateListaAmiciDiFacebook();
	}

	/// <summary>
	/// On failure this method runs again after a 2-second pause, so it keeps retrying until the
	/// friends update succeeds.
	/// </summary>
	public void UpdateListaAmiciDiFacebook()
	{
		IxdeVik.MMLib.instance.loginService.UpdateListaAmiciDiFacebook( GlobalManager.instance.username, GlobalManager.instance.myAccessToken, (JObject j )=>{
			PlayerPrefsManager.updatedFacebookFriends = true;

			LoadingSplash.instance.SetPercentage(UnityEngine.Random.Range(0.65f, 0.8f));

			// Sections are refreshed only after the friend list update succeeds, and either
			// refresh outcome proceeds to the menu.
			BoughtSectionsManager.UpdateSections(
				(JObject json) =>
				{
					StartCoroutine(ProcediConLoading());
				},
				(int i, string s) =>
				{
					StartCoroutine(ProcediConLoading());
				}
			);
		},
		(int i, string s) =>
		{
			StartCoroutine(RiprovaUpdateListaAmiciDiFacebook());
		}
		);
	}

	IEnumerator RiprovaUpdateListaAmiciDiFacebook()
	{
		// The two-second wait spaces out the retries of a failing friend list update.
		yield return new WaitForSeconds(2f);
		UpdateListaAmiciDiFacebook();
	}
	
	/// <summary>
	/// After a token login fails, logs out and starts an interactive Facebook login asking for
	/// email permission; a failure there goes to OnFailureCalnezaLogin, which shows the login
	/// screen. If the logout itself fails, autoLogin is cleared and scene 0 is reloaded, so the
	/// next Start shows the login screen.
	/// </summary>
	void FacebookLoginFailed( int errorCode, string errorMessage )
	{
		IxdeVik.MMLib.instance.facebookClient.Logout(
			(JObject json)=>
			{
				IxdeVik.MMLib.instance.loginService.LoginUsingFacebook(
					new string[]{"email"},
					FacebookLoginSuccess,
					OnFailureCalnezaLogin
				);
			},
			(int i, string s)=>
			{
				PlayerPrefsManager.autoLogin = false;
				Application.LoadLevel(0);
			}
		);
	}
	
	/// <summary>
	/// Fills the splash to 100 percent and waits about half a second before opening the menu.
	/// </summary>
	IEnumerator ProcediConLoading()
	{	LoadingSplash.instance.SetPercentage(1.0f);
		
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 0.6f));
		ProcediAlMenu();
	}
	
	
	void ProcediAlMenu()
	{
		StartCoroutine(ProcediAlMenuIterator());
	}
	
	IEnumerator ProcediAlMenuIterator()
	{	
		// Disables fmp, destroys the login object and any fullscreen popup, creates the menu and
		// hides the loading object.
		GlobalManager.instance.fmp.enabled = false;

		Destroy(loginGameObject);
		Destroy( GameObject.FindGameObjectWithTag("PopupTuttoSchermo") );
		
		mp = Instantiate(mainMenuPrefab) as GameObject;
		
		loading.transform.localScale = Vector3.zero;
		yield break;
	}
	
	public void IstanziaMainMenu()
	{
		// Keeps the menu in mp so ReloadLevel can destroy it later.
		mp = Instantiate(mainMenuPrefab) as GameObject;
	}
	
	public void ReloadLevel()
	{
		// Always creates a fresh login object, without looking for an existing one, and subscribes
		// ProcediAlMenu to its Procedi event again.
		Destroy(mp);
		
		loginGameObject = Instantiate(loginPrefab) as GameObject;	
		lm = loginGameObject.GetComponent<LoginManager>();
		lm.Procedi += ProcediAlMenu;
	}
}
