/*
 * Drives a pull-to-refresh header for a scrolling list. A polling coroutine checks the drag box
 * every frame, arms a refresh flag once the box is pulled low enough, and updates the hint text.
 * Lifting the finger while the flag is armed locks the scroll, shows the loading indicator, snaps
 * the box back and asks MenuPrincipaleManager to reload the challenge list. ReStart re-arms all of
 * this afterwards, and ResetThings disarms it.
 */
using System.Collections;
using UnityEngine;

public class AggiornamentoLista : MonoBehaviour
{
	DragBoxBehaviour scroll;
	public static AggiornamentoLista instance;
	public tk2dTextMesh text;
	public GameObject miniLoading;
	
	/// <summary>
	/// Set by CheckSCroll and read when the finger lifts; it is true only while the box sits below
	/// the threshold and may move.
	/// </summary>
	bool refresh;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		scroll = GetComponent<DragBoxBehaviour> ();
		scroll.GetComponent<TouchableBehavior> ().OneFingerEvent += HandleOneFingerEvent;
		StartCoroutine (CheckSCroll ());


	}



	public void ReStart ()
	{
		miniLoading.SetActive (false);
		scroll = GetComponent<DragBoxBehaviour> ();
		scroll.LockAll (false);
		scroll.mayMoveOnY = true;
		scroll.returnToStartPosition = true;
		// Removing the handler before adding it keeps a single subscription, even when ReStart
		// runs on a component that is already subscribed.
		scroll.GetComponent<TouchableBehavior> ().OneFingerEvent -= HandleOneFingerEvent;
		scroll.GetComponent<TouchableBehavior> ().OneFingerEvent += HandleOneFingerEvent;
		StopAllCoroutines ();
		StartCoroutine (CheckSCroll ());
	}

	public void ResetThings ()
	{
		if (scroll == null) {
			scroll = GetComponent<DragBoxBehaviour> ();
		}
		scroll.GetComponent<TouchableBehavior> ().OneFingerEvent -= HandleOneFingerEvent;
		StopAllCoroutines ();
	}

	public void GoToRightPosition ()
	{
		StartCoroutine(GoToRightPositionIterator());
	}

	IEnumerator GoToRightPositionIterator() {
		text.text = "AGGIORNAMENTO".t();
		text.Commit ();
		miniLoading.SetActive (true);
		refresh = false;
		yield return StartCoroutine (scroll.transform.MoveToLocalPosition (new Vector3 (0f, 190f, 885f), 0.15f, new Interpolation (Interpolate.Linear), 0f));
	}

	void HandleOneFingerEvent (TouchSample[] touchSamples)
	{
		switch (touchSamples [0].phase) {
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			if (refresh) {
				scroll.LockAll (true);
				scroll.mayMoveOnY = false;
				scroll.GetComponent<TouchableBehavior> ().OneFingerEvent -= HandleOneFingerEvent;
				// Stops CheckSCroll so that it cannot overwrite the loading text or re-arm the
				// flag while the refresh runs.
				StopAllCoroutines ();
				StartCoroutine(GoRefresh());
			}
			break;
		}
	}

	IEnumerator GoRefresh() {
		text.text = "AGGIORNAMENTO".t();
		text.Commit ();
		miniLoading.SetActive (true);
		refresh = false;
		yield return StartCoroutine (scroll.transform.MoveToLocalPosition (new Vector3 (0f, 190f, 885f), 0.15f, new Interpolation (Interpolate.Linear), 0f));
		MenuPrincipaleManager.instance.CaricaListaSfide (true);
	}


	IEnumerator CheckSCroll ()
	{
		yield return new WaitForSeconds(0.75f);
		while (true) {
			// For example, y 120 with mayMove arms the refresh; y 140, or a locked box, clears it.
			if (scroll.transform.localPosition.y < 130f && scroll.mayMove) {
				refresh = true;
				text.text = "RILASCIA_PER_AGGIORNARE".t();
			} else {
				refresh = false;
				text.text = "ABBASSA_PER_AGGIORNARE".t();
			}
			text.Commit ();
			yield return null;
		}
	}
}
