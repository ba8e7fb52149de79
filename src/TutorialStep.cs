/*
 * Tutorial page linking to the next through nextStep, with back always permitted.
 */
using UnityEngine;

public class TutorialStep : LazySection
{
	public TutorialStep nextStep;

	public override void InitializeSection (params GameObject[] initializationData)
	{

	}

	public override bool CanPerformBack ()
	{
		return true;
	}
}
