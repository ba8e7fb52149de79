/*
 * Shows the single disclaimer cell in a one-column scroll; disposing and going back need no extra
 * work.
 */
using UnityEngine;

public class FacebookPrivacyDisclaimerSection : LazySection {
	public OneColumnScrollBehaviour scroll;
	
	public OneColumnScrollRowCell disclaimer;
	// Use this for initialization
	public override void InitializeSection(params GameObject[] initializationData)
	{
		this.scroll.InitializeScrollContent(new OneColumnScrollRowCell[] { disclaimer }, 30f);
	}
	
	public override void DisposeSection ()
	{
	}
	
	public override void OnBack ()
	{
	}
}
