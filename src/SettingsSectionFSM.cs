/*
 * Runs the settings section. Init wires each menu button to a handler that logs an analytics
 * event, plays a click sound and pushes a page on the stack navigator. It also binds the audio
 * switch to the mute preference and the back button to popping a page. In offline mode, the
 * account button instead wipes preferences and reloads scene 0, and every object in daNascondere
 * is hidden. Awake publishes the instance statically, which the shop entry uses to reach
 * pageManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsSectionFSM : MonoBehaviour {

	public GameObject corpo;
	public ButtonBehaviour back;
    public FingerManagerEvolution fme;
    
    public ButtonBehaviour[] buttons;

    public tk2dBaseSprite[] separators;

    public GameObject backToMainPageButton;

	public SwitchButtonBehaviour audioSwitch;

    public StackPageNavigationManager pageManager;

	/// <summary>
	/// Indexed by the handlers: 0 credits, 1 account, 2 shop, 3 tutorial, 4 notifications, 5 help
	/// tutorial. Six entries are needed.
	/// </summary>
	public LazySection[] pagesContentsRefs;
    
    public tk2dTextMesh accountText;

    public static SettingsSectionFSM instance;

    public GameObject[] daNascondere;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Handlers are added on every call, so calling Init twice would double each click response.
    /// </summary>
    public void Init() {
        FullScreenWaitPopupFactory.tempFingerManagerEvolution = fme;
        pageManager.SnapToSeparatorVisibility(pageManager.rootPage.separatorsVisibility);

        // Index 1 gets no handler here, and the array needs at least seven entries.
        buttons[0].ClickButtonEvent += HandleAccount;
        buttons[2].ClickButtonEvent += HandleShop;
        buttons[3].ClickButtonEvent += HandleTutorial;
        buttons[4].ClickButtonEvent += HandleCredits;
        buttons[5].ClickButtonEvent += HandleNotifiche;
        buttons[6].ClickButtonEvent += HandleTutorialAiuti;

        accountText.text = StringExtensions.t("SETTINGS_ACCOUNT");
        accountText.Commit();

        // The switch shows ON when sound is not muted.
        audioSwitch.IsON = !PlayerPrefsManager.mute;
        audioSwitch.SwitchStateChanged += HandleAudio;
        
		backToMainPageButton.GetComponent<ButtonBehaviour>().ClickButtonEvent += (b, touch) =>
        {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
		    pageManager.PopPage();
		};

        // The online handler is removed before the replacement is added, so a tap triggers only
        // the login restart.
        if (GlobalManager.instance.loginModality == LoginModality.Offline)
        {
            buttons[0].ClickButtonEvent -= HandleAccount;
            buttons[0].ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2)
            {
                FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("LOADING_LABEL"));
                PlayerPrefsManager.autoLogin = false;
                // Clears every saved preference, then sets duePuntoZero and reloads the first
                // scene while the wait popup shows.
                PlayerPrefs.DeleteAll();
                PlayerPrefsManager.duePuntoZero = true;
                Application.LoadLevel(0);
            };
            accountText.text = StringExtensions.t("LOGIN");
            accountText.Commit();

            foreach (GameObject o in daNascondere)
            {
                o.SetActive(false);
            }
        }

		backToMainPageButton.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
    }

    /// <summary>
    /// Clears the static finger manager reference when the settings are destroyed.
    /// </summary>
    void OnDestroy()
    {
        FullScreenWaitPopupFactory.tempFingerManagerEvolution = null;
    }

    /// <summary>
    /// Each page handler follows the same pattern of log, sound and push, differing only in the
    /// logged value and the page index (here 4).
    /// </summary>
    void HandleNotifiche(ButtonBehaviour b, TouchSample t) {
        var d = new Dictionary<string, string>();
        d.Add("value", "Notifiche");
        SpaceBoob.LogEvent("Impostazioni", d);
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        pageManager.InstantiateAndPushPage(pagesContentsRefs[4]);
    }

	void HandleAudio (SwitchButtonBehaviour b, bool state)
	{
        // The logged value is read before mute changes, so a muted state means sound is being
        // turned on.
        if (PlayerPrefsManager.mute) {
            var d = new Dictionary<string, string>();
            d.Add("value", "Audio ON");
            SpaceBoob.LogEvent("Impostazioni", d);
        }
        else {
            var d = new Dictionary<string, string>();
            d.Add("value", "Audio OFF");
            SpaceBoob.LogEvent("Impostazioni", d);
        }
        SoundEffectManager.instance.PlayInvertito(Audio.Button, 1f);
		// state is the switch's new position, so mute becomes its opposite.
		PlayerPrefsManager.mute = !state;
	}

	void HandleAccount (ButtonBehaviour b, TouchSample t)
	{
        var d = new Dictionary<string, string>();
        d.Add("value", "Account");
        SpaceBoob.LogEvent("Impostazioni", d);
        SoundEffectManager.instance.Play(Audio.Button, 1f);
		pageManager.InstantiateAndPushPage(pagesContentsRefs[1]);
	}

	void HandleShop (ButtonBehaviour b, TouchSample t)
	{
        var d = new Dictionary<string, string>();
        d.Add("value", "Shop");
        SpaceBoob.LogEvent("Impostazioni", d);
        SoundEffectManager.instance.Play(Audio.Button, 1f);
		pageManager.InstantiateAndPushPage(pagesContentsRefs[2]);
	}

	void HandleTutorial (ButtonBehaviour b, TouchSample t)
	{
        var d = new Dictionary<string, string>();
        d.Add("value", "Tutorial");
        SpaceBoob.LogEvent("Impostazioni", d);
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        pageManager.InstantiateAndPushPage(pagesContentsRefs[3]);
	}

    void HandleTutorialAiuti(ButtonBehaviour b, TouchSample t) {
        var d = new Dictionary<string, string>();
        d.Add("value", "TutorialAiuti");
        SpaceBoob.LogEvent("Impostazioni", d);
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        pageManager.InstantiateAndPushPage(pagesContentsRefs[5]);
    }

	void HandleCredits (ButtonBehaviour b, TouchSample t)
	{
        var d = new Dictionary<string, string>();
        d.Add("value", "Credits");
        SpaceBoob.LogEvent("Impostazioni", d);
        SoundEffectManager.instance.Play(Audio.Button, 1f);
		pageManager.InstantiateAndPushPage(pagesContentsRefs[0]);
	}
}
