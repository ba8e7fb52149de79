/*
 * Vertical list. InitializeScrollContent replaces the old cells, stacks up to cellPoolSize of the
 * new cells below a header, and sizes the BoxCollider to the full list height. UpdateList hides
 * cells scrolled above the top, and AutoScroll moves the list up.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class OneColumnScrollBehaviour : MonoBehaviour
{
	public GiraGira loading;
	public List<GameObject> instantiated = new List<GameObject>();
	public List<OneColumnScrollRowCell> shownContents = new List<OneColumnScrollRowCell>();
	private OneColumnScrollRowCell[] contents;
	public float autoScrollSpeed = 5f;
	public int cellPoolSize = 30;
	private float scrollY;
	
	public float HeaderHeight { get; set;}
	public bool IncludeHeader { get; set;}

	public bool DeactivateHiddenCells { get; set;}

	public OneColumnScrollRowCell[] Content {
		get {return contents;}
	}
	
	public void ClearList()
	{
		foreach(GameObject g in instantiated)
			Destroy(g);
		
		instantiated.Clear();
		shownContents.Clear();
	}
	public void InitializeScrollContent(OneColumnScrollRowCell[] contents, float headerHeight = 30,bool cellMiddleAnchor = false)
	{
		this.HeaderHeight = headerHeight;
		// A header height of 0 or less means there is no header.
		this.IncludeHeader = headerHeight > 0;
		if(this.loading!=null)
			Destroy(this.loading.gameObject);
		
		ClearList();
		this.contents = contents;
		
		// The old cells were destroyed just above, so this frees them and their unused assets.
		GC.Collect(0);
		Resources.UnloadUnusedAssets();

			
		BoxCollider bc = GetComponent<BoxCollider>();
		Vector3 colliderSize = bc.size;
		Vector3 colliderCenter = bc.center;
		float originalHeight = colliderSize.y;
		
		
		float newHeight = 0f;
		float builtHeight =0;
		
		float header = IncludeHeader ? HeaderHeight : 0;
		newHeight += header;
		// Only the first cell's height sets the middle-anchor offset; an empty array has none.
		float halfRowHeight = cellMiddleAnchor && contents.Length > 0 ? contents[0].cellHeight / 2f : 0;
		
		// Only the header has been counted at this point, so this branch runs only for a header
		// taller than 720.
		if(newHeight > 720f) 
		{
			colliderSize.y = newHeight;
			colliderCenter.y = -(newHeight/2f);
			
			colliderCenter.y -= halfRowHeight;
			bc.size = colliderSize;
			bc.center = colliderCenter;
		}else
		{
			colliderCenter.y += halfRowHeight;
			bc.center = colliderCenter;
		}
		
		for (int i = 0; i < contents.Length; i++) {
			OneColumnScrollRowCell go = contents[i];
			// -1 is the default cellHeight and becomes 90.
			if(go.cellHeight == -1) go.cellHeight = 90;
			newHeight += go.cellHeight;

			// Cells past cellPoolSize still add to the height, but they are not parented, placed
			// or added to shownContents.
			if(i < cellPoolSize)
			{
				go.transform.parent = transform;
				shownContents.Add(go);
				go.positionInList = i;
				// Each cell sits below the header and all earlier cells. With a header of 30 and
				// heights of 90, cell 0 is at y -30 and cell 1 at -120.
				go.transform.localPosition = Vector3.down*(header+builtHeight);
				builtHeight += go.cellHeight;
			}
		}
		
		//ridimensiono collider e listener, altrimenti non va..
		if(newHeight > originalHeight)
		{
			colliderSize.y = newHeight;
			// A center at minus half the height makes the collider extend down from the origin. A
			// height of 300 gives a center of -150, or -195 with a middle-anchored 90-high first
			// cell.
			colliderCenter.y = -(newHeight/2f);
			colliderCenter.y -= halfRowHeight;
			bc.size = colliderSize;
			bc.center = colliderCenter;
		}else
		{
		}
		if(cellMiddleAnchor)
		{
			transform.localPosition = transform.localPosition + Vector3.down*halfRowHeight;
		}
		if(DeactivateHiddenCells)
			StartCoroutine(UpdateList());
	}
	
	IEnumerator UpdateList()
	{
		scrollY = transform.localPosition.y;
		while (true) {
			scrollY = transform.localPosition.y;
			if(DeactivateHiddenCells)
				foreach (OneColumnScrollRowCell cell in shownContents) {
					if(cell.gameObject.activeSelf)
					{
						// A cell whose depth is less than the scroll offset has scrolled above the
						// top and is hidden. It shows again when the offset drops.
						if(cell.transform.localPosition.y*-1 < scrollY)
						{
							cell.gameObject.SetActive(false);
							continue;
						}
					}
					
					if(cell.transform.localPosition.y*-1 >= scrollY && !cell.gameObject.activeSelf)
					{
						cell.gameObject.SetActive(true);
					}
				}
			yield return null;
		}
	}

	//Scolla cosí in automatico dovrebbe comparire la freccia come nella grafica iniziale
	public void AutoScroll(bool autoscroll)
	{
		// This also ends UpdateList, which is not restarted here.
		StopAllCoroutines();
		if(autoscroll)
			StartCoroutine(autoscrollIterator());
	}

	IEnumerator autoscrollIterator()
	{
		
		yield return new WaitForSeconds(2f);
		
		// After a 2 second pause, the list moves up at autoScrollSpeed units per second until it
		// reaches the collider height minus 360.
		var maxY = GetComponent<BoxCollider>().size.y-360;
		while(transform.localPosition.y< maxY)
		{
			transform.localPosition += Vector3.up*Time.deltaTime*autoScrollSpeed;
			yield return null;
		}
	}
}
