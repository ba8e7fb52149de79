/*
 * Detects a one-finger swipe on this object from TouchableBehavior's one-finger event. Began, only
 * when not already pressed, records the initial touch and time. Each Moved sample joins a rolling
 * buffer and cancels the gesture when it is too slow on both axes. Otherwise it reports the offset
 * from the initial touch and ends the swipe once that offset passes a threshold. Lifting or
 * cancelling the finger always raises SwipeCancelEvent with a zero direction.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(TouchableBehavior))]
public class SwipeBehaviour : MonoBehaviour
{
    internal delegate void SwipeAction(SwipeBehaviour swipeBehaviour, TouchSample touches, Vector2 direction);

    /// <summary>
    /// With reactionTimeActive, a threshold crossed more than reactionTime seconds after Began ends
    /// tracking without raising SwipeEndedEvent.
    /// </summary>
    public bool reactionTimeActive = true;
    public float reactionTime = 2f;
    private TouchSample initialTouch;
    /// <summary>
    /// Compared with seconds per screen unit moved, so a larger value cancels fewer moves.
    /// </summary>
    public float minAcceleration = 0.01f;
    public float horizontalyThreshold;
    public float verticalyThreshold;
    private bool pressed;

    private float oldTime = -1;

    private List<TouchSample> listTouch = new List<TouchSample>();
    private List<float> listTime = new List<float>();

    internal event SwipeAction SwipeBeginEvent;
    internal event SwipeAction SwipeMovedEvent;
    internal event SwipeAction SwipeCancelEvent;
    internal event SwipeAction SwipeEndedEvent;

    private void OnEnable()
    {
        TouchableBehavior touchableBehaviour = GetComponent<TouchableBehavior>();
        touchableBehaviour.OneFingerEvent += OneFingerFunction;
    }

    private void OnDisable()
    {
        TouchableBehavior touchableBehaviour = GetComponent<TouchableBehavior>();
        touchableBehaviour.OneFingerEvent -= OneFingerFunction;
    }

    void OneFingerFunction(TouchSample[] touches)
    {
        if (touches[0].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled)
        {
            pressed = false;
            SendAction(SwipeCancelEvent, touches[0], Vector2.zero);
        }
        else if (touches[0].phase == TouchPhase.Began && !pressed)
        {
            SendAction(SwipeBeginEvent, touches[0], new Vector2(0, 0));
            listTouch = new List<TouchSample>();
            listTouch.Add(touches[0]);
            listTime = new List<float>();
            listTime.Add(Time.time);
            pressed = true;
            initialTouch = touches[0];
            oldTime = Time.time;
        }
        else if (touches[0].phase == TouchPhase.Moved && pressed)
        {
            listTouch.Add(touches[0]);
            listTime.Add(Time.time);
            if (listTouch.Count > 10)
            {
                listTouch.RemoveAt(0);
                listTime.RemoveAt(0);
            }
            float differenceSumX = 0;
            float differenceSumY = 0;
            float timeSum = 0;
            // Sums are earlier minus later positions, so they point opposite to the finger's
            // motion, over up to 9 intervals.
            for (int i = 0; i < listTouch.Count - 1; i++)
            {
                differenceSumX += listTouch[i].position.x - listTouch[i + 1].position.x;
                differenceSumY += listTouch[i].position.y - listTouch[i + 1].position.y;
                timeSum += listTime[i + 1] - listTime[i];
            }
            // Cancels only when time per unit moved exceeds minAcceleration on both axes; with 0.1
            // s, 50 units on x and 5 on y the ratios are 0.002 and 0.02, so at 0.01 the fast x
            // axis keeps the swipe alive. A zero sum on an axis with time elapsed gives infinity,
            // which passes.
            if ((timeSum / Mathf.Abs(differenceSumX)) > minAcceleration && (timeSum / Mathf.Abs(differenceSumY)) > minAcceleration)
            {
                pressed = false;
                SendAction(SwipeCancelEvent, touches[0], new Vector2(differenceSumX, differenceSumY));
            }

            if (pressed)
            {
                float x = touches[0].position.x - initialTouch.position.x;
                float y = touches[0].position.y - initialTouch.position.y;
                SendAction(SwipeMovedEvent, touches[0], new Vector2(x, y));
                // Each axis has its own threshold on the offset from the initial touch; the first
                // crossing ends tracking whether or not the ended event fires.
                if (Mathf.Abs(x) > horizontalyThreshold || Mathf.Abs(y) > verticalyThreshold)
                {
                    pressed = false;
                    if (!reactionTimeActive || (Time.time - oldTime) < reactionTime)
                    {
                        SendAction(SwipeEndedEvent, touches[0], new Vector2(x, y));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false when nothing is subscribed.
    /// </summary>
    private bool SendAction(SwipeAction nextAction, TouchSample touch, Vector2 direction)
    {
        if (nextAction == null)
        {
            return false;
        }
        nextAction(this, touch, direction);
        return true;
    }
}
