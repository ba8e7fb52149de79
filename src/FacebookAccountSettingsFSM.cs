/*
 * A settings page that lets the player use either a Facebook profile picture URL or a pack avatar
 * stored as "collection$sprite", and that also offers logout and a privacy link. InitializeSection
 * must run first: it wires every button and takes a snapshot of GlobalManager.instance.myAvatarUrl
 * into originalAvatar and originalUseFacebook. Changes to the switch, or an avatar returned from
 * ChooseAvatarSectionFSM through OnRestore, are compared with that snapshot to set ShouldSave,
 * which also shows or hides the save button. save() sends the avatar through
 * numbersService.ChangeAvatar. Its success callback reloads the challenge list, writes myAvatarUrl
 * and takes a new snapshot. CanPerformBack stops navigation away while changes are unsaved.
 */
using System.Collections;
using System.Collections.Generic;
using IxdeVik;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FacebookAccountSettingsFSM : LazySection
{
    #region prefab

    public SwitchButtonBehaviour useFacebookAvatarSwitch;
    public ButtonBehaviour chooseAvatarButton;
	public StackPageNavigationManager pageManager;
    public LazySection chooseAvatarSectionRef;

    public ButtonBehaviour facebookPrivacyDisclaimerButton;
    public LazySection facebookPrivacyDisclaimerRef;

    public ButtonBehaviour logoutButton;
    public ButtonBehaviour saveButton;
    public PlayerAvatarThumbnail avatarThumbnail; 

    /// <summary>
    /// The Facebook id is put into {0} to build the picture URL that is sent and stored.
    /// </summary>
    private const string fbAvatar = "https://graph.facebook.com/{0}/picture?width=156&height=156";

    /// <summary>
    /// The two parts of a pack avatar, joined with '$' when saved or compared.
    /// </summary>
    string avatarSpriteName, avatarCollectionName;

    bool _shouldSave;

    /// <summary>
    /// The setter also toggles the save button, so saveButton must be assigned before the first
    /// assignment.
    /// </summary>
    bool ShouldSave
    {
        get
        {
            return this._shouldSave;
        }
        set
        {
            this._shouldSave = value;
            this.saveButton.gameObject.SetActive(this._shouldSave);
        }
    }

    tk2dTextMesh chooseAvatarText;
    #endregion

    #region Cached  
    /// <summary>
    /// The snapshot that decides whether saving is needed; it is replaced only after a successful
    /// save.
    /// </summary>
    bool originalUseFacebook;
    string originalAvatar;
    Color dimmedButtonTextColor;
    #endregion

    #region stm
    public override void InitializeSection(params GameObject[] initializationData)
    {
        this.ShouldSave = false;

        this.dimmedButtonTextColor = new Color(0.29803923f, 0.3647059f, 0.34901962f);

        this.logoutButton.ClickButtonEvent += handleLogout;
        this.saveButton.ClickButtonEvent += this.handleSave;
        this.chooseAvatarButton.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2)
        {
            SoundEffectManager.instance.Play(Audio.Button);
            this.stackManager.InstantiateAndPushPage(this.chooseAvatarSectionRef);
        };

        this.facebookPrivacyDisclaimerButton.ClickButtonEvent += handleFacebookPolicy;
        
        this.chooseAvatarText = this.chooseAvatarButton.GetComponentInChildren<tk2dTextMesh>();

        this.originalAvatar = GlobalManager.instance.myAvatarUrl;
        // Any stored avatar containing "http" counts as Facebook mode.
        this.originalUseFacebook = this.originalAvatar.Contains("http");

        this.useFacebookAvatarSwitch.IsON = this.originalUseFacebook;

        updateChooseAvatarButton();

        if (!this.useFacebookAvatarSwitch.IsON)
        {
            // This expects "collection$sprite"; for example, "base_RGBA32$base_3" gives collection
            // base_RGBA32 and sprite base_3. A value without '$' makes the index [1] throw.
            string[] avatarData = this.originalAvatar.Split('$');
            this.avatarCollectionName = avatarData[0];
            this.avatarSpriteName = avatarData[1];
        }
        else
        {
            // default value 
            this.avatarCollectionName = "base_RGBA32";
            this.avatarSpriteName = "base_1";
        }

        this.useFacebookAvatarSwitch.SwitchStateChanged += delegate(SwitchButtonBehaviour s, bool newState)
        {
            SoundEffectManager.instance.Play(Audio.Button);
            // Saving is needed when the switch differs from the value loaded or last saved, or
            // when it is off and a pack avatar other than the saved one is chosen.
            this.ShouldSave = !(newState == this.originalUseFacebook) || (!newState && this.avatarCollectionName + "$" + this.avatarSpriteName != this.originalAvatar);
            updateChooseAvatarButton();
        };
    }

    public override void OnRestore(LazySection actualSection = null)
    {
        // GetType is called on actualSection, so it must not be null. Only the exact
        // ChooseAvatarSectionFSM type matches.
        if (actualSection.GetType() == typeof(ChooseAvatarSectionFSM))
        {
            ChooseAvatarSectionFSM cas = (ChooseAvatarSectionFSM)actualSection;
            if (cas.AvatarChanged)
            {
                this.avatarCollectionName = cas.AvatarCollectionName;
                this.avatarSpriteName = cas.AvatarSpriteName;

                if (this.avatarThumbnail != null)
                {
                    this.avatarThumbnail.SetNewAvatar(cas.AvatarSpriteId, cas.AvatarCollectionRef);
                }
            }
            // Once set, ShouldSave stays true; returning without a change does not clear it.
            this.ShouldSave = this.ShouldSave || cas.AvatarChanged;
        }
    }

    /// <summary>
    /// This is set only by the "yes" branch of the back prompt and read when the save succeeds.
    /// </summary>
    bool shouldPopAfterSave;

    /// <summary>
    /// With unsaved changes, back is blocked and the user is asked; "yes" saves and pops after the
    /// save succeeds, "no" restores the original avatar URL and pops at once. Without them the
    /// original avatar URL is restored too, undoing a switch turned off and back on.
    /// </summary>
    public override bool CanPerformBack()
    {
        if (this.ShouldSave)
        {
            PopupConferma pConfirm = PopupConferma.initAlertPopup(this.transform, PopupConferma.PopupType.CONFIRM_ALERT, 100f);
            pConfirm.Text = "MESSAGGIO_NON_SALVARE".t();
            pConfirm.si.ClickButtonEvent += delegate
            {
                // The flag is set before save() so the success callback pops the page after its
                // acknowledgement. On error the page stays open.
                shouldPopAfterSave = true;
                Destroy(pConfirm.gameObject);
                save();
            };
            pConfirm.no.ClickButtonEvent += delegate
            {
                ShouldSave = false;
                GlobalManager.instance.myAvatarUrl = originalAvatar;
				this.stackManager.PopPage();
                Destroy(pConfirm.gameObject);
            };
            // Returning false cancels the back; the popup buttons decide what happens next.
            return false;
        }
        GlobalManager.instance.myAvatarUrl = originalAvatar;
        return true;
    }
    #endregion

    #region button management
    /// <summary>
    /// In Facebook mode the choose button is dimmed, made unclickable and the thumbnail is hidden;
    /// otherwise all three are restored.
    /// </summary>
    void updateChooseAvatarButton()
    {
        if (this.useFacebookAvatarSwitch.IsON)
        {
            this.chooseAvatarText.color = this.dimmedButtonTextColor;
            this.chooseAvatarButton.collider.enabled = false;
            this.avatarThumbnail.gameObject.SetActive(false);
        }
        else
        {
            this.chooseAvatarText.color = Color.white;
            this.chooseAvatarButton.collider.enabled = true;

            // When leaving URL mode, the global avatar is replaced with a base pack avatar so the
            // thumbnail has a sprite to show; leaving the page unsaved restores it.
            if (GlobalManager.instance.myAvatarUrl.Contains("http"))
            {
                GlobalManager.instance.myAvatarUrl = "base_RGBA32" + "$" + this.avatarSpriteName;
                // The base collection is loaded from Resources so the thumbnail can show base_1.
                tk2dSpriteCollectionData sourceCollection = (tk2dSpriteCollectionData)Resources.Load("SpriteCollections/base_RGBA32", typeof(tk2dSpriteCollectionData));
                this.avatarThumbnail.SetNewAvatar(sourceCollection.GetSpriteIdByName("base_1"), sourceCollection);
            }
            this.avatarThumbnail.gameObject.SetActive(true);
        }
    }
    #endregion

    void save()
    {
        if (this.ShouldSave)
        {
            // Without both names nothing is sent and no wait popup appears.
            if (this.avatarSpriteName != null && this.avatarCollectionName != null)
            {
                // The wait popup is hidden by both the success and the error callback.
                FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("SALVATAGGIO".t());
                if (this.useFacebookAvatarSwitch.IsON)
                {
                    SpaceBoob.LogEvent("Avatar Modificato -> Facebook");

                    MMLib.instance.numbersService.ChangeAvatar(GlobalManager.instance.sessionId, string.Format(fbAvatar, GlobalManager.instance.facebookId), this.saveAvatarCallback, this.genericErrorCallback);
                }
                else
                {
                    SpaceBoob.LogEvent("Avatar Modificato -> Pacchetto");

                    MMLib.instance.numbersService.ChangeAvatar(GlobalManager.instance.sessionId, this.avatarCollectionName + "$" + this.avatarSpriteName, this.saveAvatarCallback, this.genericErrorCallback);
                }
            }
        }
    }
	void handleFacebookPolicy(ButtonBehaviour b, TouchSample t)
	{
		SoundEffectManager.instance.Play(Audio.Button);
		PopupConferma pConfirm = PopupConferma.initAlertPopup(this.transform, PopupConferma.PopupType.CONFIRM_ALERT, 100f);
		pConfirm.no.ClickButtonEvent += delegate {
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(pConfirm.gameObject);
		};
		pConfirm.si.ClickButtonEvent += delegate {
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(pConfirm.gameObject);
			Application.OpenURL("https://developers.facebook.com/policy/Italiano/#definitions");
			SpaceBoob.LogEvent("Informativa Facebook Aperta");
		};
		
		pConfirm.Text = "ABBANDONO_APP".t();
	}
    #region handleClickButtonEvents 
    void handleLogout(ButtonBehaviour b, TouchSample t)
    {
		SpaceBoob.LogEvent("Logout");
		SoundEffectManager.instance.Play(Audio.Button);
		
		PopupConferma pConfirm = PopupConferma.initAlertPopup(this.transform, PopupConferma.PopupType.CONFIRM_ALERT, 100f);
		pConfirm.no.ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(pConfirm.gameObject);
		};
		pConfirm.si.ClickButtonEvent += delegate
		{
			SoundEffectManager.instance.Play(Audio.Button);
			LogoutUtente();
		};
		
		pConfirm.Text = "DISCONNETTI_FACEBOOK".t();
    }

	void LogoutUtente()
	{
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_LABEL".t());
		PlayerPrefsManager.autoLogin = false;
		// PlayerPrefs is wiped after autoLogin is cleared, and duePuntoZero is assigned after the
		// wipe.
		PlayerPrefs.DeleteAll();
		PlayerPrefsManager.duePuntoZero = true;
		
		// The session id is set before the device deletion call. LogoutCallback reloads scene 0
		// whether that call succeeds or fails.
		MMLib.instance.pushNotificationService.SetSessionId(GlobalManager.instance.sessionId);
		MMLib.instance.pushNotificationService.DeleteAllDevices(GlobalManager.instance.username, new LogoutCallback());
	}

    void handleSave(ButtonBehaviour b, TouchSample t)
    {
        SoundEffectManager.instance.Play(Audio.Button);
        this.save();
    }

    #endregion

    #region web services callbacks 
    void saveAvatarCallback(JObject jsonResponse)
    {
        // A coroutine is used so the result waits for the challenge list to reload.
        this.StartCoroutine(saveAvatarCallbackIterator(jsonResponse));
    }

    IEnumerator saveAvatarCallbackIterator(JObject jsonResponse)
    {
        // The wait popup stays up until the challenge list reload finishes.
        yield return this.StartCoroutine(MenuPrincipaleManager.instance.CaricaListaSfideIterator());

        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();

        if (this.useFacebookAvatarSwitch.IsON)
        {
            // Resetting the sprite name means a later switch-off starts from base_1.
            this.avatarSpriteName = "base_1";
            GlobalManager.instance.myAvatarUrl = string.Format(fbAvatar, GlobalManager.instance.facebookId);
        }
        else
        {
            GlobalManager.instance.myAvatarUrl = this.avatarCollectionName + "$" + this.avatarSpriteName;
        }

        // The saved state becomes the new baseline, so ShouldSave compares against it from now on.
        this.originalAvatar = GlobalManager.instance.myAvatarUrl;
        this.originalUseFacebook = this.useFacebookAvatarSwitch.IsON;

        this.ShouldSave = false;

        // After a save started from the back prompt, dismissing the acknowledgement pops the page.
        if (this.shouldPopAfterSave)
        {
            PopupConferma.initAcknowledgeAlert(this.transform, "IMPOSTAZIONI_SALVATE".t(), true, delegate { this.stackManager.PopPage(); }, 100f);
        }
        else
        {
            PopupConferma.initAcknowledgeAlert(this.transform, true, "IMPOSTAZIONI_SALVATE".t(), 100f);
        }
    }

    void genericErrorCallback(int code, string description)
    {
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
        // Code 9999 is the case shown as having no internet connection; acknowledging it logs the
        // user out, and every other code only reports that the settings were not saved.
        if (code != 9999)
        {
            PopupConferma.initAcknowledgeAlert(this.transform, true, "IMPOSTAZIONI_NON_SALVATE".t(), 100f);
        }
        else
        {
            PopupConferma p = PopupConferma.initAcknowledgeAlert(this.transform, false, "NO_INTERNET_CONNECTION".t(), 100f);
            p.si.ClickButtonEvent += delegate
            {
                SoundEffectManager.instance.Play(Audio.Button);
                LogoutUtente();
            };
        }
    }
    #endregion
}
