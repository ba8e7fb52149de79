using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class MenuPrincipaleManager : MonoBehaviour {

	public static MenuPrincipaleManager instance;

	public tk2dTextMesh textCrediti;
	public GameObject bollinoRosso;
	public GameObject paginaQuattro;
	public DragBoxBehaviour scroll;
	public List<string> idUtentiInSfida = new List<string>();
	public JObject lastSfide;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		if (instance == this)
			instance = null;
	}

	public void CaricaListaSfide (bool riattivaInput) {
		StartCoroutine(CaricaListaSfideIterator(null, riattivaInput));
	}

	public IEnumerator CaricaListaSfideIterator (JObject data = null, bool riattivaInput = true) {
		yield break;
	}

	public void RimuoviListaSfide () {
	}

	public void SalvaDizionarioAllenamenti () {
	}

	public void UnLockAllDragBoxes () {
	}

	public IEnumerator BackToPagina1From2Iterator () {
		yield break;
	}

	public IEnumerator BackToPagina2From4Iterator () {
		yield break;
	}

	public IEnumerator BackToPagina2From6Iterator () {
		yield break;
	}
}
