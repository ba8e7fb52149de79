/*
 * Runs the account settings page, where the user can type a new password twice, pick a new avatar
 * on a pushed page, save both, or log out. Edits set ShouldSave, which shows the save button. save
 * sends the password change first and, if one was sent, starts the avatar change from its success
 * callback; otherwise it sends the avatar change directly. waitingForReturns counts pending
 * requests so the wait popup closes only after the last reply, and leaving with unsaved edits asks
 * whether to save before the page is popped.
 */
using System;
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


public class CalnezaAccountSettingsFSM : LazySection
{
    public ButtonBehaviour newPasswordTextField;
	public ButtonBehaviour newPasswordRepeatTextField;
	private tk2dTextMesh newPasswordTextMesh;
	private tk2dTextMesh newPasswordRepeatTextMesh;
	private String newPasswordText;
	private String newPasswordRepeatText;
    private tk2dTextMesh openField;
	public StackPageNavigationManager pageManager;
	public ButtonBehaviour chooseAvatarButton;
	public LazySection chooseAvatarSectionRef;
	public ButtonBehaviour logoutButton;
	public ButtonBehaviour saveButton;
	public PlayerAvatarThumbnail avatarThumbnail;

	private String avatarCollectionName;
	private String avatarSpriteName;
    private string passwordLogin = string.Empty;
    private bool shouldSave = false;
    private bool shouldPopAfterSave = false;
    public OpenKeyboard keyboard;

	private GameObject fullScreenPopup;
	private int waitingForReturns = 0;

    /// <summary>
    /// The setter keeps the save button's visibility in step with pending edits, so assign through
    /// this property rather than the field.
    /// </summary>
    private bool ShouldSave {
        get {
            return shouldSave;
        }
        set {
            shouldSave = value;
            saveButton.gameObject.SetActive(shouldSave);
        }
    }

    /// <summary>
    /// Deletes every PlayerPrefs entry, then asks the push notification service to delete this
    /// user's devices, passing completion to LogoutCallback.
    /// </summary>
    private void LogoutUtente() {
        FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("LOADING_LABEL"));
        PlayerPrefsManager.autoLogin = false;
        PlayerPrefs.DeleteAll();
        PlayerPrefsManager.duePuntoZero = true;
        IxdeVik.MMLib mml = IxdeVik.MMLib.instance;
        mml.pushNotificationService.SetSessionId(GlobalManager.instance.sessionId);
        mml.pushNotificationService.DeleteAllDevices(GlobalManager.instance.username, new LogoutCallback());
    }

    public override void InitializeSection (params GameObject[] initializationData)
	{
		avatarSpriteName = null;
		avatarCollectionName = null;
		newPasswordText = String.Empty;
		newPasswordRepeatText = String.Empty;
        ShouldSave = false;

        chooseAvatarButton.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
			SoundEffectManager.instance.Play(Audio.Button, 1);
			stackManager.InstantiateAndPushPage(chooseAvatarSectionRef);
		};
		logoutButton.ClickButtonEvent += handleLogout;
		saveButton.ClickButtonEvent += handleSave;
        newPasswordTextMesh = newPasswordTextField.GetComponentInChildren<tk2dTextMesh>();
        newPasswordRepeatTextMesh = newPasswordRepeatTextField.GetComponentInChildren<tk2dTextMesh>();
		newPasswordTextField.ClickButtonEvent += handleInserimentoPassword;
		newPasswordRepeatTextField.ClickButtonEvent += handleInserimentoPassword;
	}

    /// <summary>
    /// While edits are pending, the back is refused and a confirm popup decides. Yes sets
    /// shouldPopAfterSave and saves, so the success alert pops the page. No discards the edits and
    /// pops at once.
    /// </summary>
    public override bool CanPerformBack () {
		if(ShouldSave) {
			PopupConferma pConfirm = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT);
            pConfirm.Text = StringExtensions.t("MESSAGGIO_NON_SALVARE");
			pConfirm.si.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
                shouldPopAfterSave = true;
                Destroy(pConfirm.gameObject);
				save();
			};
			pConfirm.no.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
                ShouldSave = false;
                stackManager.PopPage();
				Destroy(pConfirm.gameObject);
			};
			return false;
		} else {
			return true;
		}
	}

	public override void OnBack () {
        keyboard.ForceClose();
	}

    /// <summary>
    /// Precondition: actualSection is the ChooseAvatarSectionFSM pushed by the avatar button; the
    /// chosen names are kept for saveAvatar.
    /// </summary>
    public override void OnRestore(LazySection actualSection = null) {
		ChooseAvatarSectionFSM casf = actualSection as ChooseAvatarSectionFSM;
		if(casf.AvatarChanged) {
			avatarCollectionName = casf.AvatarCollectionName;
			avatarSpriteName = casf.AvatarSpriteName;
			if(avatarThumbnail != null) {
				avatarThumbnail.SetNewAvatar(casf.AvatarSpriteId, casf.AvatarCollectionRef);
			}
		}
        // The OR keeps a pending password edit from being cleared when the avatar was not changed.
        ShouldSave = ShouldSave || casf.AvatarChanged;
	}

	private void handleInserimentoPassword(ButtonBehaviour button, TouchSample arg2) {
        ShouldSave = true;
		// Any button other than the first field is treated as the repeat field, and the chosen
		// field is emptied so typing starts fresh.
		openField = button == newPasswordTextField ? newPasswordTextMesh : newPasswordRepeatTextMesh;
        openField.text = String.Empty;
        openField.Commit();
        // Removed first, so a tap on a field never adds the handler twice.
        keyboard.TextChangeEvent -= handleTextChangeEvent;
        keyboard.TextChangeEvent += handleTextChangeEvent;
        StartCoroutine(keyboard.OpenKeyboardToText(openField, TypeText.EVERYTHING, StringExtensions.t("PASSWORD"), 24, true, passwordLogin));
    }

    /// <summary>
    /// Stores the typed text for whichever field the keyboard was opened for.
    /// </summary>
    void handleTextChangeEvent(string text) {
        if (openField == newPasswordTextMesh) {
            newPasswordText = text;
        } else {
            newPasswordRepeatText = text;
        }
    }

    void handleKeyboardClosedEvent(string text) {
        keyboard.KeyboardClosedEvent -= handleKeyboardClosedEvent;
        if (openField == newPasswordTextMesh) {
            newPasswordText = text;
        } else {
            newPasswordRepeatText = text;
        }
    }

    private void handleSave(ButtonBehaviour b, TouchSample t) {
		SoundEffectManager.instance.Play(Audio.Button, 1);
		if(ShouldSave) {
			save();
		}
	}

	/// <summary>
	/// The avatar is sent directly only when no password request went out; otherwise
	/// savePasswordCallback sends it.
	/// </summary>
	private void save() {
		if(!savePassword()) {
			saveAvatar ();
		}
	}

    private void handleLogout(ButtonBehaviour b, TouchSample t) {
		SoundEffectManager.instance.Play(Audio.Button, 1);
		PopupConferma pConfirm = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT);
		pConfirm.no.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
			SoundEffectManager.instance.Play(Audio.Button, 1);
			Destroy(pConfirm.gameObject);
		};
		pConfirm.si.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
			SoundEffectManager.instance.Play(Audio.Button, 1);
            LogoutUtente ();
		};
		pConfirm.Text = StringExtensions.t("DISCONNETTI_CALNEZA");
	}

	private bool savePassword() {
        // A change is sent only when the first field is non-empty and both fields match. The
        // repeat text is sent along with the stored current password.
        if (!newPasswordText.Equals(String.Empty) && newPasswordText.Equals(newPasswordRepeatText))
        {
			// The count goes up before the request, so removePopup can tell when the last pending
			// reply arrives.
			waitingForReturns ++;
			FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("SALVATAGGIO"));
			IxdeVik.MMLib.instance.loginService.ChangePassword(GlobalManager.instance.sessionId, newPasswordRepeatText, PlayerPrefsManager.password, savePasswordCallback, genericErrorCallback);
			return true;
		} else {
			// A mismatch, such as abc and abd, shows an alert and returns false, so save still
			// goes on to the avatar.
			if (!newPasswordText.Equals(String.Empty) || !newPasswordRepeatText.Equals(String.Empty)) {
				PopupConferma alert = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.ACKNOWLEDGE_ALERT);
				alert.Text = StringExtensions.t("PASSWORD_DIVERSE");
				alert.si.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
					Destroy(alert.gameObject);
				};
				return false;
			}
			return false;
		}
	}

	private bool saveAvatar () {
		if(avatarSpriteName != null && avatarCollectionName != null) {
			waitingForReturns ++;
			FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("SALVATAGGIO"));
			// The avatar is sent as collection and sprite joined by $, the same form later stored
			// in myAvatarUrl.
			IxdeVik.MMLib.instance.numbersService.ChangeAvatar(GlobalManager.instance.sessionId, avatarCollectionName + "$" + avatarSpriteName, saveAvatarCallback, genericErrorCallback);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// With both saves, save raises the count to 1. The password callback raises it to 2 through
	/// saveAvatar, then lowers it to 1. The avatar iterator lowers it to 0, which hides the wait
	/// popup and the save button.
	/// </summary>
	private void removePopup() {
		waitingForReturns --;
		if(waitingForReturns == 0) {
			FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
            ShouldSave = false;
        }
	}

	private void savePasswordCallback(JObject jsonResponse) {
		SpaceBoob.LogEvent("Password Modificata");
		PlayerPrefsManager.password = newPasswordRepeatText;
		// The success alert and the autoLogin reset happen here only when no avatar save follows;
		// otherwise the avatar iterator shows the alert.
		if(!saveAvatar()) {
            if (shouldPopAfterSave) {
                PopupConferma.initAcknowledgeAlert(transform, StringExtensions.t("IMPOSTAZIONI_SALVATE"), true, delegate() { stackManager.PopPage(); });
            } else {
                PopupConferma.initAcknowledgeAlert(transform, true, StringExtensions.t("IMPOSTAZIONI_SALVATE"));
            }
            PlayerPrefsManager.autoLogin = false;
        }
		removePopup();
	}

	private void saveAvatarCallback(JObject jsonResponse) {
		SpaceBoob.LogEvent("Avatar Modificato -> Pacchetto");
		StartCoroutine(saveAvatarCallbackIterator(jsonResponse));
	}

	private IEnumerator saveAvatarCallbackIterator(JObject jsonResponse) {
		// Waits for the challenge list reload before closing the wait popup.
		yield return StartCoroutine(MenuPrincipaleManager.instance.CaricaListaSfideIterator(null, false));
		removePopup();
		GlobalManager.instance.myAvatarUrl = avatarCollectionName + "$" + avatarSpriteName;
		// The names are cleared so a later save does not resend an avatar that is already stored.
		avatarCollectionName = null;
		avatarSpriteName = null;
		if(shouldPopAfterSave) {
			PopupConferma.initAcknowledgeAlert(transform, StringExtensions.t("IMPOSTAZIONI_SALVATE"), true, delegate() { stackManager.PopPage(); });
		} else {
			PopupConferma.initAcknowledgeAlert(transform, true, StringExtensions.t("IMPOSTAZIONI_SALVATE"));
		}
	}

	/// <summary>
	/// The counter is set to zero rather than decremented, which drops any other pending reply from
	/// the count. ShouldSave is turned back on so the user can retry.
	/// </summary>
	private void genericErrorCallback(int code, String description) {
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		waitingForReturns = 0;
        ShouldSave = true;
		// Code 9999 gets the no-connection alert, whose button logs the user out; any other code
		// gets the generic not-saved alert.
		if(code != 9999) {
			PopupConferma.initAcknowledgeAlert(transform, true, StringExtensions.t("IMPOSTAZIONI_NON_SALVATE"));
		} else {
			PopupConferma pc = PopupConferma.initAcknowledgeAlert(transform, false, StringExtensions.t("NO_INTERNET_CONNECTION"));
			pc.si.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
				SoundEffectManager.instance.Play(Audio.Button, 1);
				LogoutUtente();
			};
		}
		
	}

	private enum PopupType {
		ACKNOWLEDGE_ALERT,
		CONFIRM_ALERT
	}
}
