/*
 * Shop tab for buying extra sections of the app with in-game credits. The purchase handlers check
 * the local credit balance, ask for confirmation, then call the numbers service. The success
 * callback refreshes the owned-section state, and updateUI removes the group for whatever is now
 * owned and collapses its separators in the stack layout. Every failure goes through one error
 * callback that tells a lack of money apart from any other error. The avatar button instead pushes
 * a content page onto the stack manager.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ShopUseSectionRoot : LazySection
{
    public enum PopupType
    {
        ACKNOWLEDGE_ALERT,
        CONFIRM_ALERT
    }

    public ButtonBehaviour[] shopButtons;

    public LazySection[] contents;

    public GameObject statisticsButtonGroup;

    public GameObject passAndPlayButtonGroup;

    public Action goToUseTab;

    private GameObject fullScreenPopup;

    public override void InitializeSection(params GameObject[] initializationData)
    {
        // Groups bought earlier are removed before the first layout, with no snap animation.
        // Button 0 is wired unconditionally, while buttons 1 and 2 may be absent.
        updateUI(false);
        shopButtons[0].ClickButtonEvent += handleUnlockAvatarButton;
        if (shopButtons[1] != null)
        {
            shopButtons[1].ClickButtonEvent += handleUnlockStatisticsButton;
        }

        if (shopButtons[2] != null)
        {
            shopButtons[2].ClickButtonEvent += handleUnlockPassAndPlayButton;
        }
    }

    private void updateUI(bool snapToIt = true)
    {
        // The slot of the statistics group is remembered first, so that when that group is removed
        // the pass-and-play group can move up into it.
        var positionHolder = statisticsButtonGroup != null ? statisticsButtonGroup.transform.localPosition :
            passAndPlayButtonGroup != null ? passAndPlayButtonGroup.transform.localPosition : Vector3.zero;
        // Statistics is handled before pass and play, so the move above happens while both groups
        // still exist. Separator 3 is hidden, and separator 2 as well when no pass-and-play group
        // remains beneath.
        if (BoughtSectionsManager.statistics && statisticsButtonGroup != null)
        {
            Destroy(statisticsButtonGroup);
            statisticsButtonGroup = null;
            separatorsVisibility[3] = 0;
            if (passAndPlayButtonGroup != null)
            {
                passAndPlayButtonGroup.transform.localPosition = positionHolder;
            }
            else
            {
                separatorsVisibility[2] = 0;
            }
        }
        if (BoughtSectionsManager.passAndPlay && passAndPlayButtonGroup != null)
        {
            Destroy(passAndPlayButtonGroup);
            passAndPlayButtonGroup = null;
            // Separator 2 is hidden only once both groups are gone; separator 3 goes whenever
            // either one is removed.
            if (statisticsButtonGroup == null)
            {
                separatorsVisibility[2] = 0;
            }
            separatorsVisibility[3] = 0;
        }
        if (snapToIt)
        {
            stackManager.SnapToSeparatorVisibility(separatorsVisibility);
        }
    }

    private void handleUnlockPassAndPlayButton(ButtonBehaviour arg1, TouchSample arg2)
    {
        // The balance is checked locally first; the server can still refuse, and
        // genericErrorCallback handles that case.
        if (BoughtSectionsManager.COSTO_PASS_AND_PLAY <= GlobalManager.instance.crediti)
        {
            PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT);
            popup.Text = string.Format("COMPRA_PASS_AND_PLAY".t(), BoughtSectionsManager.COSTO_PASS_AND_PLAY);
            popup.no.ClickButtonEvent += delegate
            {
                Destroy(popup.gameObject);
            };
            popup.si.ClickButtonEvent += delegate
            {
                // The confirm popup is closed and a blocking wait popup stays up until a callback
                // hides it. The purchase is logged, then the request names the section to buy.
                Destroy(popup.gameObject);
                FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("POPUP_ACQUISTO".t());
                SpaceBoob.LogEvent("Shop", new System.Collections.Generic.Dictionary<string, string> { { "Section", "PassAndPlay" } });
                IxdeVik.MMLib.instance.numbersService.BuySection(GlobalManager.instance.sessionId, "PassAndPlay", passAndPlayBought, genericErrorCallback);
            };
        }
        else
        {
            showNoCashPopup();
        }
    }

    private void handleUnlockStatisticsButton(ButtonBehaviour arg1, TouchSample arg2)
    {
        if (BoughtSectionsManager.COSTO_STATISTICHE <= GlobalManager.instance.crediti)
        {
            PopupConferma popup = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT);
            popup.Text = string.Format("COMPRA_STATISTICHE".t(), BoughtSectionsManager.COSTO_STATISTICHE);
            popup.no.ClickButtonEvent += delegate
            {
                Destroy(popup.gameObject);
            };
            popup.si.ClickButtonEvent += delegate
            {
                Destroy(popup.gameObject);
                FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("POPUP_ACQUISTO".t());
                SpaceBoob.LogEvent("Shop", new System.Collections.Generic.Dictionary<string, string> { { "Section", "Statistics" } });
                IxdeVik.MMLib.instance.numbersService.BuySection(GlobalManager.instance.sessionId, "Statistics", statisticsBought, genericErrorCallback);
            };
        }
        else
        {
            showNoCashPopup();
        }
    }

    private void handleUnlockAvatarButton(ButtonBehaviour arg1, TouchSample arg2)
    {
        stackManager.InstantiateAndPushPage(contents[0]);
    }

    private void handleUnlockThemeButton(ButtonBehaviour arg1, TouchSample arg2)
    {
    }

    private void passAndPlayBought(JObject response)
    {
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
        // The response updates the owned-section flags before updateUI reads them; this time the
        // layout snaps.
        BoughtSectionsManager.UpdateSections(response);
        updateUI();
        PopupConferma.initAcknowledgeAlert(transform, true, "SHOP_PNP_POSITIVEFEED".t());
    }

    private void statisticsBought(JObject response)
    {
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
        BoughtSectionsManager.UpdateSections(response);
        updateUI();
        PopupConferma.initAcknowledgeAlert(transform, true, "SHOP_STATS_POSITIVEFEED".t());
    }

    private void packageBought(JObject response)
    {
    }

    private void genericErrorCallback(int code, string description)
    {
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
        bool networkError = true;
        var notEnoughMoneyMessage = "Not enough money";
        // A missing description counts as a generic error; only the exact text "Not enough money"
        // leads to the no-cash popup.
        if (description != null)
        {
            networkError = !description.Equals(notEnoughMoneyMessage);
        }
        if (networkError)
        {
            PopupConferma.initAcknowledgeAlert (transform, "SOMETHING_WRONG".t (), true);
        }
        else
        {
            showNoCashPopup();
        }
    }

    private void showNoCashPopup()
    {
        PopupConferma popupWannaBuyCash = PopupConferma.initAlertPopup (transform, PopupConferma.PopupType.CONFIRM_ALERT);
        popupWannaBuyCash.Text = "MONETE_NON_SUFFICIENTI".t ();
        popupWannaBuyCash.no.ClickButtonEvent += delegate {
            Destroy (popupWannaBuyCash.gameObject);
        };
        popupWannaBuyCash.si.ClickButtonEvent += delegate {
            // Accepting switches the shop to its other tab when an object tagged ShopSectionFSM
            // exists; the popup is closed either way.
            GameObject shopSectionRoot = GameObject.FindGameObjectWithTag ("ShopSectionFSM");
            if (shopSectionRoot != null) {
                shopSectionRoot.GetComponent<ShopSectionFSM> ().SwitchTab ();
            }
            Destroy (popupWannaBuyCash.gameObject);
        };
    }
}
