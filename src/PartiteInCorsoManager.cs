/*
 * Provides a coroutine, InizializzaListaSfide, that ends at once without yielding anything.
 */
using UnityEngine;
using System.Collections;

public class PartiteInCorsoManager : MonoBehaviour 
{
	/// <summary>
	/// Callers can start this with StartCoroutine; it finishes on its first step.
	/// </summary>
	public IEnumerator InizializzaListaSfide()
	{
		yield break;
	}
}
