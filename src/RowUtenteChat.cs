/*
 * Shows or hides a row's notification marker for the user in nomeUtente by polling
 * PollingNotifiche.notificheDate every 3 to 5 seconds. Setting the name stops any earlier poll
 * first, so each row runs one poll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RowUtenteChat : OneColumnScrollRowCell {

	public GameObject notifica;

	string _nomeUtente;
	
	public string nomeUtente{
		get{
			return _nomeUtente;
		}
		set{
			_nomeUtente = value;
			StopAllCoroutines();
			StartCoroutine(CheckNotifiche());
		}
	}

	IEnumerator CheckNotifiche(){
		while(true)
		{
			if(PollingNotifiche.notificheDate.ContainsKey(_nomeUtente))
			{
				notifica.transform.localScale = Vector3.one;	
			}else
			{
				notifica.transform.localScale = Vector3.zero;
			}
			yield return new WaitForSeconds(Random.Range(3f,5f));
		}
	}
}
