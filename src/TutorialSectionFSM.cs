/*
 * Runs the tutorial as a lazy section, where swipes push or pop pages on a stack navigator and
 * keep the page indicator in step with them.
 */
using UnityEngine;

public class TutorialSectionFSM : LazySection
{
	public StackPageNavigationManager tutorialPageManager;
	public SwipeBehaviour inputHandler;
	public PageIndicator pIndicator;
	public int maxPageNumber = 6;

	public override void InitializeSection (params GameObject[] initializationData)
	{
		this.pIndicator.Initialize(maxPageNumber);
		this.pIndicator.SetPage(0);

		inputHandler.SwipeEndedEvent += handleSwipeEndedEvent;
	}

	/// <summary>
	/// The separator animation is skipped only while this section is shown.
	/// </summary>
	public override void OnIsShown ()
	{
		tutorialPageManager.SkipSeparatorAnimation = true;
	}

	public override void OnWillDisappear ()
	{
		tutorialPageManager.SkipSeparatorAnimation = false;
	}

	/// <summary>
	/// A swipe with positive x pops a page and steps the indicator back only if pages remain. Any
	/// other swipe pushes the current step's nextStep, and the indicator advances only when the
	/// push succeeds.
	/// </summary>
	void handleSwipeEndedEvent (SwipeBehaviour swipeBehaviour, TouchSample touches, Vector2 direction)
	{
		if (direction.x > 0)
		{
			if (tutorialPageManager.PopPage())
			{
				if (tutorialPageManager.StackSize > 0)
					this.pIndicator.SetPage(this.pIndicator.ActualPageIndex - 1);
			}
		}
		else
		{
			var step = tutorialPageManager.ActualPage as TutorialStep;

			if (step.nextStep != null)
			{
				if (tutorialPageManager.InstantiateAndPushPage(step.nextStep))
				{
					this.pIndicator.SetPage(this.pIndicator.ActualPageIndex + 1);
				}
			}
		}
	}

	/// <summary>
	/// Collapses the stack to the shown page before allowing back.
	/// </summary>
	public override bool CanPerformBack ()
	{
		tutorialPageManager.DestroyAllPagesButActual();

		return true;
	}
}
