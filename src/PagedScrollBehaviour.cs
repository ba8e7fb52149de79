/*
 * Snaps a dragged container to one of several stored pages. It listens to the begin, move and end
 * events of the required DragBoxBehaviour and keeps a short history of touches. On release it
 * picks either the neighbouring page, for a fast and long enough swipe, or the page nearest the
 * current position, and then animates there. Pages are stored negated: showing page i sets
 * localPosition to -pages[i].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/**
 * Widget used for paginated scroll, like the iphone's main screen
 */
[RequireComponent(typeof (DragBoxBehaviour))]
public class PagedScrollBehaviour : MonoBehaviour
{
	/// <summary>
	/// The touch history keeps at most this many samples, and the oldest is dropped first.
	/// </summary>
	private const int MAX_TOUCHES = 10;
	
	public Vector3[] pages = new Vector3[0];
	
	private DragBoxBehaviour _dbb;
	public DragBoxBehaviour DragBox
	{
		get
		{
			return _dbb ?? (_dbb = GetComponent<DragBoxBehaviour>());
		}
	}
	
	[SerializeField] 
	private int activePage;
	public bool hasPageIndicators;
	public GameObject[] pageIndicators;
	public Transform activePageIndicator;
	public float minSwipeLength;
	public float maxSwipeTime;
	public float animationTime;
	public Easing easing;
	private List<TimedTouch> touches = new List<TimedTouch>();
	
	#region Start methods
	/// <summary>
	/// Editor defaults: dragging only along X inside the box area, with no glide along X after
	/// release.
	/// </summary>
	void Reset()
	{
		DragBox.useBoxArea = true;
		DragBox.mayMoveOnX = true;
		DragBox.mayMoveOnY = false;
		DragBox.decelerationOnX = false;
	}
	
	void Awake()
	{
		// These handlers are attached in Awake rather than OnEnable, so they stay attached while
		// this component is disabled. OnDisable disables the DragBox instead.
		DragBox.BeginDragEvent += DragBegin;
		DragBox.MoveDragEvent += DragMove;
		DragBox.EndDragEvent += DragEnd;
	}
	
	void OnEnable()
	{
		DragBox.enabled = true;
	}
	
	void OnDisable()
	{
		DragBox.enabled = false;
	}
	#endregion
    
	#region DragBox events
	void DragBegin(MonoBehaviour dragBehaviour, TouchSample touch)
	{
		// Stops a page animation that is still running, so the finger takes over.
		StopAllCoroutines();
        
        touches.Clear();
		touches.Add(new TimedTouch { touch = touch, time = Time.time });
	}
	
	void DragMove(MonoBehaviour dragBehaviour, TouchSample touch)
	{
		touches.Add(new TimedTouch { touch = touch, time = Time.time });
		
		if (touches.Count > MAX_TOUCHES) touches.RemoveAt(0);
		
		// A change of horizontal direction among the last three samples restarts the history from
		// the newest one. For example, x values 100, 80, 90 give 20 * -10 < 0. A swipe is
		// therefore measured only from where the finger last turned.
		if (touches.Count > 2 && (touches[touches.Count - 3].touch.position.x - touches[touches.Count - 2].touch.position.x) *
		    (touches[touches.Count - 2].touch.position.x - touches[touches.Count - 1].touch.position.x) < 0)
		{
			touches.Clear();
            touches.Add(new TimedTouch { touch = touch, time = Time.time });
		}
	}
	
	void DragEnd(MonoBehaviour dragBehaviour, TouchSample touch)
	{
		touches.Add(new TimedTouch { touch = touch, time = Time.time });
		
		if (touches.Count > MAX_TOUCHES) touches.RemoveAt(0);
		
		if (touches.Count > 2 && (touches[touches.Count - 3].touch.position.x - touches[touches.Count - 2].touch.position.x) *
		    (touches[touches.Count - 2].touch.position.x - touches[touches.Count - 1].touch.position.x) < 0)
		{
			touches.Clear();
            touches.Add(new TimedTouch { touch = touch, time = Time.time });
		}
		
		int swipe = CalculateSwipe();
		// A swipe of +1 or -1 steps from the active page; otherwise the nearest page is used. The
		// result is clamped to valid indices.
		int page = Mathf.Clamp(swipe == 0 ? CalculateDrag() : activePage + swipe, 0, pages.Length - 1);
		GoToPage(page, true);
	}

	int CalculateSwipe()
	{
		// A finger moving left, with x decreasing, gives a positive distance and so the next page;
		// moving right gives the previous page.
		float distance = touches[0].touch.position.x - touches[touches.Count - 1].touch.position.x;
		
		if (Mathf.Abs(distance) < minSwipeLength)
			return 0;
		
		if (touches[touches.Count - 1].time - touches[0].time > maxSwipeTime)
			return 0;
		
		return Mathf.RoundToInt(Mathf.Sign(distance));
	}
	
	int CalculateDrag()
	{
		Vector3 lp = -transform.localPosition;
		
		float[] distances = pages.Select(page => (page - lp).sqrMagnitude).ToArray();
		
		float minDistance = distances[0];
		int index = 0;
		
		// The comparison is strict, so ties go to the lower index.
		for (int i = 1; i < distances.Length; i++)
		{
			if (distances[i] < minDistance)
			{
				minDistance = distances[index = i];
			}
		}
		return index;
	}
	#endregion
	
	public void GoToPage(int pageNum, bool animated = false)
	{
		if (pageNum < 0 || pageNum >= pages.Length) return;
		
		if (hasPageIndicators)
		{
			// The old page's indicator is shown again and the new page's indicator is hidden, with
			// activePageIndicator placed where the hidden one sits.
			pageIndicators[activePage].SetActive(true);
			activePageIndicator.position = pageIndicators[pageNum].transform.position;
			pageIndicators[pageNum].SetActive(false);
		}
		
		activePage = pageNum;
		
		if (animated)
			StartCoroutine(GoToPosition(-pages[pageNum]));
		else
			transform.localPosition = -pages[pageNum];
	}
	
	private IEnumerator GoToPosition(Vector3 targetPosition)
	{
		float time = 0f;
		Vector3 initPosition = transform.localPosition;
		targetPosition.z = initPosition.z;
		
		while (time < animationTime)
		{
			transform.localPosition = Interpolate.Vector3Interpolation(EasingMap.GetInterpolation(easing), initPosition, targetPosition, (time += Time.deltaTime) / animationTime);
			yield return null;
		}
        
        // Sets the exact target at the end, so the final position does not depend on the last
        // frame's time step.
        transform.localPosition = targetPosition;
	}
    
    [ContextMenu("Save Position as Current Page")]
    private void SaveAsCurrent()
    {
        // Editor helper that records the current placement, negated like every page entry.
        pages[activePage] = -transform.localPosition;
    }

    [ContextMenu("Save Position as New Page")]
    private void SaveAsNew()
    {
        pages = pages.Concat(new[] { -transform.localPosition }).ToArray();
        activePage = pages.Length - 1;
    }

    private class TimedTouch
    {
        public TouchSample touch;
        public float time;
    }
}
