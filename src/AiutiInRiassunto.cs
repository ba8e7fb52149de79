/*
 * Sets up a summary row of help icons held in aiuto, hiding those the player cannot use and
 * showing how many uses remain for two of them. One Initialize takes practice rounds and the other
 * a challenge against an opponent; both start from a budget of nine and subtract what the local
 * player used in each non-null round. Purchases checked through PlayerPrefsManager and trial flags
 * in GlobalManager's userValute decide which icons stay visible. An icon is hidden either by
 * disabling its renderer or by scaling it to zero.
 */
using UnityEngine;

public class AiutiInRiassunto : MonoBehaviour
{
	public tk2dSprite[] aiuto;
		/// <summary>
		/// 0 undo
		/// 1 freeze
		/// 2 turbo
		/// 3 percorso
		/// 4 freeze
		/// </summary>
		
	public AiutiInRiassunto ()
	{
	}
	// lista aiuti in allenamento
	public void Initialize(AllenamentoData[] ads){
		// Each round's moltiplicatoriUsatiSuSei is subtracted from nine, so rounds using 3 and 2
		// show (4).
		int front = 9;
		for (int i =0;i<ads.Length;i++){
			if(ads[i]!=null){
				front -= ads[i].moltiplicatoriUsatiSuSei;
				// If any round used the timeout, icon 4 is collapsed by zero scale rather than by
				// its renderer.
				if(ads[i].timeoutUsato) aiuto[4].transform.localScale = Vector3.zero;
			}
		}
		aiuto[2].GetComponentInChildren<tk2dTextMesh>().text = string.Format("({0})",front);
		aiuto[2].GetComponentInChildren<tk2dTextMesh>().Commit();
		
		// In practice mode icon 3 and its label are always hidden.
		aiuto[3].renderer.enabled = false;
		aiuto[3].GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;
	}
	// lista aiuti contro avversario
	public void Initialize(ListaSfideFromMMLib sfida){
		
		// combUsat records whether any round used this help; only when it stays false is the 6-use
		// pack deducted below.
		bool combUsat = false;
		if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.undo")) aiuto[0].renderer.enabled = false;
		if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.freeze")) aiuto[1].renderer.enabled = false;
		int front = 0;
		if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo3") && !PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo6") &&
			!GlobalManager.instance.userValute.provaCombo3 && !GlobalManager.instance.userValute.provaCombo6
			){
			aiuto[2].renderer.enabled = false;
			aiuto[2].GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;	
		}else{
			front = 9;
			combUsat = false;
			for (int i =0;i<sfida.Rounds.Length;i++){
				if(sfida.Rounds[i]!=null){
					// The local player's data is P0Data when they are P0 in the challenge,
					// otherwise P1Data.
					if(sfida.P0 == GlobalManager.instance.username) 
						{
						front -= sfida.Rounds[i].P0Data.moltiplicatoriUsatiSuSei;
						if(sfida.Rounds[i].P0Data.moltiplicatoriUsatiSuSei>0) combUsat = true;
						}
					else {
						front -= sfida.Rounds[i].P1Data.moltiplicatoriUsatiSuSei;
						if(sfida.Rounds[i].P1Data.moltiplicatoriUsatiSuSei>0) combUsat = true;
					}
				}
			}
			// With neither purchase nor trial of the 3-use pack, 3 is removed; the 6-use pack
			// removes 6 only if nothing was used. Owning just the 3 pack with no use: 9 - 6 = 3.
			if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo3") && !GlobalManager.instance.userValute.provaCombo3) front -= 3;
			if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo6") && !GlobalManager.instance.userValute.provaCombo6 && !combUsat) front -= 6;
			aiuto[2].GetComponentInChildren<tk2dTextMesh>().text = string.Format("({0})",front);
			aiuto[2].GetComponentInChildren<tk2dTextMesh>().Commit();	
		}
		
		if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.percorso3") && !PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.percorso6")&&
			!GlobalManager.instance.userValute.provaStriscia3 && !GlobalManager.instance.userValute.provaStriscia6
			){
			aiuto[3].renderer.enabled = false;
			aiuto[3].GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;	
		}else{
			// Same budget logic as above, reusing front and combUsat, applied to
			// striscieUsateSuSei and the percorso items.
			front = 9;
			Debug.Log("TOTALE: " + front);
			combUsat = false;
			for (int i =0;i<sfida.Rounds.Length;i++){
				if(sfida.Rounds[i]!=null){
					if(sfida.P0 == GlobalManager.instance.username) {
						front -= sfida.Rounds[i].P0Data.striscieUsateSuSei;
						if(sfida.Rounds[i].P0Data.striscieUsateSuSei>0) combUsat = true;
					}
					else{
						front -= sfida.Rounds[i].P1Data.striscieUsateSuSei;
						if(sfida.Rounds[i].P1Data.striscieUsateSuSei>0) combUsat = true;
					}
				}
			}
			if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.percorso3") && !GlobalManager.instance.userValute.provaStriscia3) front -= 3;
			if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.percorso6") && !GlobalManager.instance.userValute.provaStriscia6 && !combUsat) front -= 6;
			aiuto[3].GetComponentInChildren<tk2dTextMesh>().text = string.Format("({0})",front);
			aiuto[3].GetComponentInChildren<tk2dTextMesh>().Commit();	
		}
		// became turns true when the timeout is neither bought nor on trial, or when the local
		// player used it in any round; either way icon 4 is collapsed.
		bool became = false;
		if(!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.timeout") && !GlobalManager.instance.userValute.provaFreeze) became = true;
		for (int i =0;i<sfida.Rounds.Length;i++){
			if(sfida.Rounds[i]!=null){
				if(sfida.P0 == GlobalManager.instance.username) 
				{
					if(sfida.Rounds[i].P0Data.timeoutUsato) became = true;
				}
				else{
					if(sfida.Rounds[i].P1Data.timeoutUsato) became = true;
				}
			}
		}
		if(became) aiuto[4].transform.localScale = Vector3.zero;
	}
}
