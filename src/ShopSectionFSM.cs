/*
 * Acts as the shop's root page inside the settings page stack, borrowing SettingsSectionFSM's
 * StackPageNavigationManager and its back button. On init it saves each settings separator's
 * renderer state and hides them. Half a second after back is pressed it restores them. A switch
 * button toggles between two child sections, and SwitchTab lets other screens flip it.
 */
using UnityEngine;
using System.Collections;

public class ShopSectionFSM : LazySection{
	
	public SwitchButtonBehaviour switchButton;
	
	private StackPageNavigationManager sectionStackManager;
	
	public GameObject[] sections;
	private GameObject[] fakeBackButtons;
	private ButtonBehaviour backButton;
	public bool standaloneInstance = false;

	/// <summary>
	/// Holds one entry per separator, in iteration order; handleBackButtonIterator restores by the
	/// same order, so the separators list must keep its length.
	/// </summary>
	private System.Collections.Generic.List<bool> backSeparatorRenderer;
	
	
	public static ShopSectionFSM instance;

	public LazySection itemInfoPage;
	
	
	#region implemented abstract members of LazySection
	
	void Awake(){
		instance = this;
	}
	
	public override void InitializeSection (params GameObject[] initializationData)
	{
		sectionStackManager = SettingsSectionFSM.instance.gameObject.GetComponent<StackPageNavigationManager>();
		sectionStackManager.backToMainPageButton.GetComponent<ButtonBehaviour>().ClickButtonEvent += handleBackButton;
		sectionStackManager.rootPage = this;
		backSeparatorRenderer = new System.Collections.Generic.List<bool>();
		foreach(tk2dBaseSprite sep in SettingsSectionFSM.instance.separators){
			backSeparatorRenderer.Add(sep.renderer.enabled);
			sep.renderer.enabled = false;
		}
		switchButton.SwitchStateChanged+=handleSwitchStateChanged;
		switchButton.IsON = true;

	}

	private void handleBackButton(ButtonBehaviour arg1, TouchSample arg2){
		StartCoroutine(handleBackButtonIterator());
	}

	private IEnumerator handleBackButtonIterator(){
		yield return new WaitForSeconds(.5f);
		int i = 0;
		foreach(tk2dBaseSprite sep in SettingsSectionFSM.instance.separators){
			sep.renderer.enabled = backSeparatorRenderer[i++];
		}
	}
	
	void handleSwitchStateChanged (SwitchButtonBehaviour sButton, bool actualState)
	{
		// True maps to index 1 and false to 0: true activates sections[1] and deactivates
		// sections[0], and false does the reverse.
		int activeSectionIndex = System.Convert.ToInt32(actualState);
		sections[activeSectionIndex].SetActive(true);
		sections[(activeSectionIndex+1)%2].SetActive(false);
	}
	
	
	public override void DisposeSection ()
	{
		sectionStackManager.backToMainPageButton.GetComponent<ButtonBehaviour>().ClickButtonEvent -= handleBackButton;
	}
	
	public override bool CanPerformBack ()
	{
		return true;
	}
	
	public override void OnIsShown ()
	{
		// Passes a new int array as long as separatorsVisibility, with every entry 0.
		stackManager.SnapToSeparatorVisibility(new int[separatorsVisibility.Length]);
	}
	
	public override void OnBack ()
	{
		// Takes the separator visibility of the stack's current page and snaps to it.
		separatorsVisibility = sectionStackManager.ActualPage.separatorsVisibility;
		stackManager.SnapToSeparatorVisibility(separatorsVisibility);
	}
	
	public void SwitchTab(){
		switchButton.IsON=!switchButton.IsON;
	}
	#endregion
}
