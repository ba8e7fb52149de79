/*
 * Builds the scrolling credits screen when the section is initialised. A coroutine creates one
 * scroll cell per entry in titoliCredits, two per frame. Each cell holds a localized title and
 * titoliLength[i] localized name lines beneath it. The cells go to the VerticalScrollBehaviour,
 * which then starts auto-scrolling. Each cell's height grows with every name added, so the scroll
 * can space rows correctly.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleFu;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using IxdeVik;
using System;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;

public class CreditsSectionFSM : LazySection {

	/// <summary>
	/// titoliLength must be at least as long as titoliCredits; entry i gives how many name lines
	/// row i has.
	/// </summary>
	public Testi.rowIds[] titoliCredits;
	public int[] titoliLength; 
	public GameObject titoloPrefab;
	public GameObject nomePrefab;
	public Vector3 creditsStartPosition;
	public VerticalScrollBehaviour scroll;
    public GameObject creditsExceptions;

	public override void InitializeSection(params GameObject[] initializationData)
	{
        separatorsVisibility = new int[8];
		StartCoroutine(initScrollContent());
	}
	
	public override void OnIsShown()
    {
	}
	
	public override void OnWillDisappear()
    {
	}

	IEnumerator initScrollContent() {
		// Number of rows built per frame, which spreads the instantiation over several frames.
		int step = 2;

		List<OneColumnScrollRowCell> scrollContents = new List<OneColumnScrollRowCell>();
		
		for(int i = 0; i < step; i++) {
			scrollContents.Add(initCreditRow(i));
			yield return null;
		}
		
		scroll.AutocorrectLimits = true;
		// The first batch initializes the scroll; the loop below appends later batches while the
		// scroll reports fewer contents than there are titles.
		scroll.InitializeScrollContent(scrollContents.ToArray(), false);
		// Starts the view 50 units above the first row; the same value later becomes lowerLimit.
		float headerOffset = -50.0f;
		scroll.SetPosition(headerOffset);

		for(int i = step; scroll.ContentLength < titoliCredits.Length; i += step) {
			scrollContents.Clear();
			for(int j = i; j < i + step && j < titoliCredits.Length; j++) {
                scrollContents.Add(initCreditRow(j));
			}
			scroll.AddContents(scrollContents.ToArray(), false);
			yield return null;
		}
		scroll.lowerLimit = (int)headerOffset;
		
		scroll.AutoScroll(true);
	}

	OneColumnScrollRowCell initCreditRow(int rowIndex){
		Testi.rowIds titolo = Testi.rowIds.ABBANDONO_APP;
		GameObject row;

		try{
		 titolo = titoliCredits[rowIndex];
		    // Row 0 reuses the existing creditsExceptions object instead of a new title instance.
		    row = rowIndex == 0 ? creditsExceptions : Instantiate(titoloPrefab) as GameObject;

		    row.GetComponent<tk2dTextMesh>().text = StringExtensions.t(titolo.ToString());
		    row.GetComponent<tk2dTextMesh>().Commit();
		} catch (Exception) {
		    Debug.Log("eccezione " + titolo);
	    	row = rowIndex == 0 ? creditsExceptions : Instantiate(titoloPrefab) as GameObject;

		    row.GetComponent<tk2dTextMesh>().text = titolo.ToString() + "___ERROR";
		    row.GetComponent<tk2dTextMesh>().Commit();
		}
		
		OneColumnScrollRowCell scrollContent = row.AddComponent<OneColumnScrollRowCell>();

		if (rowIndex == 0) {
			scrollContent.cellHeight = 140;
		} else {
		scrollContent.cellHeight = 80;
		}

		// A COORDINATI_DA title gets a fixed base height of 200, overriding the 80 or 140 set
		// above.
		if (titolo.ToString().Equals("COORDINATI_DA")) scrollContent.cellHeight = 200;

		float firstCellHeight = scrollContent.cellHeight;
		
		// Name keys are the title key plus _0, _1 and so on. Example with base height 80 and two
		// names: name 0 goes to y -45 and the height becomes 125; name 1 goes to y -(60+125-80) =
		// -105 and the height becomes 185.
		for(int i = 0; i < titoliLength[rowIndex]; i++) {
			try {
				string stringa = titolo.ToString() + "_" + i;
				string str = StringExtensions.t(stringa);
				
				GameObject nomeObj = Instantiate(nomePrefab) as GameObject;
				
				tk2dTextMesh nomeMesh = nomeObj.GetComponent<tk2dTextMesh>();
				nomeMesh.text = str;
				nomeMesh.Commit();
				nomeObj.transform.parent = scrollContent.transform;
				if (i == 0) {
					scrollContent.cellHeight += 45;
					nomeObj.transform.localPosition = Vector3.down * 45;
				} else {
					nomeObj.transform.localPosition = Vector3.down * (60 + scrollContent.cellHeight - firstCellHeight);
					scrollContent.cellHeight += 60;
				}
				
			} catch (Exception ex) {
				Debug.Log("System.Exception "+ex.ToString());
				// The first failure stops this row's names; the names already added remain.
				break;
			}
		}
		
		return scrollContent;
	}
}
