/*
 * Scales and moves this object with pinch and double-tap gestures fed by TouchableBehavior's one-
 * and two-finger events. A pinch sets scale from the ratio of finger spread to its start, relative
 * to the scale at that moment. With zoomPoint it also shifts the object so the point between the
 * fingers stays put, and a release below the minimum animates back to the initial view. Taps
 * counted in a reactionTime window switch between destinationScale and the initial view through an
 * animated coroutine. initialScale and initialPosition are the baseline for every relative scale,
 * and an optional InBoxBehaviour supplies the double-tap target position and is locked during that
 * animation.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TouchableBehavior))]
public class ZoomBehaviour : MonoBehaviour
{
    internal delegate void ZoomAction(ZoomBehaviour zoomBehaviour, TouchSample[] touch);

    public bool scaleLimitActive;
    public float scaleLimitMax;
    public float scaleLimitMin;
    public bool zoomReturnMin;
    /// <summary>
    /// Offset from the zoom pivot to the object's center in world space, with z zeroed.
    /// </summary>
    private Vector3 spostamento;
    /// <summary>
    /// Pivot ratio already applied to the position in the current pinch, so each update adds only
    /// the change.
    /// </summary>
    private float scaleSpostamento;
    private Vector3 initialPosition;
    private Vector3 oldPoint;
    public bool zoomPoint;
    private float firstDistance;
    private TouchSample[] firstTouches;
    /// <summary>
    /// Scale relative to initialScale when the current pinch began.
    /// </summary>
    private float oldScale = 1;
    private Vector3 initialScale;
    /// <summary>
    /// Taps counted since the first release of the current window.
    /// </summary>
    private int numberTouch;
    public bool numbertouchActive;
    public float reactionTime = 1f;
    private int numberTouchThreshold = 2;
    public float destinationScale = 2;

    public Camera cameraReference;

    private InBoxBehaviour inBoxBehaviour;

    internal event ZoomAction EndZoomEvent;
    internal event ZoomAction BeginZoomEvent;

    /// <summary>
    /// Takes the current scale and position as the baseline for relative scales, limits and the
    /// return view.
    /// </summary>
    public void ResetScaleAndPosition()
    {
        initialScale = transform.localScale;
        initialPosition = transform.position;
    }

    void Start()
    {
        inBoxBehaviour = gameObject.GetComponent<InBoxBehaviour>();
        ResetScaleAndPosition();
    }

    void OnEnable()
    {
        TouchableBehavior touchableBehaviour = GetComponent<TouchableBehavior>();
        touchableBehaviour.OneFingerEvent += OneFingersFunction;
        touchableBehaviour.TwoFingersEvent += TwoFingersFunction;
    }

    void OnDisable()
    {
        TouchableBehavior touchableBehaviour = GetComponent<TouchableBehavior>();
        touchableBehaviour.OneFingerEvent -= OneFingersFunction;
        touchableBehaviour.TwoFingersEvent -= TwoFingersFunction;
    }

    void OneFingersFunction(TouchSample[] touches)
    {
        StopCoroutine("returnToInitialView");
        StopCoroutine("zoomWithScaleAndPosition");
        if (numbertouchActive)
        {
            if (touches[0].phase == TouchPhase.Ended)
            {
                oldPoint = new Vector3(touches[0].position.x, touches[0].position.y, 0);
                // Only the first tap starts the timer; later taps within reactionTime only raise
                // the count.
                if (numberTouch == 0)
                {
                    StartCoroutine(ControlNumber());
                }
                numberTouch++;
            }
        }
    }

    IEnumerator ControlNumber()
    {
        yield return new WaitForSeconds(reactionTime);
        // Exactly two taps act; one, three or more do nothing, and the count resets either way.
        if (numberTouch == numberTouchThreshold)
        {
            Vector3 positionTemp = transform.position;
            Vector3 scaleTemp;
            // Zooms in when the relative scale is more than 0.5 below destinationScale, else goes
            // back; with destinationScale 2, a relative scale of 1 zooms in and 1.8 zooms out.
            if ((destinationScale - (transform.localScale.x / initialScale.x)) > 0.5)
            {
                scaleTemp = initialScale * scaleLimit(destinationScale); 
                if (zoomPoint)
                {
                    spostamento = transform.position - Camera.main.ScreenToWorldPoint(oldPoint);
                    spostamento.z = 0;
                    // Scaling about the center moves the tapped point, and shifting by the offset
                    // times (ratio - 1) puts it back: object at x 0, tap at x 1, ratio 2 gives
                    // offset -1 and new position -1, so the tapped point, now 2 from the center,
                    // stays at x 1.
                    positionTemp += spostamento * ((scaleTemp.x / initialScale.x) - 1);
                }
            }
            else
            {
                scaleTemp = initialScale;
                if (zoomPoint)
                {
                    positionTemp = initialPosition;
                }
            }

            if (inBoxBehaviour != null)
            {
                positionTemp = inBoxBehaviour.GetNormalPositionWithPositionAndScale(positionTemp, scaleTemp);
            }

            StartCoroutine(zoomWithScaleAndPosition(scaleTemp, positionTemp));
        }
        numberTouch = 0;
    }

    void TwoFingersFunction(TouchSample[] touches)
    {
        // A pinch stops a running zoom animation (whose lock it releases) and a pending tap count.
        StopAllCoroutines();
        numberTouch = 0;
        if (inBoxBehaviour != null)
        {
            inBoxBehaviour.UnLock();
        }
        if (touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled && touches[1].phase != TouchPhase.Ended && touches[1].phase != TouchPhase.Canceled)
        {
            // b is true when no pair is stored or the finger ids differ from the stored pair in
            // either order, which starts a new pinch.
            bool b = !(firstTouches != null && ((touches[0].fingerId == firstTouches[0].fingerId && touches[1].fingerId == firstTouches[1].fingerId) || (touches[0].fingerId == firstTouches[1].fingerId && touches[1].fingerId == firstTouches[0].fingerId)));
            if (b)
            {
                oldScale = transform.localScale.x / initialScale.x;
                firstTouches = touches;
                // Half the finger distance; only its ratio to later values is used, so the half
                // cancels.
                firstDistance = Mathf.Pow(Mathf.Pow(Mathf.Abs(firstTouches[0].position.x - firstTouches[1].position.x) / 2, 2) + Mathf.Pow(Mathf.Abs(firstTouches[0].position.y - firstTouches[1].position.y) / 2, 2), 0.5f);
                SendAction(BeginZoomEvent, touches);

                if (zoomPoint)
                {
                    Vector3 p1 = new Vector3(touches[0].position.x, touches[0].position.y, 0);
                    Vector3 p2 = new Vector3(touches[1].position.x, touches[1].position.y, 0);
                    oldPoint = new Vector3((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, 0);
                    spostamento = transform.position - Camera.main.ScreenToWorldPoint(oldPoint);
                    scaleSpostamento = 1;
                    spostamento.z = 0;
                }
            }
            else
            {
                float distance = Mathf.Pow(Mathf.Pow(Mathf.Abs(touches[0].position.x - touches[1].position.x) / 2, 2) + Mathf.Pow(Mathf.Abs(touches[0].position.y - touches[1].position.y) / 2, 2), 0.5f);
                // With a start spread of 50, a current spread of 75 and oldScale 1, scaleFactor is
                // 1.5 before limiting.
                float scaleFactor = (distance / this.firstDistance);
                scaleFactor = scaleLimit(scaleFactor * oldScale);
                if (zoomPoint)
                {
                    // Adds only the change since the last update, so the total shift stays
                    // spostamento times (ratio - 1), the same fixed-pivot rule as the double tap.
                    transform.position = transform.position + (spostamento * ((scaleFactor / oldScale) - scaleSpostamento));
                    scaleSpostamento = (scaleFactor / oldScale);
                }
                transform.localScale = initialScale * scaleFactor;
            }
        }
        else
        {
            oldScale = transform.localScale.x / initialScale.x;
            if (touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Canceled)
            {
                // Clearing the pair makes the next two-finger touch begin a fresh pinch from the
                // current scale.
                firstTouches = null;
                if (scaleLimitActive)
                {
                    // With zoomReturnMin a pinch can reach half scaleLimitMin, and a release at or
                    // below the minimum animates back.
                    if (transform.localScale.x <= this.initialScale.x * scaleLimitMin)
                    {
                        StartCoroutine(returnToInitialView());
                    }
                    else
                    {
                        SendAction(EndZoomEvent, touches);
                    }
                }
                else
                {
                    SendAction(EndZoomEvent, touches);
                }
            }
        }
    }

    public IEnumerator returnToInitialView()
    {
        // The animation eases toward scaleLimitMin, then scale (and, with zoomPoint, position) is
        // set straight to the initial one.
        if (transform.localScale != initialScale)
        {
            float costant = 5;
            Vector3 nowScale = transform.localScale;
            var oldTime = Time.time;
            // costant 5 makes this about a fifth of a second, stepping at most every 0.01 s.
            while ((Time.time - oldTime) * costant <= 1)
            {
                transform.localScale = Interpolate.Vector3Interpolation(new Interpolation(Interpolate.EaseOutCubic), nowScale, initialScale * scaleLimitMin, (Time.time - oldTime) * costant);
                yield return new WaitForSeconds(0.01f);
            }
        }

        transform.localScale = initialScale;
        if (zoomPoint)
        {
            // The pinch moved the view with the scale: it goes back with it.
            transform.position = initialPosition;
        }
        // EndZoomEvent here and after the double-tap animation carries null touches.
        SendAction(EndZoomEvent, null);
    }

    private IEnumerator zoomWithScaleAndPosition(Vector3 scale, Vector3 position)
    {
        if (inBoxBehaviour != null)
        {
            // InBoxBehaviour is locked while the animation runs. If a pinch stops the coroutine
            // early, the pinch unlocks it.
            inBoxBehaviour.Lock();
        }

        if (transform.localScale != scale)
        {
            float costant = 3;
            Vector3 nowPosition = transform.position;
            Vector3 nowScale = transform.localScale;
            // Waits one frame before the timer starts; costant 3 gives about a third of a second.
            yield return null;
            var oldTime = Time.time;
            while ((Time.time - oldTime) * costant <= 1)
            {
                transform.localScale = Interpolate.Vector3Interpolation(new Interpolation(Interpolate.EaseOutCubic), nowScale, scale, (Time.time - oldTime) * costant);
                transform.position = Interpolate.Vector3Interpolation(new Interpolation(Interpolate.EaseOutCubic), nowPosition, position, (Time.time - oldTime) * costant);
                yield return new WaitForSeconds(0.01f);
            }
        }

        transform.position = position;
        transform.localScale = scale;

        SendAction(EndZoomEvent, null);

        if (inBoxBehaviour != null)
        {
            inBoxBehaviour.UnLock();
        }
    }


    /// <summary>
    /// Unity's Vector3 != is approximate, so a scale within a tiny tolerance counts as initial.
    /// </summary>
    public bool IsInitialScale()
    {
        if (transform.localScale != initialScale)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clamps a relative scale when scaleLimitActive; with min 1 and max 4, 5 gives 4 and 0.3 gives
    /// 1, or 0.5 with zoomReturnMin, while 0.7 with zoomReturnMin passes through.
    /// </summary>
    private float scaleLimit(float scaleFactor)
    {
        if (!scaleLimitActive)
        {
            return scaleFactor;
        }
        if (scaleFactor < scaleLimitMin && !zoomReturnMin)
        {
            return scaleLimitMin;
        }
        if (scaleFactor < (scaleLimitMin / 2) && zoomReturnMin)
        {
            return (scaleLimitMin / 2);
        }
        if (scaleFactor > scaleLimitMax)
        {
            return scaleLimitMax;
        }
        return scaleFactor;
    }

    /// <summary>
    /// Returns false when nothing is subscribed.
    /// </summary>
    private bool SendAction(ZoomAction nextAction, TouchSample[] touch)
    {
        if (nextAction == null)
        {
            return false;
        }
        nextAction(this, touch);
        return true;
    }
}
