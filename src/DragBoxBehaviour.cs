using System.Linq;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a TouchableBehavior for the one and two finger events it subscribes to, and a BoxCollider
/// whose size and center are used for all bounds checks.
/// </summary>
[RequireComponent(typeof(TouchableBehavior), typeof(BoxCollider))]
public class DragBoxBehaviour : MonoBehaviour
{
    #region References
    /// <summary>
    /// Camera used to translate touch position (via Camera.ScreenToWorldPoint())
    /// </summary>
    public Camera cameraReference = null;
    #endregion

    #region Params
    ///<summary>Radius of the sphere collider that is enabled while dragging.</summary>
    public float dragColliderRadius;
    public Vector3 positionWilly;
    ///<summary>If true, the start position is stored and restored in local space.</summary>
    public bool useLocalPosition;
    ///<summary>Position saved on Start, used when returning the widget to its start position.</summary>
    public Vector3 startPosition;
    ///<summary>Flag that makes the drag to be only active when the touch press is on the object (else it will be active even if you press somewhere else and then drag the finger onto it).</summary>
    public bool isOnlyPressOn = true;
	///<summary>If true, the GO will keep moving along X in the direction of the finger once it's released.</summary>
	public bool decelerationOnX = true;
    ///<summary>If true, the GO will keep moving along Y in the direction of the finger once it's released.</summary>
    public bool decelerationOnY = false;
    ///<summary>If true, the item may move along the X axis, else it preserves its current X position.</summary>
    public bool mayMoveOnX = true;
    ///<summary>If true, the item may move along the Y axis, else it preserves its current Y position.</summary>
    public bool mayMoveOnY = true;
    ///<summary>Use gizmoArea representing a Box to keep the widget within its borders.</summary>
    public bool useBoxArea = false;
    ///<summary>Distance to travel before the drag action to start</summary>
    public Vector3 minimumDistanceToMove = new Vector3(100f,0f,0f);
    ///<summary>Distance to travel before the DistanceBreakPointEvent is called</summary>
    public Vector3 distanceToTrigger = new Vector3(400f,0f,0f);
    ///<summary>If true, the item may exit the area while dragging.</summary>
    public bool mayExitBounds = true;
    ///<summary>Use ReturnToStartPosition to get the widget returned to the center.</summary>
    public bool returnToStartPosition = false;
    ///<summary>Debug color of the gizmo box.</summary>
    public Color colorGizmosArea = Color.white;
    ///<summary>Use centerX to get the widget kept with X constant and Y free.</summary>
    public bool centerX = false;
    ///<summary>Use centerY to get the widget kept with Y constant and X free.</summary>
    public bool centerY = false;
    ///<summary>Speed of the animation in seconds.</summary>
    public float animationTime = 0.5f;
    ///<summary>Damping factor of the object on releasing the touch</summary>
    public float decelFriction = 0.5f;
    ///<summary>If no movement is detected for longer than this amount of seconds, the drag will reset its momentum once released</summary>
    public float timeNoMovementForLock = 1f;
    #endregion

    #region Bounds
    #region privates
    /// <summary>
    /// Depth from the camera along its forward axis, recomputed on every touch so
    /// ScreenToWorldPoint places the touch at the object's own depth.
    /// </summary>
    protected float cameraDistance;
    /// <summary>
    /// Offset from the touch point to the object's position, kept so the object does not jump to
    /// centre itself under the finger. After clamping it is recomputed, so the finger slides
    /// relative to the object.
    /// </summary>
    protected Vector3 distanceToCenter;
    public SphereCollider dragCollider = null;
    /// <summary>
    /// Set only by StartTouchPhase and cleared by StopTouchPhase. Moves and ends are ignored unless
    /// a drag has begun.
    /// </summary>
    protected bool movStartWithinItem = false,
                isDeceleration = false;
    /// <summary>
    /// Holds up to 10 per-move displacements. timeList holds up to 11 timestamps, one more than the
    /// displacements, so consecutive differences give each move's duration.
    /// </summary>
    protected List<Vector3> positionList;
    protected List<float> timeList;
    #endregion
	
	#region GizmoArea
    /// <summary>
    /// A Box representing the area where widget may be moved.
    /// </summary>
    public Bounds boxArea;
    #endregion

    #endregion
    
    #region Functions
    #region Deceleration
    /// <summary>
    /// Setting this writes the same value to both axes. Reading it is true if either axis
    /// decelerates.
    /// </summary>
    public bool deceleration { get { return decelerationOnX || decelerationOnY; } set { SetDeceleration(value, value); } }
    public void SetDeceleration(bool onX, bool onY)
    {
        decelerationOnX = onX;
        decelerationOnY = onY;
    }
    #endregion

    #region mayMove
    /// <summary>
    /// Setting this writes the same value to both axes. When both are false, OneFingerFunction
    /// ignores every touch.
    /// </summary>
    public bool mayMove { get { return mayMoveOnX || mayMoveOnY; } set { SetMayMove(value, value); } }
    public void SetMayMove(bool onX, bool onY)
    {
        mayMoveOnX = onX;
        mayMoveOnY = onY;
    }
    #endregion

    #region GizmoBox
    [Obsolete("Use boxArea.center instead")]
    public Vector3 GizmoCenter { get { return boxArea.center; } set { boxArea.center = value; } }
    [Obsolete("Use boxArea.size instead")]
    public Vector3 GizmoSize { get { return boxArea.size; } set { boxArea.size = value; } }
    #endregion

    #region Drag Events implementation
    internal delegate void DragAction(MonoBehaviour dragBehaviour, TouchSample touch);

    /**
     * Event raised on first drag begin.
     * sender is the DragBoxBehaviour
     * touch is the pointer that touched it
     */
    internal event DragAction BeginDragEvent;

    /**
     * Event raised on drag move.
     * sender is the DragBoxBehaviour
     * touch is the pointer that touched it
     */
    internal event DragAction MoveDragEvent;

    /**
     * Event raised on end drag.
     * sender is the DragBoxBehaviour
     * touch is the pointer that touched it
     */
    internal event DragAction EndDragEvent;


    // Used to avoid many calls to the DistanceBreakPointEvent event
    private float lastDistanceBreakpointEvent = 0f;

    /**
     * Event raised when the object is dragged passing a certain distance (for pagination, etc...)
     * sender is the DragBoxBehaviour
     * touch is the pointer that touched it
     */
    internal event DragAction DistanceBreakPointEvent;
    #endregion
    #endregion

    #region Return to StartPosition animation
    /// <summary>
    /// Use ReturnToStartPosition to get the widget returned to the center.
    /// </summary>
    public bool ReturnToStartPosition
    {
        get { return returnToStartPosition; }
        set
        {
            // A coroutine is started only on a false-to-true change, so setting true twice does
            // not start two animations.
            if (value && !returnToStartPosition)
            {
                StartCoroutine(GoToPosition(startPosition));
            }
            returnToStartPosition = value;
        }
    }
    #endregion

    #region Center properties
    [Obsolete("use the field directly")]
    public bool CenterX { get { return centerX; } set { centerX = value; } }
    [Obsolete("use the field directly")]
    public bool CenterY { get { return centerY; } set { centerY = value; } }
    #endregion

    #region Start Methods
    void Reset()
    {
        cameraReference = Camera.main;
    }

    void Awake()
    {
        // Added at runtime in addition to the required BoxCollider. Start disables it, and it is
        // only enabled while a drag is in progress.
        dragCollider = gameObject.AddComponent<SphereCollider>();
    }

    void OnEnable()
    {
        // Falls back to the main camera when none is assigned. ScreenToWorldTouchPosition would
        // throw if both were missing.
        if (!cameraReference)
        {
            cameraReference = Camera.main;
        }

        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingerFunction;
        touchable.TwoFingersEvent += TwoFingersFunction;
    }

    void OnDisable()
    {
        // Unsubscribes from the same handlers added in OnEnable, so repeated enabling never makes
        // an event fire twice.
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent -= OneFingerFunction;
        touchable.TwoFingersEvent -= TwoFingersFunction;
    }

    void Start()
    {
        // avoid raycast hit on other collider
        dragCollider.radius = dragColliderRadius;
        // Stays disabled until a touch begins.
        dragCollider.enabled = false;

        // let's save the original position, usefull for example for lists
        startPosition = useLocalPosition ? transform.localPosition : transform.position;
    }
    #endregion
    
    #region Functions to get Delegates to work properly
    /// <summary>
    /// Calls OneFingerFunction() with the values from the middle of the two touches to simmulate one touch
    /// in the middle of the line that's between the touches.
    /// </summary>
    /// <param name="touches">Array of input touches with its respective phase.</param>
    void TwoFingersFunction(TouchSample[] touches)
    {
        // set touches[0] to the middle of touches[0] and touches[1] to simmulate one touch 
        touches[0].position.x = (touches[0].position.x + touches[1].position.x) * 0.5f;
        // This writes into the caller's array, so the averaged point replaces the first finger's
        // sample for anything that reads touches[0] afterwards.
        touches[0].position.y = (touches[0].position.y + touches[1].position.y) * 0.5f;

        // Fix for TouchPhases which is showed as "ended" when you only remove one finger
        if (touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Canceled)
        {
            // Lifting either finger ends the drag, so it does not carry on with the single
            // remaining finger.
            touches[0].phase = TouchPhase.Ended;
        }

        // Now, use it like a normal one-finger touch
        OneFingerFunction(touches);
    }
    #endregion

    #region Functions to detect touches
    void OneFingerFunction(TouchSample[] touches)
    {
        if (!mayMove)
        {
            return;
        }

        // Action due to touches
        switch (touches[0].phase)
        {
            // when the touch is detected
            case TouchPhase.Began:
                // A new press always restarts the drag, even if one is already in progress.
                StartTouchPhase(touches[0]);
            break;
            
            // when the touch is moved
            case TouchPhase.Moved:
                // If the movement started within the object area or it's in "always detect" mode
                if (movStartWithinItem)
                {
                    MoveTouch(touches[0]);
                }
                else if (!isOnlyPressOn)
                {
                    // With isOnlyPressOn false, the first move over the object starts the drag.
                    // Later moves go to MoveTouch.
                    StartTouchPhase(touches[0]);
                }
            break;
            
            // when the touch is ended or cancelled (counts as 'ended' when Iphone has a phone call, doesn't matter)
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                if (movStartWithinItem)
                    StopTouchPhase(touches[0]);
            break;
        }
    }

    /// <summary>
    /// Function to move the object when touch is detected and returns to normal position when let go.
    /// Calculate the distance between the center of the object and the touch and keeps that to position the object right.
    /// </summary>
    /// <param name="touch">The input touch with its respective phase.</param>
    protected void StartTouchPhase(TouchSample touch)
    {
        // Touch started : so stop last drag animation
        StopAllCoroutines();

        movStartWithinItem = true;
        isDeceleration = false;

        // The lists are recreated on every press and nulled when the touch ends. MoveTouch is only
        // reached while movStartWithinItem is true, which keeps them non-null there.
        positionList = new List<Vector3>(10);
        timeList = new List<float>(11);
        if (deceleration)
        {
            // Seeds the time list with the press time, so the first move has a duration to measure
            // against.
            timeList.Add(Time.time);
        }
        // Uses the world position, while the return and deceleration animations work in local
        // space.
        distanceToCenter = transform.position - ScreenToWorldTouchPosition(touch);

        // enable collider while drag
        dragCollider.enabled = true;

        // Drag Event
        SendAction(BeginDragEvent, touch);
    }

    protected void MoveTouch(TouchSample touch)
    {
        Vector3 pos = ScreenToWorldTouchPosition(touch);
        Vector3 newPosition = distanceToCenter + pos;
        // Z is kept from the object, so dragging only moves it within its plane.
        newPosition.z = transform.position.z;

        // if we can't move on X, we keep X constant
        if(!mayMoveOnX)
            newPosition.x = transform.position.x;

        // if we can't move on Y, we keep Y constant
        if(!mayMoveOnY)
            newPosition.y = transform.position.y;

        if (!mayExitBounds)
        {
            // The clamp runs before distanceToCenter is recomputed, so the finger's offset absorbs
            // the part of the move that was blocked.
            CheckPositionConstraints(ref newPosition);
        }

        // calculate the distance the item has to move
        distanceToCenter = newPosition - pos;
        // add temporal distance to the list to calculate the movement to use when touch has ended
        if (deceleration)
        {
            // pos is reused here as the step's displacement, not the touch point.
            pos = (newPosition - transform.position);
            // Drops the oldest entry so the lists stay 10 and 11 long, keeping only the latest
            // moves for the release velocity.
            if (positionList.Count == 10)
            {
                positionList.RemoveAt(0);
            }
            if (timeList.Count == 11)
            {
                timeList.RemoveAt(0);
            }
            positionList.Add(pos);
            timeList.Add(Time.time);
        }
        // Move the item minus the first distance (measured in the space startPosition is kept in)
        Vector3 moved = useLocalPosition && transform.parent ? transform.parent.InverseTransformPoint(newPosition) : newPosition;
        if(Mathf.Abs(startPosition.x - moved.x) > minimumDistanceToMove.x || !mayMoveOnX)
        {
            if (Mathf.Abs(startPosition.y - moved.y) > minimumDistanceToMove.y || !mayMoveOnY)
            {
                transform.position = newPosition;
                
                // pull event
                SendAction(MoveDragEvent, touch);

                // distance breakpoint event
                if ( Mathf.Abs(startPosition.x - moved.x) > distanceToTrigger.x || !mayMoveOnX)
                {
                    // Fires only past distanceToTrigger on each movable axis, and no more than
                    // once per second of Time.time.
                    if (Mathf.Abs(startPosition.y - moved.y) > distanceToTrigger.y || !mayMoveOnY)
                    {
                        // at most once per second
                        if (Time.time - lastDistanceBreakpointEvent > 1f)
                        {
                            lastDistanceBreakpointEvent = Time.time;
                            SendAction(DistanceBreakPointEvent, touch);
                        }
                    }
                }

            }//if         
        }//if
    }

    protected void StopTouchPhase(TouchSample touch)
    {
        movStartWithinItem = false;
        if (deceleration)
        {
            // if no movement has been performed for more than timeNoMovementForLock
            if ((timeList.Count == 0 || Time.time - timeList[timeList.Count - 1] > timeNoMovementForLock))
            {
                // After a pause longer than timeNoMovementForLock, both lists are emptied, so the
                // Count>1 check below fails and no glide starts.
                positionList.RemoveRange(0, positionList.Count);
                timeList.RemoveRange(0, timeList.Count);
            }
            // if recent movement has been ended
            else
            {
                Vector3 pos = Vector3.zero;
                if (positionList.Count == 10)
                {
                    positionList.RemoveAt(0);
                }
                if (timeList.Count == 11)
                {
                    timeList.RemoveAt(0);
                }

                // A zero displacement is added at release, so the final samples lean toward
                // stopping.
                positionList.Add(pos);
                timeList.Add(Time.time);
            }
        }
        // stop it from moving immediately
        if (returnToStartPosition)
        {
            StartCoroutine(GoToPosition(startPosition));
        }
        else if (deceleration)
        {
            if (positionList != null && timeList != null && timeList.Count > 1 && positionList.Count > 1)
            {
                isDeceleration = true;
                List<float> times = new List<float>(10);
                // Each pair of neighbouring timestamps gives one step's duration. A zero duration
                // (two samples in the same frame) drops the matching displacement instead, so
                // there is no division by zero.
                for (int i = 0; i < timeList.Count - 1; i++)
                {
                    float time = timeList[i + 1] - timeList[i];
                    // times.Count is where displacement i sits after the removals so far.
                    if (time == 0 && times.Count < positionList.Count)
                    {
                        positionList.RemoveAt(times.Count);
                    }
                    else
                    {
                        times.Add(time);
                    }
                }
                Vector3 distance = Vector3.zero;
                float totalTime = 0;
                for (int i = 0; i < positionList.Count && i < times.Count; i++)
                {
                    // Later samples get more weight, rising from 0.2 toward 1. With 4 samples, the
                    // factors come from t = 0, 0.25, 0.5, 0.75.
                    float lerp = Interpolate.EaseInOutQuart(0.2f, 1f, 1f * i / positionList.Count);
                    distance += positionList[i] * lerp;
                    totalTime += times[i];
                }
                // Weighted distance divided by total time gives a velocity in world units per
                // second.
                distance /= totalTime;
                // NaN is checked only on the Y branch. The Deceleration coroutine also skips NaN
                // steps.
                if (distance.x != 0 || (distance.y != 0 && !float.IsNaN(distance.x) && !float.IsNaN(distance.y)))
                {
                    StartCoroutine(Deceleration(distance));
                }
                else
                {
                    isDeceleration = false;
                }
            }
            else
            {
                isDeceleration = false;
            }
        }
		
        // With no glide or return animation, the object eases back inside the box area when
        // useBoxArea is set.
        if (mayExitBounds && !isDeceleration && !returnToStartPosition)
        {
            UpdatePosition();
        }
        // reset lits
        positionList = null;
        timeList = null;
        dragCollider.enabled = false;

        // End drag event
        SendAction(EndDragEvent, touch);
    }

    /// <summary>
    /// Utility method to quickly send events. This should work without overhead.
    /// </summary>
    /// <param name="nextAction">The event you want to send</param>
    /// <param name="touch">The touch details</param>
    /// <returns>true if an action was available, false otherwise</returns>
    private bool SendAction(DragAction nextAction, TouchSample touch)
    {
        if(nextAction == null)
            return false;
        nextAction(this, touch);
        return true;
    }

    /// <summary>
    /// Translate the 2D touch position to a 3D position (where to put the object).
    /// Uses a Camera's ScreenToWorldPoint to do it.
    /// </summary>
    /// <param name="touch">The touch to translate</param>
    /// <returns>The position the object must be where it has to be positioned</returns>
    protected Vector3 ScreenToWorldTouchPosition(TouchSample touch)
    {
        // Current distance camera - GO
        Vector3 temp = transform.position - cameraReference.transform.position;
        // The depth along the camera's forward axis, whatever the camera's tilt.
        cameraDistance = Vector3.Dot(temp, cameraReference.transform.forward);

        // Translate touch position
        return cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
    }
    #endregion
    
    #region actions
    /// <summary>
    /// Stops any deceleration, disables the drag collider and disables this component.
    /// </summary>
    /// <param name="lockDeceleration">Not used.</param>
    public void LockAll(bool lockDeceleration)
    {
        StopDeceleration();
        dragCollider.enabled = false;
        // Disabling the component also unsubscribes its touch handlers through OnDisable.
        enabled = false;
    }

    /// <summary>
    /// Enables this component again.
    /// </summary>
    public void UnlockAll()
    {
        enabled = true;
    }
    #endregion

    #region Gamestate conditions
    /// <summary>
    /// Checks a new position to see if fits bounds, and if not removes the movement that's causing it
    /// to exit bounds (so it won't move if it will exit bounds or the part of it that is exiting bounds)
    /// Only if useBoxArea is true.
    /// </summary>
    /// <param name="newPosition">A Vector3 with the position it was going to be moved</param>
    public void CheckPositionConstraints(ref Vector3 newPosition)
    {
        if (!useBoxArea)
        {
            return;
        }

        // The RequireComponent attribute guarantees the collider is a BoxCollider.
        BoxCollider boxCol = collider as BoxCollider;
        
        Vector2 size = new Vector2(boxCol.size.x * 0.5f, boxCol.size.y * 0.5f);
        // These are the item's edges at the proposed position, including the collider's center
        // offset.
        float leftTouch = (newPosition.x - size.x + boxCol.center.x), rightTouch = (newPosition.x + size.x + boxCol.center.x),
             bottomTouch = (newPosition.y - size.y + boxCol.center.y), upTouch = (newPosition.y + size.y + boxCol.center.y);

        Vector2 gizmoSize = boxArea.extents;

        float leftGizmo = boxArea.center.x - gizmoSize.x,
            rightGizmo = boxArea.center.x + gizmoSize.x,
            bottomGizmo = boxArea.center.y - gizmoSize.y,
            upGizmo = boxArea.center.y + gizmoSize.y;


#region border constraints
        #region X Axis
        // When the item is wider than the area, the rule is reversed: the item must cover the
        // area. For example, an item of width 10 in an area of width 4 cannot leave a gap at
        // either edge.
        if (boxCol.size.x > boxArea.size.x)
        {
            // If item's bigger than gizmo and has to be kept inside the gizmo, we
            // check whether the item exits bounds and fix it
            if (leftTouch > leftGizmo)
            {
                newPosition.x += (leftGizmo - leftTouch);
            }
            else if (rightTouch < rightGizmo)
            {
                newPosition.x -= (rightTouch - rightGizmo);
            }
        }
        else
        {
            // If it's smaller than gizmo, we do the same but with the gizmo
            if (leftTouch < leftGizmo)
            {
                newPosition.x += (leftGizmo - leftTouch);
            }
            else if (rightTouch > rightGizmo)
            {
                newPosition.x -= (rightTouch - rightGizmo);
            }
        }
        #endregion

        #region Y Axis
        if (boxCol.size.y > boxArea.size.y)
        {
            // If item's bigger than gizmo and has to be kept inside the gizmo, we
            // check whether the item exits bounds and fix it
            if (bottomTouch > bottomGizmo)
            {
                newPosition.y += (bottomGizmo - bottomTouch);
            }
            else if (upTouch < upGizmo)
            {
                newPosition.y -= (upTouch - upGizmo);
            }
        }
        else
        {
            // If it's smaller than gizmo, we do the same but with the gizmo
            if (bottomTouch < bottomGizmo)
            {
                newPosition.y += (bottomGizmo - bottomTouch);
            }
            else if (upTouch > upGizmo)
            {
                newPosition.y -= (upTouch - upGizmo);
            }
        }
        #endregion
#endregion

#region movement constrains
        #region X Axis
        // If we can't move on X, move it to it's original position, forcing it to stay on X
        if (!mayMoveOnX)
            newPosition.x = transform.position.x;
        #endregion

        #region Y Axis
        // If we can't move on Y, move it to it's original position, forcing it to stay on Y
        if (!mayMoveOnY)
            newPosition.y = transform.position.y;
        #endregion
#endregion

#region Movement Preferences
        #region X Axis
        // If centerX is true, the item is teleported to center on X (as gizmo's center in Inspector)
        if (centerX)
        {
            // The centering flags override both the clamping and the axis locks above.
            newPosition.x = boxArea.center.x;
        }
        #endregion

        #region Y Axis
        // See X Axis
        if (centerY)
        {
            newPosition.y = boxArea.center.y;
        }
        #endregion
#endregion
    }
    #endregion

    #region BoxArea Functions
    /// <summary>
    /// Checks the touch against gizmoBox
    /// </summary>
    /// <param name="touchPos">The position of the touch to check against box</param>
    /// <returns>True if the position of the touch is inside the box, false otherwise.</returns>
    private bool IsTouchingWithinBorders(Vector3 touchPos)
    {
        // we must check the item whole rectangle (move+area) and the touch position, as the TPphase.Ended is called when zooming etc
        BoxCollider boxCol = collider as BoxCollider;

        Vector2 size = new Vector2(boxCol.size.x * 0.5f, boxCol.size.y * 0.5f);
        float leftTouch = (transform.position.x - size.x + boxCol.center.x), rightTouch = (transform.position.x + size.x + boxCol.center.x),
             bottomTouch = (transform.position.y - size.y + boxCol.center.y), upTouch = (transform.position.y + size.y + boxCol.center.y);

        Vector2 gizmoSize = boxArea.extents;

        float leftGizmo = boxArea.center.x - gizmoSize.x,
            rightGizmo = boxArea.center.x + gizmoSize.x,
            bottomGizmo = boxArea.center.y - gizmoSize.y,
            upGizmo = boxArea.center.y + gizmoSize.y;

        return (touchPos.x > leftGizmo && touchPos.x < rightGizmo && touchPos.y > bottomGizmo && touchPos.y < upGizmo) ||
               (touchPos.x > leftTouch && touchPos.x < rightTouch && touchPos.y > bottomTouch && touchPos.y < upTouch);
    }

    private bool IsItemBiggerThanGizmo()
    {
        BoxCollider boxCol = collider as BoxCollider;

        // Both axes must be larger for this to be true.
        return boxArea.size.x < boxCol.size.x && boxArea.size.y < boxCol.size.y;
    }
    #endregion

    #region Deceleration/GoToPosition functions
    /// <summary>
    /// Coroutine of the deceleration when released a touch
    /// </summary>
    /// <param name="movement">The speed the object had when the touch was released</param>
    /// <returns>IEnumerator (for usage as a coroutine)</returns>
    IEnumerator Deceleration(Vector2 movement)
    {
        // Works in local space, while the bounds check below uses world space.
        Vector3 temp = transform.localPosition;
        float oldTime = Time.time;

        // Runs for 1/decelFriction seconds. The default 0.5 gives two seconds. A friction of 0
        // would never end except through the bounds break.
        while ((Time.time - oldTime) * decelFriction < 1)
        {
            if (decelerationOnX && mayMoveOnX)
            {
                // The speed eases from the release velocity to zero and is scaled by the frame
                // time to give a per-frame step.
                float valueTemp = Interpolate.EaseOutCubic(movement.x, 0f, ((Time.time - oldTime) * decelFriction)) * Time.deltaTime;
                if (!float.IsNaN(valueTemp))
                {
                    temp.x += valueTemp;
                }
                temp.z = transform.localPosition.z;
                transform.localPosition = temp;
            }

            if (decelerationOnY && mayMoveOnY)
            {
                float valueTemp = Interpolate.EaseOutCubic(movement.y, 0f, ((Time.time - oldTime) * decelFriction)) * Time.deltaTime;
                if (!float.IsNaN(valueTemp))
                {
                    temp.y += valueTemp;
                }
                temp.z = transform.localPosition.z;
                transform.localPosition = temp;
            }
            Vector3 boundPos = transform.position;
            CheckPositionConstraints(ref boundPos);
			// The glide stops as soon as the constrained position differs, and then UpdatePosition
			// animates back inside.
			if(boundPos != transform.position)
				break;
            
            yield return null;
        }
        isDeceleration = false;
        UpdatePosition();
    }

	/// <summary>
	/// Coroutine responsable of the animation moving the box.
	/// </summary>
	/// <param name="targetPosition">Position where to set the box.</param>
	/// <returns>Unity co-routine</returns>
    IEnumerator GoToPosition(Vector3 targetPosition)
    {
        float time = 0f;
        Vector3 initPosition = transform.localPosition;
        // startPosition is stored in world space unless useLocalPosition is set, so it is
        // converted to the parent's space to match the local animation.
        if (transform.parent && !useLocalPosition)
            targetPosition = transform.parent.InverseTransformPoint(targetPosition);

        while (time < animationTime)
        {
            Interpolation interpolation = new Interpolation(Interpolate.EaseOutCubic);

            // The last frame can overshoot t=1 and snaps nowhere. The final position depends on
            // how the interpolation handles t>1.
            Vector3 temp = Interpolate.Vector3Interpolation(interpolation, initPosition, targetPosition, (time += Time.deltaTime) / animationTime);
            temp.z = transform.localPosition.z;
            transform.localPosition = temp;

            yield return null;
        }
    }

    /// <summary>
    /// Stop deceleration of the object
    /// </summary>
    public void StopDeceleration()
    {
        StopAllCoroutines();
    }
    #endregion
    
    #region Gizmo
    void OnDrawGizmos()
    {
		if(useBoxArea)
		{
			Gizmos.color = colorGizmosArea;
			Gizmos.DrawWireCube(boxArea.center, boxArea.size);
		}
    }
    #endregion

    #region Useful Methods
    public void UpdatePosition()
    {
        Vector3 nextPosition = transform.position;
        CheckPositionConstraints(ref nextPosition);
        // GoToPosition reads the target in the space startPosition is kept in.
        if (useLocalPosition && transform.parent)
            nextPosition = transform.parent.InverseTransformPoint(nextPosition);
        StartCoroutine(GoToPosition(nextPosition));
    }

    #endregion

    void OnDestroy()
    {
        // remove all coroutines in the event of the object being destroyed
        StopAllCoroutines();
    }
}
