/*
 * Turns single-finger touches from the required TouchableBehavior into button events. A Began
 * touch presses the button, an Ended touch decides between click and cancel, and a Canceled touch
 * cancels. Select records the press that CallAction later checks for reaction time and travel
 * distance, and every pressed interaction ends with a release event. The touch handler is attached
 * in OnEnable and detached in OnDisable.
 */
using System;
using UnityEngine;

[RequireComponent (typeof(TouchableBehavior))]
public class ButtonBehaviour : MonoBehaviour
{
    /// <summary>
    /// When true, a release can click only within reactionTime seconds of the press;
    /// distanceThresholdActive likewise limits how far the finger may travel.
    /// </summary>
    public bool reactionTimeActive = false;
    public bool distanceThresholdActive = false;
    public float reactionTime = 1;
    public float distanceThreshold = 1;

    private float oldPressTime;
    
    private TouchSample initialTouch;    

    internal event Action<ButtonBehaviour, TouchSample> ClickButtonEvent;

    internal event Action<ButtonBehaviour, TouchSample> CancelButtonEvent;

    internal event Action<ButtonBehaviour, TouchSample> PressButtonEvent;

    internal event Action<ButtonBehaviour, TouchSample> ReleaseButtonEvent;

    public Renderer[] imagePress = new Renderer[0];
    public Renderer[] imageNormal = new Renderer[0];
    public bool rolloverImageActive = false;

    public bool isOnlyPressOn = true;

    public bool Pressed { get; private set; }

    public bool NoEvents {
        get {
            return ClickButtonEvent == null && CancelButtonEvent == null && PressButtonEvent == null && ReleaseButtonEvent == null;
        }
    }

    public bool NoClickEvents {
        get {
            return ClickButtonEvent == null;
        }
    }

    public void DeleteClickEvents ()
    {
        ClickButtonEvent = null;
    }

    protected void OnEnable ()
    {        
        TouchableBehavior touchableBehavior = GetComponent<TouchableBehavior> ();
        touchableBehavior.OneFingerEvent += OneFingerFunction;
    }

    protected void OnDisable ()
    {
        TouchableBehavior touchableBehavior = GetComponent<TouchableBehavior> ();
        touchableBehavior.OneFingerEvent -= OneFingerFunction;

        Deselect ();
    }

    void Start ()
    {
        Deselect ();
    }
   
    void OneFingerFunction (TouchSample[] touch)
    {
        // && binds tighter than ||, so this reads as (Moved and not isOnlyPressOn) or Began;
        // Pressed keeps repeated Moved samples from raising PressButtonEvent again.
        if(!isOnlyPressOn && (touch[0].phase == TouchPhase.Moved) || touch[0].phase == TouchPhase.Began)
        {
            if(!Pressed)
                Select(touch[0]);
        }
        else if (touch[0].phase == TouchPhase.Ended) {
            CallAction (touch[0]);
        }
        else if(touch[0].phase == TouchPhase.Canceled) {
            Deselect ();
            SendAction (CancelButtonEvent, touch [0]);
            if (Pressed) {
                SendAction (ReleaseButtonEvent, touch [0]);
            }
            Pressed = false;
        }
    }

    private void Select (TouchSample touch)
    {
        initialTouch = touch;
        SendAction (PressButtonEvent, touch);
        oldPressTime = Time.time;
        Pressed = true;
        // The pressed look is shown only when some handler is attached, so a button with no
        // listeners keeps its normal images.
        if (rolloverImageActive && !NoEvents) {
            foreach (Renderer r in imagePress) {
                r.enabled = true;
            }
            foreach (Renderer r in imageNormal) {
                r.enabled = false;
            }
        }
    }

    private void Deselect ()
    {
        if (rolloverImageActive) {
            foreach (Renderer r in imagePress) {
                r.enabled = false;
            }
            foreach (Renderer r in imageNormal) {
                r.enabled = true;
            }
        }
    }

    private void CallAction (TouchSample touch)
    {
        // Straight-line distance from the press point; a press at (10, 10) and a release at (13,
        // 14) give 5, which fails a distanceThreshold of 1.
        float distance = Mathf.Pow (Mathf.Pow (touch.position.x - initialTouch.position.x, 2) + Mathf.Pow (touch.position.y - initialTouch.position.y, 2), 0.5f);

        Deselect ();
        if (Pressed) {
            // With reactionTime 1 and a press at Time.time 3.0, a release at 3.8 can click while
            // one at 4.2 cancels. A release that passes both checks still cancels when no click
            // handler is attached.
            if (!reactionTimeActive || (Time.time - oldPressTime) < reactionTime) {
                if (!distanceThresholdActive || distance < distanceThreshold) {
                    if (ClickButtonEvent != null) {
                        SendAction (ClickButtonEvent, touch);
                    } else {
                        SendAction (CancelButtonEvent, touch);
                    }
                } else {
                    SendAction (CancelButtonEvent, touch);
                }
            } else {
                SendAction (CancelButtonEvent, touch);
            }
            
        } else {
            SendAction (CancelButtonEvent, touch);
        }
        
        // Release is sent only for touches that had pressed the button, after the click or cancel.
        if (Pressed) {
            SendAction (ReleaseButtonEvent, touch);
        }
        Pressed = false;
    }

    private bool SendAction (Action<ButtonBehaviour, TouchSample> nextAction, TouchSample touch)
    {
        if (nextAction == null)
            return false;
        nextAction (this, touch);
        return true;
    }

    /// <summary>
    /// Raises the click directly with a default TouchSample, skipping the press state, the checks
    /// and the image swap.
    /// </summary>
    public void FakeClick ()
    {
        if (ClickButtonEvent != null) {
            ClickButtonEvent (this, new TouchSample ());
        }
    }
}
