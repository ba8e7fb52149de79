/*
 * Animates the login page's content panels sideways and hides or shows extra objects by changing
 * their scale. Both slide methods build one movement per panel and wait on
 * CoroutineUtils.RunParallel, so a caller can yield on the whole transition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PaginaLoginGUI : MonoBehaviour
{
	public GameObject[] contenuti;
	public ButtonBehaviour[] bottoni;
	public GameObject[] toBeRemoved;
	public tk2dTextMesh[] keyboardTexts;
	public tk2dTextMesh feedbackText;

	public IEnumerator ContentToLeft (int index, float delayFromFirst, float delayOthers, float duration)
	{
		var enums = new List<IEnumerator> ();
		foreach (var i in Enumerable.Range(0, contenuti.Length)) {
			// The panel at index starts at once; each other panel waits delayFromFirst + i *
			// delayOthers, for example 0.2 + 2 * 0.1 = 0.4 s for panel 2.
			enums.Add (i == index ? contenuti [i].transform.MoveToLocalPosition (contenuti [i].transform.localPosition + Vector3.left * 1000f, duration , new Interpolation (Interpolate.EaseInCirc), 0f) :
			                      contenuti [i].transform.MoveToLocalPosition (contenuti [i].transform.localPosition + Vector3.left * 1000f, duration, new Interpolation (Interpolate.EaseInCirc), delayFromFirst + i * delayOthers));
		}
		yield return StartCoroutine (CoroutineUtils.RunParallel (this, enums));
	}

	public IEnumerator ContentToRight (float duration)
	{
		var enums = new List<IEnumerator> ();
		foreach (var i in Enumerable.Range(0, contenuti.Length)) {
			// Targets are taken from the current positions, so this undoes ContentToLeft exactly
			// only if that slide has finished.
			enums.Add (contenuti [i].transform.MoveToLocalPosition (contenuti [i].transform.localPosition + Vector3.right * 1000f , duration , new Interpolation (Interpolate.EaseInCirc), 0f));
		}
		yield return StartCoroutine (CoroutineUtils.RunParallel (this, enums));
	}

	public void RemoveToBeRemoved ()
	{
		foreach (var go in toBeRemoved) {
			// Zero scale hides the objects while leaving them active; ShowToBeRemoved restores
			// scale one, not any earlier scale.
			go.transform.localScale = Vector3.zero;
		}
	}

	public void ShowToBeRemoved ()
	{
		foreach (var go in toBeRemoved) {
			go.transform.localScale = Vector3.one;
		}
	}


}
