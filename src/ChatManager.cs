/*
 * Drives a chat screen with the user in ChatSectionFSM.usernameSelezionato. Start builds a
 * vertical scroll under page1root, shows that user's name and avatar, creates a pull queue named
 * after them and looks up the local user's document in Valute_Collection. Rows are balloons built
 * from prefabMe or prefabYou: GetChat only builds one, AddChat appends one and AddChats replaces
 * the whole content, and each of those three scrolls to the bottom. instance is set in Awake so
 * other code can reach the live screen, and OnDestroy clears the selection in ChatSectionFSM.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class ChatManager : MonoBehaviour
{
	GameObject scrollGO;
	public GameObject scrollPrefab;
	public GameObject page1root;
	public VerticalScrollBehaviour verticalScroll;
	public GameObject loading;
	public static ChatManager instance;
	public tk2dSprite scriviDimmed;
	public GameObject bottoneScrivi;
	public tk2dTextMesh testoNoChat;
	public GameObject prefabMe;
	public GameObject prefabYou;
	void Awake(){
		instance = this;
	}
	void Start(){
		scrollGO = (GameObject)Instantiate(scrollPrefab);
		scrollGO.transform.parent = page1root.transform;
		scrollGO.transform.localPosition = Vector3.down * 145;
		verticalScroll = scrollGO.GetComponent<VerticalScrollBehaviour>();
		verticalScroll.AutocorrectLimits = true;
		// Lets the scroll go 150 units past its top limit, with limits corrected automatically.
		verticalScroll.deltaUpperLimit = 150;

		AmicoTrovato at = GetComponentInChildren<AmicoTrovato>();
		at.tk.text = ChatSectionFSM.usernameSelezionato;
		at.tk.Commit();
		GetComponentInChildren<CreatePlaneMeshClass>().GoDownloadAvatar(ChatSectionFSM.usernameSelezionato);
		IxdeVik.MMLib.instance.queueService.CreatePullQueue(ChatSectionFSM.usernameSelezionato + "_GENERAL_NOTIFY",ChatSectionFSM.usernameSelezionato + "_GENERAL_NOTIFY",new GeneralCallback());
		testoNoChat.text = string.Format("CHAT_NO_MSGHISTORY".t(),ChatSectionFSM.usernameSelezionato);
		testoNoChat.Commit();
		IxdeVik.MMLib.instance.storageService.FindDocumentByKeyValue("TestDb", "Valute_Collection", "Username",GlobalManager.instance.username,new ValuteCallback());
		// Writing is dimmed when userValute.messaggi is zero or less and chat has not been bought.
		if(GlobalManager.instance.userValute.messaggi<=0 && !PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.chat")) Dimmami();
	}
	public void Dimmami(){
		// The write button is collapsed by zero scale so the dimmed sprite takes its place.
		bottoneScrivi.transform.localScale = Vector3.zero;
		scriviDimmed.renderer.enabled = true;
	}
	void OnDestroy(){
		ChatSectionFSM.actualCollection = null;
		ChatSectionFSM.usernameSelezionato = null;
	}
	/// <summary>
	/// Empty callback: the queue creation result and any exception are both ignored.
	/// </summary>
	public class GeneralCallback  : App42CallBack {
		public void OnSuccess(object response)
		{
		}
		public void OnException(Exception ex)
		{
		}
	}
	public void AddChat(bool me,string message,string date){
		GameObject go;
		if(me) go = Instantiate(prefabMe) as GameObject;
		else go = Instantiate(prefabYou) as GameObject;
		ChatBaloon baloon = go.GetComponent<ChatBaloon>();
		// DateTime.Parse uses the current culture and throws on text it cannot read; the time is
		// shown as hour:minute then day/month/year.
		System.DateTime theTime = System.DateTime.Parse(date);
		baloon.Init(message,theTime.ToString("HH:mm dd/MM/yyyy"));
		verticalScroll.AddContents(new OneColumnScrollRowCell[]{go.GetComponent<OneColumnScrollRowCell>()},false);
		verticalScroll.ScrollToBottom();		
	}
	public	void AddChat(OneColumnScrollRowCell rowCell)
	{
		verticalScroll.AddContents(new OneColumnScrollRowCell[]{rowCell},false);
		verticalScroll.ScrollToBottom();		
	}
	public	void AddChats(OneColumnScrollRowCell[] chats)
	{
		// Unlike AddChat, this replaces any existing rows with chats.
		verticalScroll.InitializeScrollContent(chats,false);
		verticalScroll.ScrollToBottom();		
	}	
	public OneColumnScrollRowCell GetChat(bool me,string message, string date){
		GameObject go;
		if(me) go = Instantiate(prefabMe) as GameObject;
		else go = Instantiate(prefabYou) as GameObject;
		ChatBaloon baloon = go.GetComponent<ChatBaloon>();
		System.DateTime theTime = System.DateTime.Parse(date);
		baloon.Init(message,theTime.ToString("HH:mm dd/MM/yyyy"));
		return go.GetComponent<OneColumnScrollRowCell>();
	}
}
