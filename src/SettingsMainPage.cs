/*
 * Swaps between two headers when this page disappears or is restored, but only while ShopConnected
 * is true. OnRestore clears the flag afterwards, so each swap needs it set again. Section
 * initialization does nothing.
 */
using UnityEngine;

public class SettingsMainPage : LazySection {

    public bool ShopConnected { get; set; }
    public GameObject header, mainHeader;

    public override void InitializeSection(params GameObject[] initializationData) {

    }

    public override void OnRestore(LazySection actualSection = null) {
        if(ShopConnected) {
            if (!mainHeader.activeSelf)
                mainHeader.SetActive(true);

            if (header.activeSelf)
                header.SetActive(false);
        }
        ShopConnected = false;
    }

    public override void OnWillDisappear() {
        if (ShopConnected) {
            if (mainHeader.activeSelf)
                mainHeader.SetActive(false);

            if (!header.activeSelf)
                header.SetActive(true);
        }
    }
}
