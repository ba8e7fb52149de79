using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VerticalScrollBehaviour : MonoBehaviour
{
	// Area that can be touched to move the content
	public DragBoxBehaviour inputCatcher;

	// Limits (world coordinates) of movable content, limits must be meant as "how far we can see", so these limits can be considered seen edges.
	// e.g.: if the content we want to show is 2000 pixel-high and our screen is only 1000, our limits will be
	// Upper Limit = 500 (we can see the upper part but not the upper edge of the content yet)
	// Lower Limit = -500 (this is the same because we will see only the lower part and not the edge)
	// Finally Content Height = DifferenceBetweenLimits(Upper - Lower) + ColliderHeight (9- inputcatcher height) = 2000
	public int upperLimit;
	public int lowerLimit;
	
	// Original position of the panel container
	private Vector3 scrollCenter;

	// Root of the content that will be moved (cells must be children of this)
	public Transform scrollContentRoot;

	// Cells that make up the content
	private List<OneColumnScrollRowCell> content;
	// Estimate of the content height
	private float contentHeight;
	// Object to instanziate on scroll while game content is still loading
	public GiraGira loading;

	// Height of the collider
	private float colliderHeight;
	
	// Y position on the panel's container, last time we check it
	private float lastPosOnScrollVector;
	
	// Interpolation animation while bringing back the content in limits
	public Interpolation bounceBackInterpolation = new Interpolation(Interpolate.Linear);

	// On reached limits, this factor will be applied to the bounceback inertia (if > 0, bounceback will stop before reaching the limit)
	public float outOfBoundsInertiaDecreaseFactor = 0.5f;
	
	// True while inertia and bounceback are allowed to run
	private bool standby;
	
	// Magnitude of inertia
	public float inertiaMagnitute = 10f;

	// Amount of calculated inertia
	public float inertia;

	// How fast the scroll will after the release will go down
	public float friction = 0.95f;

	// Verse (up or down with values 1 or -1) of the scroll
	private float verse;

	// Currently, only calculated in Y axis
	private float speed;

	// Last time speed was checked
	private float lastTimeCheck;

	// Return to content (created on instantiation, destroyed on destruction)
	public List<OneColumnScrollRowCell> GetContent() { return content; }

	// Cell Content Length
	public int ContentLength { get { return (content != null) ? content.Count : 0; } }

	// Speed during autoscroll
	public float autoScrollSpeed = 5;

	// Set to true to deactivate cells that are not currently visible
	public bool DeactivateHiddenCells { get; set; }

	// Automatically correct the content height, when used, upper and lower limits are null and will be calculated automatically
	public bool AutocorrectLimits { get; set; }

	public int deltaUpperLimit;

	// Where the first cell goes: upperLimit as the scene set it, before AutocorrectLimits replaces it
	private int contentTop;

	private void Start()
	{
		// Start only initializes when nothing has run yet, because ClearList or
		// InitializeScrollContent may already have called initScroll; running it twice would
		// subscribe the drag handlers twice.
		if (content == null)
			initScroll ();
	}

	// Initialize all variables
	private void initScroll()
	{
		content = new List<OneColumnScrollRowCell>();
		contentHeight = 0;

		// Save transform informations and update function	
		scrollCenter = collider.transform.localPosition;
		contentTop = upperLimit;
		// The cast assumes the collider on this object is a BoxCollider; any other collider type
		// throws here.
		colliderHeight = ((BoxCollider)collider).size.y;
		
		// Handlers are added once per initScroll and never removed, so a second call would move
		// the content twice per drag.
		inputCatcher.BeginDragEvent += new DragBoxBehaviour.DragAction(handleBeginDrag);
		inputCatcher.MoveDragEvent += new DragBoxBehaviour.DragAction(handleMoveDrag);
		inputCatcher.EndDragEvent += new DragBoxBehaviour.DragAction(handleEndDrag);


	}

	// Update scroll position, active state of inner cells and, optionally, verse and speed of the scroll
	private void updateScroll(float delta = 0, bool checkSpeed = true)
	{
		if (delta != 0 && checkSpeed)
		{
			// Only the sign is kept; applyInertia multiplies the release magnitude by it to choose
			// the direction.
			verse = Mathf.Sign(delta);
			// The first sample has no previous time, so it only records the clock; otherwise the
			// speed would be computed against a time of zero.
			if (lastTimeCheck == 0)
				lastTimeCheck = Time.time;
			else
				speed = Mathf.Abs(delta)/(Time.time - lastTimeCheck);
		}

		// The move is applied before the visibility pass so cells are tested against the new
		// scroll position.
		scrollContentRoot.transform.localPosition += Vector3.up * delta;

		lastTimeCheck = Time.time;

		if (DeactivateHiddenCells)
		{
			int cellUpperBound = 0, cellLowerBound = 0;
			float absoluteColliderHeight = colliderHeight / 2;
			float scrollDelta = scrollContentRoot.transform.localPosition.y;
			foreach (OneColumnScrollRowCell cell in content)
			{
				// The visible band is the collider's half height shifted by the content offset,
				// widened by a cell height above and half a cell below. For example, with collider
				// 800, scroll 100 and cell 90 the band is 210 to -545.
				cellUpperBound = (int)((absoluteColliderHeight - scrollDelta) + cell.cellHeight);
				cellLowerBound = (int)((-absoluteColliderHeight - scrollDelta) - (cell.cellHeight / 2));

				if (cell.gameObject.activeSelf)
					if (cell.transform.localPosition.y >= cellUpperBound || cell.transform.localPosition.y <= cellLowerBound)
						cell.gameObject.SetActive(false);


				// This is checked after the deactivation step, so a cell hidden in this pass is
				// not switched back on in the same pass.
				if (!cell.gameObject.activeSelf)
					if (cell.transform.localPosition.y < cellUpperBound)
						if (cell.transform.localPosition.y > cellLowerBound)
							cell.gameObject.SetActive(true);
			}
		}
	}


	#region touch input
	// On dragging begin, simply save new posY
	private void handleBeginDrag(MonoBehaviour dragBehaviour, TouchSample touch)
	{
		// Point on the panel where we started clicking
		lastPosOnScrollVector = collider.transform.localPosition.y;

		// Deny any interaction with bounceback
		standby = false;
	}

	// On dragging, calculate the delta offset and move the container
	private void handleMoveDrag(MonoBehaviour dragBehaviour, TouchSample touch)
	{
		// The drag handler moves the collider itself, so its Y change since the last event is the
		// finger movement.
		float posOnScrollVector = collider.transform.localPosition.y;
		float delta = (posOnScrollVector - lastPosOnScrollVector);
		lastPosOnScrollVector = posOnScrollVector;

		// Restore center position
		collider.transform.localPosition = scrollCenter;

		// The collider is snapped back to its centre before the content moves, so every delta
		// stays relative to a fixed origin.
		updateScroll(delta);
	}

	private void handleEndDrag(MonoBehaviour dragBehaviour, TouchSample touch)
	{
		lastPosOnScrollVector = collider.transform.localPosition.y;
		collider.transform.localPosition = scrollCenter;

		float currentY = scrollContentRoot.transform.localPosition.y;

		// If the content sits exactly on a limit, neither inertia nor bounce-back starts.
		if (currentY < upperLimit && currentY > lowerLimit)
		{
			// Apply inertia
			StartCoroutine(applyInertia(speed/500f));
		}
		else if (currentY > upperLimit)
			StartCoroutine(goBackToLimit(upperLimit));
		else if (currentY < lowerLimit)
			StartCoroutine(goBackToLimit(lowerLimit));
	}
	#endregion

	#region inertia
	// Inertia
	private IEnumerator applyInertia(float magnitude = -1)
	{
		// A new drag clears standby, which stops this loop and any bounce-back loop on their next
		// frame.
		standby = true;

		// If inertia is the constant value, calculate the new value
		if (magnitude == -1)
			magnitude = inertiaMagnitute;

		Vector3 scrollContentPos = scrollContentRoot.transform.localPosition;

		// Check whether the scroll is out of bounds, if so calculate correct inertia
		if (scrollContentPos.y > upperLimit)
			inertia = -(scrollContentPos.y - upperLimit)/inertiaMagnitute;
		else if (scrollContentPos.y < lowerLimit)
			inertia = -(scrollContentPos.y + lowerLimit)/inertiaMagnitute;
		else
			inertia = magnitude * verse;

		// Friction is applied before each step, so with 0.95 an initial 10 moves by 9.5, then
		// 9.025, and so on.
		while (inertia != 0 && standby)
		{
			inertia *= friction;

			updateScroll(inertia);

			// Out of bounds
			if (scrollContentRoot.transform.localPosition.y > upperLimit)
			{
				// The inertia loop waits for the bounce-back to finish, which keeps consuming the
				// same inertia field.
				yield return StartCoroutine(goBackToLimit(upperLimit));
			}
			else if (scrollContentRoot.transform.localPosition.y < lowerLimit && verse < 0)
			{
				yield return StartCoroutine(goBackToLimit(lowerLimit));
			}
			// Values inside ±0.05 are forced to zero, because repeated multiplication would
			// otherwise never reach zero.
			if (inertia < 0.05f && inertia > 0 || inertia > -0.05f && inertia < 0)
				inertia = 0;
			yield return null;
		}
	}
	#endregion

	#region bounceback
	private IEnumerator goBackToLimit(float limit)
	{
		// Every cell is turned on before the tween, because the tween moves the root without the
		// visibility pass in updateScroll.
		foreach (OneColumnScrollRowCell cell in content)
			cell.gameObject.SetActive(true);
		yield return StartCoroutine(scrollContentRoot.transform.MoveToLocalPosition(new Vector3(scrollContentRoot.transform.localPosition.x, limit, scrollContentRoot.transform.localPosition.z), 0.25f, bounceBackInterpolation));

		while (inertia != 0 && standby)
		{
			// Out of bounds the decay uses friction times the extra factor, for example 0.95 × 0.5
			// = 0.475 per frame, so motion past the limit dies out quickly.
			inertia *= (friction * outOfBoundsInertiaDecreaseFactor);
			updateScroll(inertia);
			if (inertia < 0.05f && inertia > 0 || inertia > -0.05f && inertia < 0)
				inertia = 0;

			yield return null;
		}

		// A zero-delta update reapplies cell hiding after every cell was switched on.
		updateScroll();
	}
	#endregion

	#region public methods
	public void ClearList()
	{
		if (content == null)
			initScroll();

		foreach (var cell in content)
		{
			Destroy(cell.gameObject);
		}
		content.Clear();

		// Destroyed cells are released only at the end of the frame, so this collection and the
		// asset unload run before they are actually gone.
		GC.Collect(0);
		Resources.UnloadUnusedAssets();
	}

	// Assign array of game object to the list
	public void InitializeScrollContent(OneColumnScrollRowCell[] contents, bool cellMiddleAnchor = false)
	{
		// E' già pronto il contenuto ! :)
		if (loading != null)
			Destroy(loading.gameObject);

		// ClearList destroys only the previous cells; the incoming ones are reparented and kept.
		ClearList();
		contentHeight = 0;
		float cellsPosition = 0;
		// Only the first cell's height sets the middle-anchor offset, so every cell in the list
		// shifts by the same amount; an empty array has none.
		float cellMiddleAnchorOffset = (cellMiddleAnchor && contents.Length > 0 ? (contents[0].cellHeight / 2f): 0);

		for (int i = 0; i < contents.Length; ++i)
		{
			OneColumnScrollRowCell currCell = contents[i];

			// Estrapolate row data
			if (currCell.cellHeight == -1)
				currCell.cellHeight = 90;

			
			// Increase total height
			contentHeight += currCell.cellHeight;

			currCell.transform.parent = scrollContentRoot;
			content.Add(currCell);

			currCell.positionInList = i;

			// Cells stack downward from the first upperLimit. With heights 90, 120 and upperLimit 500
			// they sit at 500 and 410.
			currCell.transform.localPosition = Vector3.up * (contentTop - cellMiddleAnchorOffset - cellsPosition);

			// Gestione bordi
			if (currCell.GetComponent<BorderBehaviour>() != null )
				currCell.transform.localPosition = new Vector3 ( 
				                                                  currCell.GetComponent<BorderBehaviour>().correctPosition.x,
				                                                  currCell.transform.localPosition.y,
				                                                currCell.transform.localPosition.z );

			// Update unit position
			cellsPosition += currCell.cellHeight;
		}

		// Upper and lower limit are calculated based on content height
		if (AutocorrectLimits)
		{
			float absoluteColliderHeight = (colliderHeight / 2);
			// Measured from the first cell's place, so calling it again gives the same limit.
			upperLimit = (int)(contentHeight - contentTop - absoluteColliderHeight + deltaUpperLimit);
			lowerLimit = 0;
		}
		// Lower limit depends on content height and upper limit
		else
			lowerLimit = (int)(upperLimit - contentHeight);	// Left shift for edge

		updateScroll(0);
	}
	
	public void ScrollToBottom(int delta = 0)
	{
		scrollContentRoot.localPosition = new Vector3(scrollContentRoot.localPosition.x, upperLimit + delta, scrollContentRoot.localPosition.z);
	}
	

	// Append content to the content list and initialize it
	public void AddContents(OneColumnScrollRowCell[] contentsToAdd, bool cellMiddleAnchor = false)
	{
		// The running offset starts from the existing height, so new cells continue after the old
		// ones.
		float contentHeightClone = contentHeight;
		int contentOldCount = content.Count;
		float absoluteColliderHeight = (colliderHeight / 2);
		float cellsPosition;

		for (int i = 0; i < contentsToAdd.Length; ++i)
		{
			// Shift cell when it is created with middle anchor
			cellsPosition = (cellMiddleAnchor ? (contentsToAdd[i].cellHeight / 2f) : 0);
			OneColumnScrollRowCell currCell = contentsToAdd[i];

			// Estrapolate row data
			if (currCell.cellHeight == -1)
				currCell.cellHeight = 90;

			// Increase total height
			contentHeight += currCell.cellHeight;
			
			currCell.transform.parent = scrollContentRoot;
			content.Add(currCell);

			// Update new inner ID
			currCell.positionInList = i + contentOldCount;

			// Appended cells continue downward after the others, from the same first place as in
			// InitializeScrollContent, shifted down by half a cell with middle anchor.
			currCell.transform.localPosition = Vector3.up * (contentTop - contentHeightClone - cellsPosition);
			// Gestione bordi
			
			if (currCell.GetComponent<BorderBehaviour>() != null )
				currCell.transform.localPosition = new Vector3 ( 
				                                                  currCell.GetComponent<BorderBehaviour>().correctPosition.x,
				                                                  currCell.transform.localPosition.y,
				                                                  currCell.transform.localPosition.z );
			// Update unit position
			contentHeightClone += currCell.cellHeight;
		}

		// Upper and lower limit are calculated based on content height
		if (AutocorrectLimits)
		{
			upperLimit = (int)(contentHeight - contentTop - absoluteColliderHeight + deltaUpperLimit);
			lowerLimit = 0;
		}
		else
		// Lower limit depends on content height and upper limit
			lowerLimit = (int)(upperLimit - contentHeight);	// Left shift for edge

		updateScroll(0);
	}

	public void AutoScroll(bool autoscroll)
	{
		// This also stops any running inertia or bounce-back, not just autoscroll.
		StopAllCoroutines();
		if (autoscroll)
			StartCoroutine(autoscrollIterator());
	}

	private IEnumerator autoscrollIterator()
	{
		yield return new WaitForSeconds(2);

		// Autoscroll moves upward until upperLimit; speed is not recorded, so a later release uses
		// the last drag speed.
		while (scrollContentRoot.transform.localPosition.y < upperLimit)
		{
			updateScroll(Time.deltaTime * autoScrollSpeed, false);
			yield return null;
		}
	}

	public void SetPosition(float pos)
	{
		scrollContentRoot.transform.localPosition += Vector3.up * pos;
	}

	#endregion

	// Draw scroll limits and content root gizmos
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		int distance = upperLimit + Mathf.Abs(lowerLimit);

		Vector3 scrollCenterLocal = scrollCenter;
		// The gizmo is centred between the limits, for example 500 and -500 give height 1000
		// centred at 0.
		scrollCenterLocal.y = upperLimit - distance / 2;
		Gizmos.DrawWireCube(scrollCenterLocal + transform.position, new Vector3(10, distance, 1));
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(scrollContentRoot.position, 5);
	}
}
