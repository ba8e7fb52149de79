/*
 * Runs the chat section. A first page lists recent opponents, filtered by a typed name prefix, and
 * tapping one slides in a second page that loads and then polls that conversation. Every App42
 * storage call is asynchronous, and each callback class reaches the screen through the static
 * instance set in Awake. Start fetches the recent-opponents document, and its callback fills
 * userData and builds the list. Opening a chat sets actualCollection, loads the 25 newest
 * messages, then chains polls 2.5 seconds apart. messaggi and idMessaggi hold what is already
 * shown, so polls add only new messages.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeVik;
using System.Linq;

public class ChatSectionFSM : MonoBehaviour {

	/// <summary>
	/// Database and collection names passed to the App42 queries below.
	/// </summary>
	private string dbName = "TestDb";
	private string recentChallengedCollection = "Recent_Challenged_User_Collection";
	private string chatCollection = "Chat_Collection";
	public GiraGira loading;
	
	public ButtonBehaviour backButton;
	public ButtonBehaviour backToMainPageButton;
	
	/// <summary>
	/// Each opponent's name mapped to the date that orders the list, newest first.
	/// </summary>
	public Dictionary<string , DateTime> userData;
	/// <summary>
	/// Built from userData on the first InitializeList only; later filter changes reuse it
	/// unchanged.
	/// </summary>
	public List<UserEDateTime> users;
	public GameObject rowPrefab;
	public GameObject scrollPrefab;
	
	public OpenKeyboard openKeyboard;
	public tk2dTextMesh textFilter;
	public ButtonBehaviour bb;
	
	public static ChatSectionFSM instance;
	
	private string filter = string.Empty;
	
	
	com.shephertz.app42.paas.sdk.csharp.storage.Query query;
	/// <summary>
	/// Messages shown for each chat collection name, oldest first, as loaded and then extended by
	/// polling.
	/// </summary>
	public Dictionary<string, List<MessaggioChat>> messaggi;
	// The stored messages already shown, by document id: two messages with the same text are two documents.
	public HashSet<string> idMessaggi = new HashSet<string>();
	
	/// <summary>
	/// Fields of App42's JSON error body, matched by name when GetLastMessagesCallback deserializes
	/// an exception message.
	/// </summary>
	public class App42ErrorJSON
	{
		public string httpErrorCode;
    	public string appErrorCode;
    	public string message;
    	public string details;
	}
	
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		string key = "Username";
		string value = GlobalManager.instance.username;

		
		messaggi = new Dictionary<string, List<MessaggioChat>>();
		
		ChatSectionFSM.instance.userData = new Dictionary<string, DateTime>();
		// The recent-opponents lookup matches documents whose Username equals the signed-in name.
		query = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.Build(key, value, com.shephertz.app42.paas.sdk.csharp.storage.Operator.EQUALS);
		
		try
		{
		
		MMLib.instance.storageService.SetSessionId(GlobalManager.instance.sessionId);
		
		}
		catch(Exception e)
		{
			Debug.Log(e.ToString() + " - Should not happen");
		}		
		
		// The reply lands in GetRecentUserCallback, which calls InitializeList(true).
		GetRecentUsers();
		backToMainPageButton.ClickButtonEvent+= BackToPaginaUno;
		bb.ClickButtonEvent+= HandleClickButtonEvent;
		openKeyboard.TextChangeEvent+= HandleTextChangeEvent;
		
		
		
	}

	void HandleClickButtonEvent (ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(openKeyboard.OpenKeyboardToText(this.textFilter, TypeText.ALPHANUMERIC, "Username",6, false, string.Empty));
	}
	
	void HandleTextChangeEvent (string text)
	{
		// Each change rebuilds the list from the cached users with the new prefix. Passing false
		// keeps an empty result from showing the no-users notice.
		this.filter = text;
		verticalScroll.ClearList();
		InitializeList(false);
	}
	
	void GetChats()
	{
		MMLib.instance.storageService.FindDocumentsByQuery
            (dbName,
             chatCollection,
                query,
                new GetChatsCallback());
		
	}
	
	void GetRecentUsers()
	{
		MMLib.instance.storageService.FindDocumentsByQuery
            (dbName,
             recentChallengedCollection,
                query,
                new GetRecentUserCallback());
		
	}
	
	void PrintDictionary()
	{
		string toprint = string.Empty;
		
		foreach (var item in ChatSectionFSM.instance.userData) {
			toprint+= item.Key + "," + item.Value + "\n";
		}
		
		Debug.Log(toprint);
		
		
	}
	
	void InitializeList(bool firstTime = true)
	{
		// Rebuilds the scroll from scratch. The old scroll object is destroyed and a fresh one is
		// placed 145 units below page0root's origin.
		if(scrollGO != null)
			Destroy(scrollGO);
		
		scrollGO = Instantiate(scrollPrefab) as GameObject;
		
		scrollGO.transform.parent = page0root.transform;
		scrollGO.transform.localPosition = Vector3.down*145;
		verticalScroll = scrollGO.GetComponent<VerticalScrollBehaviour>();
		
		if(users == null)
		{
			users = new List<UserEDateTime>();
			
			foreach (var item in ChatSectionFSM.instance.userData) {
				UserEDateTime userDate = new UserEDateTime();
				userDate.username = item.Key;
				userDate.dateTime = item.Value;
				users.Add(userDate);
			}
			
			// Newest date first; names given 1970-01-01 by GetRecentUserCallback sink to the end.
			users = users.OrderByDescending(item => item.dateTime).ToList();
			
		}
		
		
		
		List<OneColumnScrollRowCell> list = new List<OneColumnScrollRowCell>();
		foreach (var item in users) {
		
			// Case-insensitive prefix match, and the empty starting filter keeps every user.
			// Example: filter "ab" keeps "abc9" and "ABx" but not "xab".
			if(item.username.ToLower().StartsWith(filter.ToLower()))
			{
    			GameObject go = Instantiate(rowPrefab) as GameObject;
        		go.GetComponentInChildren<tk2dTextMesh>().text = item.username;
        		go.GetComponentInChildren<tk2dTextMesh>().Commit();
				go.GetComponentInChildren<CreatePlaneMeshClass>().GoDownloadAvatar(item.username);
        		
				// The row's button opens that user's chat; VaiAPaginaDue reads the name back from
				// RowUtenteChat on the button's parent.
				go.GetComponentInChildren<ButtonBehaviour>().ClickButtonEvent+= VaiAPaginaDue;
        		go.GetComponent<RowUtenteChat>().nomeUtente = item.username;
       	
        		list.Add(go.GetComponent<OneColumnScrollRowCell>());
			}
		}
		
		// The notice is shown by turning its text white. With a filter set, an empty result gives
		// an empty scroll instead.
		if(list.Count == 0 && firstTime)
		{
			messaggioNoUtenti.color = Color.white;
		}
		else
		{
			verticalScroll.DeactivateHiddenCells = false;
			verticalScroll.AutocorrectLimits = true;
			
			verticalScroll.InitializeScrollContent(list.ToArray(),false);
		}
		loading.gameObject.SetActive(false);
	}

	
	private void BackToPaginaUno(ButtonBehaviour arg1, TouchSample arg2)
	{
		
		// fmp stays off while the pages slide and is turned back on once the animation ends.
		GlobalManager.instance.fmp.enabled = false;
		StartCoroutine(BackToPaginaUnoIterator());
		
	}
	
	private IEnumerator BackToPaginaUnoIterator()
	{
	    
	    openKeyboard.ForceClose();
	    
		List<IEnumerator> enums = new List<IEnumerator>();
		
		// Both pages slide 1000 units right together, reversing VaiAPaginaDueIterator. The back
		// button grows only after the other has shrunk, through its 0.25 s delay.
		enums.Add(pagina1.transform.MoveToLocalPosition(pagina1.transform.localPosition + Vector3.right*1000, 0.5f, new Interpolation(Interpolate.Linear), 0f));
		enums.Add(pagina2.transform.MoveToLocalPosition(pagina2.transform.localPosition + Vector3.right*1000, 0.5f, new Interpolation(Interpolate.Linear), 0f));
		
		enums.Add(backToMainPageButton.transform.LocalScaleTo(Vector3.zero,0.25f, new Interpolation(Interpolate.Linear), 0f));
		enums.Add(backButton.transform.LocalScaleTo(Vector3.one, 0.25f, new Interpolation(Interpolate.Linear), 0.25f));
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums.ToArray()));
		
		// The polling runs on the chat page and stops with it.
		Destroy(pagina2);
		pagina2 = null;
		
		GlobalManager.instance.fmp.enabled = true;
	}
	
	private void VaiAPaginaDue(ButtonBehaviour arg1, TouchSample arg2)
	{	
		
		GlobalManager.instance.fmp.enabled = false;
		openKeyboard.ForceClose();	
	    // Static, so CercaChatConUtente and the message callbacks can read it later.
	    usernameSelezionato =  arg1.transform.parent.GetComponent<RowUtenteChat>().nomeUtente;
		
	    StartCoroutine(VaiAPaginaDueIterator());
		
	}
	
	public static string usernameSelezionato;
	public GameObject page0root;
	
	public tk2dTextMesh messaggioNoUtenti;
	private GameObject scrollGO;
	
	public GameObject pagina1;
	private GameObject pagina2;
	
	public GameObject pagina2prefab;
	
	private com.shephertz.app42.paas.sdk.csharp.storage.Query messagesQuery;
	
	private VerticalScrollBehaviour verticalScroll;
	/// <summary>
	/// Collection of the open chat. PollingChat sends no request while it is null, and the polling
	/// callback stops at null.
	/// </summary>
	public static string actualCollection = string.Empty;
	
	private void CercaChatConUtente(string nomeUtente)
	{
		
		

		
		string chatCollection = string.Empty;
		

		        // Both users derive the same name, because the name string.Compare puts first
		        // comes first. Example: signed in as "b1" chatting with "a1", Compare("a1","b1")
		        // is negative, so the else branch gives "a1_b1_CHAT", which is also what "a1"
		        // gets.
		        if((string.Compare(nomeUtente, GlobalManager.instance.username) > 0))
		        {
		        chatCollection = GlobalManager.instance.username + "_" +nomeUtente + "_CHAT";
		        }
		        else
		        {
		        chatCollection = nomeUtente + "_" +GlobalManager.instance.username + "_CHAT";
		        }
		
		// This not-equals test on message is the condition for the first load and for every poll.
		messagesQuery = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.Build("message", "aiusbdailubdsa", com.shephertz.app42.paas.sdk.csharp.storage.Operator.NOT_EQUALS);
		actualCollection = chatCollection;
		// Asks for the 25 most recently updated documents, newest first; GetLastMessagesCallback
		// takes the reply.
		MMLib.instance.storageService.FindDocsWithQueryPagingOrderBy
            (dbName,
             chatCollection,
                messagesQuery, 25, 0, "_$updatedAt", "DESCENDING",
                new GetLastMessagesCallback());
                
	}
	
	public class AddMessagesFromPollingCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		// The chat page that asked: an answer that comes after it is gone belongs to no conversation.
		ChatManager pagina = ChatManager.instance;

		public void OnSuccess(object response)
		{
			// A null actualCollection, or the page gone, means polling has stopped.
			if(ChatSectionFSM.actualCollection == null || pagina == null)
				return;
			
		
			com.shephertz.app42.paas.sdk.csharp.storage.Storage storage = (com.shephertz.app42.paas.sdk.csharp.storage.Storage)response;
			List<com.shephertz.app42.paas.sdk.csharp.storage.Storage.JSONDocument> aList = (storage.GetJsonDocList()).ToList();
		
			List<OneColumnScrollRowCell> addedCell = new List<OneColumnScrollRowCell>();
			
			
			// The reply is newest first, so walking it backwards appends messages oldest first.
			for (int j = aList.Count-1; j >= 0; j--) {
			
				var mc = Newtonsoft.Json.JsonConvert.DeserializeObject<MessaggioChat>(aList[j].jsonDoc);
			
				// A document already shown is skipped by its id; one of mine not seen yet was shown
				// when I sent it, so it is matched by its text.
				if(!ChatSectionFSM.instance.idMessaggi.Add(aList[j].GetDocId()) || (mc.username == GlobalManager.instance.username && ChatSectionFSM.instance.messaggi[ChatSectionFSM.actualCollection].Any(item => item.message == mc.message)))
					continue;

			
				// The Add in the test above records the id even when a sent message is skipped by
				// its text, so later polls skip it by id.
				ChatSectionFSM.instance.messaggi[ChatSectionFSM.actualCollection].Add(mc);
			
				// GetChat is told whether the message is mine, and gets its text and the stored
				// update time.
				addedCell.Add(ChatManager.instance.GetChat(mc.username == GlobalManager.instance.username, mc.message, aList[j].GetUpdatedAt()));
			}
	
			// A new message hides the loading indicator and the no-chat text; that text was shown
			// by colour and is hidden here by zero scale.
			if(addedCell.Count > 0)
			{
				ChatManager.instance.loading.SetActive(false);
				ChatManager.instance.testoNoChat.transform.localScale = Vector3.zero;
			}

			foreach (var item in addedCell) {
				ChatManager.instance.AddChat(item);
			}
			
			// Checked again after the cells are added; a stopped chat schedules no further poll.
			if(ChatSectionFSM.actualCollection == null || pagina == null)
				return;
			
			// Started on the chat page, so the chain of polls ends when that page is destroyed;
			// each reply starts the next one.
			pagina.StartCoroutine(ChatSectionFSM.instance.PollingChat());
			
			PollingNotifiche.CancellaNotificheDiUtente(ChatSectionFSM.usernameSelezionato);
			
				// Saved with DateTime.Now.ToString(); GetRecentUserCallback reads it back with
				// DateTime.Parse to order the list.
				PlayerPrefs.SetString(ChatSectionFSM.usernameSelezionato + "_LAST_CHAT_DATE", DateTime.Now.ToString());

		}
		
		public void OnException(Exception e)
		{
			// A failed poll does not end the chain; the next one is scheduled while the page
			// exists.
			if(pagina != null)
				pagina.StartCoroutine(ChatSectionFSM.instance.PollingChat());
		}
	}
	
	public class GetLastMessagesCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		
		public void OnSuccess(object response)
		{
			com.shephertz.app42.paas.sdk.csharp.storage.Storage storage = (com.shephertz.app42.paas.sdk.csharp.storage.Storage)response;
			List<com.shephertz.app42.paas.sdk.csharp.storage.Storage.JSONDocument> aList = (storage.GetJsonDocList()).ToList();
		
			List<OneColumnScrollRowCell> list = new List<OneColumnScrollRowCell>();
			
			// Replaces any list kept from an earlier visit to this chat, so the first load starts
			// it afresh; idMessaggi is not cleared.
			if(ChatSectionFSM.instance.messaggi.ContainsKey(ChatSectionFSM.actualCollection))
			{
				ChatSectionFSM.instance.messaggi[ChatSectionFSM.actualCollection] = new List<MessaggioChat>();	
				
			}
			else
			{
				ChatSectionFSM.instance.messaggi.Add(ChatSectionFSM.actualCollection, new List<MessaggioChat>());
			}
		
			for (int j = aList.Count-1; j >= 0; j--) {
			
				var mc = Newtonsoft.Json.JsonConvert.DeserializeObject<MessaggioChat>(aList[j].jsonDoc);
				
				ChatSectionFSM.instance.messaggi[ChatSectionFSM.actualCollection].Add(mc);
				// Ids recorded here let the polls skip these documents.
				ChatSectionFSM.instance.idMessaggi.Add(aList[j].GetDocId());
				
				list.Add(ChatManager.instance.GetChat(mc.username == GlobalManager.instance.username, mc.message, aList[j].GetUpdatedAt()));
			}
		
			ChatManager.instance.AddChats(list.ToArray());
			ChatManager.instance.loading.SetActive(false);
		
			// An empty reply shows the no-chat text by turning it white.
			if(list.Count == 0)
				ChatManager.instance.testoNoChat.color = Color.white;
			
			ChatManager.instance.StartCoroutine(ChatSectionFSM.instance.PollingChat());
			
			PollingNotifiche.CancellaNotificheDiUtente(ChatSectionFSM.usernameSelezionato);
			
			
			
			
		}
		
		public void OnException(Exception e)
		{
			// The exception message is read as App42's JSON error body.
			var app42Exception = Newtonsoft.Json.JsonConvert.DeserializeObject<App42ErrorJSON>(e.Message);
			
			// A 404 reply means the collection does not exist yet, so the screen shows the no-chat
			// message and polls for the first messages; other errors leave loading visible.
			if(app42Exception.httpErrorCode == "404") //Allora non ci sono chat
			{
				ChatManager.instance.loading.SetActive(false);
				ChatManager.instance.testoNoChat.color = new Color(1,1,1,1);
				// Polling indexes messaggi by actualCollection, so an empty list must exist before
				// it starts.
				ChatSectionFSM.instance.messaggi[ChatSectionFSM.actualCollection] = new List<MessaggioChat>();
				ChatManager.instance.StartCoroutine(ChatSectionFSM.instance.PollingChat());
			}
		}
	}
	
	public class GetRecentUserCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		public void OnSuccess(object response)
		{
			com.shephertz.app42.paas.sdk.csharp.storage.Storage storage = (com.shephertz.app42.paas.sdk.csharp.storage.Storage)response;
			// Only the first matching document is read; its RecentArray names the opponents.
			ListaRecenti recenti = Newtonsoft.Json.JsonConvert.DeserializeObject<ListaRecenti>(storage.GetJsonDocList()[0].jsonDoc);
			
			if(recenti.RecentArray != null)
			{
				foreach (string nome in recenti.RecentArray) {
					if(nome == GlobalManager.instance.username)
						continue;
					
					try
					{
						// Dates are taken first from a notification, then from the last chat date
						// saved in PlayerPrefs, and otherwise 1970-01-01 so the user sorts last.
						// Dictionary.Add throws on a repeated name and the empty catch drops it,
						// so the first date is kept.
						if(PollingNotifiche.notificheDate.ContainsKey(nome))
							ChatSectionFSM.instance.userData.Add(nome, PollingNotifiche.notificheDate[nome]);
						else
							ChatSectionFSM.instance.userData.Add(nome, PlayerPrefs.HasKey(nome + "_LAST_CHAT_DATE") ? DateTime.Parse(PlayerPrefs.GetString(nome + "_LAST_CHAT_DATE")) : new DateTime(1970, 1, 1));
					}
					catch(Exception)
					{
					}
				}
			}
			
			ChatSectionFSM.instance.InitializeList(true);
		}
		
		public void OnException(Exception e)
		{
			Debug.Log(e.ToString());
			// No recent opponents yet (404): the empty list with its notice.
			ChatSectionFSM.instance.InitializeList(true);
		}
	}
	
	public class GetChatsCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		public void OnSuccess(object response)
		{
			com.shephertz.app42.paas.sdk.csharp.storage.Storage storage = (com.shephertz.app42.paas.sdk.csharp.storage.Storage)response;
			// Adds each stored chat entry's parsed date, then asks for recent opponents. A name
			// already added here is dropped there by the caught duplicate-key exception.
			ListaChat listaChat = Newtonsoft.Json.JsonConvert.DeserializeObject<ListaChat>(storage.GetJsonDocList()[0].jsonDoc);
			
			if(listaChat.chat != null)
			{
				foreach (UserEData item in listaChat.chat) {
					try
					{
						ChatSectionFSM.instance.userData.Add(item.username, DateTime.Parse(item.dateTime));
					}
					catch(Exception ex)
					{
						Debug.Log(ex.ToString());
					}
				}
			}
			
			ChatSectionFSM.instance.GetRecentUsers();
		}
		
		public void OnException(Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	
	private IEnumerator PollingChat()
	{
		// Each reply starts this coroutine again, so the 2.5 s wait is the gap between one reply
		// and the next request.
		yield return new WaitForSeconds(2.5f);
		
		// Without braces, the if guards only the request below.
		if(ChatSectionFSM.actualCollection != null)
			
		MMLib.instance.storageService.FindDocsWithQueryPagingOrderBy
            (dbName,
             actualCollection,instance.messagesQuery, 25, 0, "_$updatedAt", "DESCENDING",
                new AddMessagesFromPollingCallback());
	}
	
	private IEnumerator VaiAPaginaDueIterator()
	{
		
		List<IEnumerator> enums = new List<IEnumerator>();

		// The chat page is built anew each time and parked 1000 units right of page one under the
		// same parent. Both pages then slide left into place.
		pagina2 = Instantiate(pagina2prefab) as GameObject;
		
		pagina2.transform.parent = pagina1.transform.parent;
		pagina2.transform.localPosition = Vector3.right*1000;
		
		
		enums.Add(pagina1.transform.MoveToLocalPosition(pagina1.transform.localPosition + Vector3.left*1000, 0.5f, new Interpolation(Interpolate.Linear), 0f));
		enums.Add(pagina2.transform.MoveToLocalPosition(pagina2.transform.localPosition + Vector3.left*1000, 0.5f, new Interpolation(Interpolate.Linear), 0f));
		
		enums.Add(backButton.transform.LocalScaleTo(Vector3.zero, 0.25f, new Interpolation(Interpolate.Linear), 0f));
		enums.Add(backToMainPageButton.transform.LocalScaleTo(Vector3.one,0.25f, new Interpolation(Interpolate.Linear), 0.25f));
		
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums.ToArray()));
		
		// Setup receives scale one, the size the button has just reached.
		backToMainPageButton.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
		
		GlobalManager.instance.fmp.enabled = true;
		
		// The conversation is looked up only after the slide finishes.
		CercaChatConUtente(usernameSelezionato);
	}
	
	void OnDestroy(){
		// Stops this object's coroutines. The polling coroutines were started on ChatManager and
		// keep running under it.
		StopAllCoroutines();
	}
}
