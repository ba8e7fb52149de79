/*
 * Drives the chat send button. A tap opens the on-screen keyboard, and closing it with non-empty,
 * non-cancelled text sends the message to the partner selected in ChatSectionFSM. Sending stores
 * the message in the App42 collection for the pair, appends it to the local message cache and the
 * ChatManager view, and posts a notification to the partner's queue. It then decrements the
 * player's message allowance and saves it back through ValuteCallback. The remaining-message label
 * follows ValuteCallback.MessaggiUpdated, subscribed in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using IxdeVik;

public class HandleChatButton : MonoBehaviour {
	public OpenKeyboard ok;
	public tk2dTextMesh text;
	
	private string messageTemp = string.Empty;

    VerticalScrollBehaviour verticalScroll;
	
	public GameObject count;
    public ButtonBehaviour infoMessaggi;
	
	private class SendMessageCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
	
	
		public void OnSuccess(object response)
		{
			Debug.Log(response);
		}
		public void OnException(System.Exception ex)
		{
			Debug.Log(ex);
		}	
		
		
	}

	private class ChatCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		/// <summary>
		/// Set when the callback is created, so the error popup can be parented next to this
		/// button.
		/// </summary>
		public HandleChatButton button;

		public void OnSuccess(object response)
		{
		}
		/// <summary>
		/// A message that could not be stored never reaches the partner: the player is told.
		/// </summary>
		public void OnException(System.Exception ex)
		{
			if(button != null)
				PopupConferma.initAcknowledgeAlert(button.transform.parent, true, StringExtensions.t("GENERIC_ERROR"), 100f);
		}

	}

	
	// Use this for initialization
	void Start () {
		GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleClickButton;
		
		ok.TextChangeEvent += HandleTextChangeEvent;
        ok.KeyboardClosedEvent += HandleKeyboardClosedEvent;

        verticalScroll = transform.parent.GetComponentInChildren<VerticalScrollBehaviour>();
        //aggiornamento messaggi disponibili
        UpdateNumero(GlobalManager.instance.userValute.messaggi);

        infoMessaggi.ClickButtonEvent += InfoMessaggi;
        

        // Once the chat item is bought, the info button is hidden by scaling it to zero.
        if (PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.chat"))
        {
            infoMessaggi.transform.localScale = Vector3.zero;

        }
		
		ValuteCallback.MessaggiUpdated += UpdateNumero;
	}
	
	void HandleKeyboardClosedEvent (string text) {
		if(!string.IsNullOrEmpty(text))
		{
			// Cancelling the keyboard discards the text even when it is non-empty.
			if(!OpenKeyboard.keyboard.wasCanceled)
            {
				InviaChat(text);
			}
		} else {
			Debug.Log("Non invio il messaggio di chat!");
		}
        // Runs on every close, including cancelled and empty input.
        verticalScroll.ScrollToBottom(0);
	}

	
	private void OnDestroy(){
		ValuteCallback.MessaggiUpdated -= UpdateNumero;
	}
	
	private void UpdateNumero(int i){
        infoMessaggi.GetComponentInChildren<tk2dTextMesh>().text = i + "";
        infoMessaggi.GetComponentInChildren<tk2dTextMesh>().Commit();
	}

    void InfoMessaggi(ButtonBehaviour arg1, TouchSample arg2)
    {
        PopupConferma.initAcknowledgeAlert(transform.parent,true,StringExtensions.t("BOTTONE_INFO_MESSAGGI"), 100f);
    }

	
	void InviaChat (string text) {


		MessaggioChat chat = new MessaggioChat();
		chat.username = GlobalManager.instance.username;
		chat.message = text;
		
		string DB_NAME = "TestDb";
		// Ordering the two usernames makes both players derive the same collection name. Example:
		// local user "b" and partner "a" give "a".CompareTo("b") < 0, so the name is a_b_CHAT, the
		// same one "a" computes.
		string COLLECTION_NAME = ChatSectionFSM.usernameSelezionato.CompareTo(GlobalManager.instance.username) > 0?
			GlobalManager.instance.username + "_" + ChatSectionFSM.usernameSelezionato + "_CHAT":
				ChatSectionFSM.usernameSelezionato + "_" + GlobalManager.instance.username + "_CHAT";
		  // The insert is asynchronous; the steps below update the local view without waiting for
		  // it.
		  IxdeVik.MMLib.instance.storageService.InsertJSONDocument(
			DB_NAME,
			COLLECTION_NAME,
			JsonConvert.SerializeObject(chat),new ChatCallback { button = this });

		if(!ChatSectionFSM.instance.messaggi.ContainsKey(COLLECTION_NAME))
		{
			
			ChatSectionFSM.instance.messaggi.Add(COLLECTION_NAME,new List<MessaggioChat>());
		}
		
		ChatSectionFSM.instance.messaggi[COLLECTION_NAME].Add(chat);
		ChatManager.instance.AddChat(true,text,System.DateTime.Now.ToString());
		ChatManager.instance.testoNoChat.transform.localScale = Vector3.zero;
		UserEData chatData = new UserEData();
		chatData.username = GlobalManager.instance.username;
		chatData.dateTime = System.DateTime.Now.ToString();

		// Notifies the partner through a queue named after them; the payload carries the sender
		// and the time, not the text.
		IxdeVik.MMLib.instance.queueService.SendMessage(ChatSectionFSM.usernameSelezionato + "_GENERAL_NOTIFY" ,
		                                                         JsonConvert.SerializeObject(chatData),
		                                                         System.Int64.MaxValue,
		                                                         new GenericCallBack());

		messageTemp = string.Empty;
		
		this.text.text = string.Empty;
		this.text.Commit();
		
		
		// The allowance drops locally for every message, even with the chat item bought; only the
		// dimming depends on the purchase.
		GlobalManager.instance.userValute.messaggi--;

		if (GlobalManager.instance.userValute.messaggi <= 0 && !PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.chat"))
		{
			ChatManager.instance.Dimmami();
		}
		
		// Saves the whole valute record; ValuteCallback then reloads it from the reply and
		// refreshes the label.
		IxdeVik.MMLib.instance.storageService.UpdateDocumentByKeyValue(
			"TestDb",
			"Valute_Collection",
			"Username",
			GlobalManager.instance.username,
			JsonConvert.SerializeObject(GlobalManager.instance.userValute),new ValuteCallback());
		
	}
	
	void HandleTextChangeEvent (string text) {
		messageTemp = text;
	}
	
	void HandleClickButton (ButtonBehaviour arg1, TouchSample arg2) {
		verticalScroll.ScrollToBottom(500);
		
		StartCoroutine(ok.OpenKeyboardToText(this.text, TypeText.EVERYTHING, "Messaggio", 100, false, string.Empty));
	}
	
	void Update () {
	}
}
