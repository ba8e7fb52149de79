/*
 * Fills a summary of training rounds, where each played round shows its score on a highlighted
 * bar. Two buttons slide an upper info page in and out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnteprimaAllenamento : MonoBehaviour {
	public tk2dTextMesh[] round;
	public tk2dSlicedSprite[] parziale;
	public tk2dTextMesh totale;
	public ButtonBehaviour[] bbs;
	public AllenamentoData[] ads;
	public GameObject avantiDimmed;
	public string key;
	public AiutiInRiassunto air;
	public GameObject paginaSopra;
	public ButtonBehaviour infoRiassunto;
	public ButtonBehaviour chiudiInfoAiuti;
	public FingerManagerEvolution fme;

	/// <summary>
	/// Expects round and parziale to have at least ad.Length entries. Unplayed rounds keep their
	/// default text and colours but are still committed.
	/// </summary>
	public void Initialize (AllenamentoData[] ad) {
		for (int i = 0; i < ad.Length; i++) {
			if (ad[i].played) {
				round[i].text = ad[i].punteggio + string.Empty;
				parziale[i].color = new Color(0.909f, 0.627f, 0.859f, 1f);
				round[i].color = Color.white;
			}
			round[i].Commit();
		}
		air.Initialize(ad);
		infoRiassunto.ClickButtonEvent += GoToPaginaSopra;
		chiudiInfoAiuti.ClickButtonEvent += GoToPaginaSotto;
	}

	void GoToPaginaSopra (ButtonBehaviour arg1, TouchSample arg2) {
		fme.enabled = false;
		StartCoroutine(MuoviPagina(1100f));
	}
	void GoToPaginaSotto (ButtonBehaviour arg1, TouchSample arg2) {
		fme.enabled = false;
		StartCoroutine(MuoviPagina(-1100f));
	}

	/// <summary>
	/// Finger input stays disabled during the 0.25 s slide and is re-enabled when it finishes. A
	/// positive value moves the page down, so GoToPaginaSopra and GoToPaginaSotto cancel each other
	/// out.
	/// </summary>
	IEnumerator MuoviPagina (float valore) {
		yield return StartCoroutine(paginaSopra.transform.MoveToLocalPosition(paginaSopra.transform.localPosition + Vector3.down * valore, 0.25f, new Interpolation(Interpolate.Linear), 0));
		fme.enabled = true;
	}
}
