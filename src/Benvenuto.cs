/*
 * Plays a welcome banner after login, chosen by login modality. Calneza players always get the
 * welcome text with their username. NonCalneza players get a one-time bonus message, remembered
 * through PlayerPrefsManager, and the normal welcome on later runs. Any other modality shows
 * nothing.
 */
using System.Collections;
using UnityEngine;

public class Benvenuto : MonoBehaviour {
	public tk2dTextMesh fraseBenvenuto;
	public tk2dTextMesh fraseBenvenuto2;
	public Transform transform2;

	/// <summary>
	/// Each banner slides in, holds 2 s, then returns to y 685. A NonCalneza player sees the bonus
	/// message once, then the normal welcome on later logins.
	/// </summary>
	IEnumerator Start() {
		if(GlobalManager.instance.loginModality == LoginModality.Calneza) {
			fraseBenvenuto.text = string.Format("MESSAGGIO_BENVENUTO".t(), GlobalManager.instance.username);
			fraseBenvenuto.Commit();
			// Each move lasts 1 s with linear interpolation and no delay, and the next step begins
			// only when it finishes.
			yield return StartCoroutine(transform.MoveToLocalPosition(new Vector3(0f, 530f, 50f),1f,new Interpolation(Interpolate.Linear), 0f));
			yield return new WaitForSeconds(2f);
			yield return StartCoroutine(transform.MoveToLocalPosition(new Vector3(0f, 685f, 50f),1f,new Interpolation(Interpolate.Linear), 0f));
		}
		if (GlobalManager.instance.loginModality == LoginModality.NonCalneza && !PlayerPrefsManager.visteMoneteBonus) {
			fraseBenvenuto2.text = "HAI_OTTENUTO_MESSAGGIO".t();
			fraseBenvenuto2.Commit ();
			yield return StartCoroutine(transform2.MoveToLocalPosition(new Vector3(0f, 560f, 50f),1f,new Interpolation(Interpolate.Linear), 0f));
			yield return new WaitForSeconds(2f);
			yield return StartCoroutine(transform2.MoveToLocalPosition(new Vector3(0f, 685f, 50f),1f,new Interpolation(Interpolate.Linear), 0f));
			// The flag is set only after the banner has left the screen, so if the coroutine stops
			// earlier the bonus message shows again next time.
			PlayerPrefsManager.visteMoneteBonus = true;
		} else if (GlobalManager.instance.loginModality == LoginModality.NonCalneza && PlayerPrefsManager.visteMoneteBonus) {
			fraseBenvenuto.text = string.Format("MESSAGGIO_BENVENUTO".t(), GlobalManager.instance.username);
			fraseBenvenuto.Commit();
			yield return StartCoroutine(transform.MoveToLocalPosition(new Vector3(0f, 530f, 50f),1f,new Interpolation(Interpolate.Linear), 0f));
			yield return new WaitForSeconds(2f);
			yield return StartCoroutine(transform.MoveToLocalPosition(new Vector3(0f, 685f, 50f),1f,new Interpolation(Interpolate.Linear), 0f));
		}
	}
}
