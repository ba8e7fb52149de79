/*
 * Runs the tutorial as a standalone object. Start slides the body from local y 1025 to (0, 0, 100)
 * in 0.3 s, then enables fmp and hooks up swipe and back input. Back slides the body out again and
 * destroys this GameObject.
 */
using UnityEngine;
using System.Collections;

public class TutorialSectionStandalone : MonoBehaviour
{
	public StackPageNavigationManager tutorialPageManager;
	public SwipeBehaviour inputHandler;
	public PageIndicator pIndicator;
	public int maxPageNumber = 6;
	public GameObject corpo;
	public ButtonBehaviour back;

	public IEnumerator Start ()
	{
		this.pIndicator.Initialize(maxPageNumber);
		this.pIndicator.SetPage(0);

		corpo.transform.localPosition = Vector3.up * 1025f;

		yield return StartCoroutine(corpo.transform.MoveToLocalPosition(Vector3.forward * 100, 0.3f));

		GlobalManager.instance.fmp.enabled = true;

		// The handlers are hooked only after the entry slide ends, so input during the slide does
		// not reach them.
		inputHandler.SwipeEndedEvent += handleSwipeEndedEvent;

		back.ClickButtonEvent += BackEvent;
	}

	private void BackEvent (ButtonBehaviour arg1, TouchSample arg2)
	{
		StartCoroutine(BackEventIterator());

	}

	private IEnumerator BackEventIterator()
	{
		// fmp stays off for the whole exit slide and is turned back on just before this object is
		// destroyed.
		GlobalManager.instance.fmp.enabled = false;

		yield return StartCoroutine(corpo.transform.MoveToLocalPosition(Vector3.forward * 100f + Vector3.up * 1025f, 0.3f));

		GlobalManager.instance.fmp.enabled = true;

		Destroy(this.gameObject);
	}
	/// <summary>
	/// Uses the same rules as TutorialSectionFSM: positive x pops and steps the indicator back if
	/// pages remain. Otherwise nextStep is pushed and the indicator advances only on success.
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

}
