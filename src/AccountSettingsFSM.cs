/*
 * Instantiates the Facebook account-settings prefab when loginModality is Facebook and the other
 * prefab otherwise, parents it here at the local origin, and forwards back checks, back actions
 * and restores to it, so InitializeSection must run before any of those.
 */
using UnityEngine;

public class AccountSettingsFSM : LazySection {
    public LazySection facebookAccountSettingsRef;
    public LazySection calnezaAccountSettingsRef;
    ButtonBehaviour backButton;
    LazySection accountSettings;

    public override void InitializeSection(params GameObject[] initializationData) {
        if (GlobalManager.instance.loginModality == LoginModality.Facebook) {
            accountSettings = Instantiate(facebookAccountSettingsRef) as LazySection;
        } else {
            accountSettings = Instantiate(calnezaAccountSettingsRef) as LazySection;
        }
        // stackManager is assigned before the inner InitializeSection so initialization can
        // already use it.
        accountSettings.stackManager = this.stackManager;
        accountSettings.InitializeSection(initializationData);
        accountSettings.transform.parent = this.transform;
        accountSettings.transform.localPosition = Vector3.zero;
        this.separatorsVisibility = accountSettings.separatorsVisibility;
    }

    public override bool CanPerformBack() {
        return accountSettings.CanPerformBack();
    }

    public override void OnBack() {
        accountSettings.OnBack();
    }

    public override void OnRestore(LazySection actualSection = null) {
        accountSettings.OnRestore(actualSection);
    }
}
