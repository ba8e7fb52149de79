/*
 * Moves the object so it follows a one- or two-finger drag from the required TouchableBehavior,
 * keeping it at its current depth in front of the camera. Two-finger input is merged into one
 * sample at the fingers' midpoint and handed to the same handler. That handler records the
 * finger-to-object offset on Began, repositions the object on Moved or Stationary, and on Ended or
 * Canceled can snap it back to the local position saved in Start.
 */
using System;
using System.Linq;
using UnityEngine;

[RequireComponent (typeof(TouchableBehavior))]
[Obsolete("Use DragBoxBehaviour")]
public class DragBehaviour : MonoBehaviour
{

	public bool lockX = false;
	public bool lockY = false;

	private Vector3 distanceToCenter;
	public Camera cameraReference;

	public bool returnToStartPosition = false;
	public float dragColliderRadius;


	private Vector3 startPosition;

	// contains if touch event began
	private bool began = false;
	
	private SphereCollider dragCollider;
	private float cameraDistance;

	internal delegate void DragAction (DragBehaviour dragBehaviour, TouchSample touch);

	internal event DragAction BeginDragEvent;

	internal event DragAction MoveDragEvent;

	internal event DragAction EndDragEvent;

	void Start ()
	{
		if (cameraReference == null) {
			cameraReference = Camera.main;
		}
	
		TouchableBehavior touchableBehavior = GetComponent<TouchableBehavior> ();
		touchableBehavior.OneFingerEvent += OneFingerFunction;
		touchableBehavior.TwoFingersEvent += TwoFingersFunction;
		startPosition = this.gameObject.transform.localPosition;

		// The sphere collider is created disabled and is switched on only between a Began and an
		// Ended or Canceled phase.
		dragCollider = this.gameObject.AddComponent <SphereCollider> (); 
		dragCollider.radius = dragColliderRadius;
		dragCollider.enabled = false;
	}

	void TwoFingersFunction (TouchSample[] touches)
	{
		TouchSample touch = touches [0];
		// The midpoint of both fingers replaces the first sample's position; fingers at (100, 200)
		// and (300, 400) give (200, 300).
		touch.position.x = (touch.position.x + touches [1].position.x) / 2;
		touch.position.y = (touch.position.y + touches [1].position.y) / 2;
		// The drag begins only when both fingers begin in the same sample, and it ends as soon as
		// either finger ends or is canceled.
		if (touches [0].phase == TouchPhase.Began && touches [1].phase == TouchPhase.Began) {
			touch.phase = TouchPhase.Began;
		} else if (touches [0].phase == TouchPhase.Ended || touches [1].phase == TouchPhase.Ended || touches [0].phase == TouchPhase.Canceled || touches [1].phase == TouchPhase.Canceled) {
			touch.phase = TouchPhase.Ended;
		} else {
			touch.phase = TouchPhase.Moved;
		}

		touches [0] = touch;

		OneFingerFunction (touches);
	}

	void OneFingerFunction (TouchSample[] touches)
	{

		TouchSample touch = touches [0];

		// began
		if (touch.phase == TouchPhase.Began) {

			began = true;
			// setting distance from center
			cameraDistance = Vector3.Dot (this.transform.position - cameraReference.transform.position, cameraReference.transform.forward);

			Vector3 screenPoint = cameraReference.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, cameraDistance));
			distanceToCenter = gameObject.transform.position - screenPoint;
			dragCollider.enabled = true;
			
			SendAction (BeginDragEvent, touch);
		}
	
		// Moves are ignored until a Began has been seen, so a touch that started elsewhere cannot
		// move the object.
		if (began) {

			// is moving
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {

				cameraDistance = Vector3.Dot (this.transform.position - cameraReference.transform.position, cameraReference.transform.forward);

				Vector3 newPoint = distanceToCenter + cameraReference.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, cameraDistance));

				// Locked axes keep the current world coordinate rather than the start position.
				if (lockX) {
					newPoint.x = this.transform.position.x;
				}

				if (lockY) {
					newPoint.y = this.transform.position.y;
				}
			
				this.transform.position = newPoint;
				SendAction (MoveDragEvent, touch);
			}
		}


		// ended or canceled
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			// EndDragEvent is raised even if no Began was seen.
			began = false;
			if (returnToStartPosition) {
				this.gameObject.transform.localPosition = startPosition;
			}
			dragCollider.enabled = false;
			SendAction (EndDragEvent, touch);
		}
	}


	private void OnDrawGizmos ()
	{

	}

	private bool SendAction (DragAction nextAction, TouchSample touch)
	{
		if (nextAction == null)
			return false;
		nextAction (this, touch);
		return true;
	}

}
