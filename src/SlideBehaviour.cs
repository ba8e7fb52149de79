/*
 * Drags a panel along its y axis with one finger and, on release, lets it coast and then settle
 * inside a range. Touches come from TouchableBehavior's one-finger event. Began records the grab
 * offset and starts a sample buffer. Moved and Stationary move the object and add samples. Ended
 * or Canceled either snaps back to the start or turns the buffered samples into a release speed
 * for the Deceleration coroutine. startPosition and maxDistance, set in Start, bound the y range
 * both while dragging and after coasting, and begin, move and end events go to subscribers as each
 * phase is handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(TouchableBehavior))]
public class SlideBehaviour : MonoBehaviour
{
    internal delegate void SlideAction(SlideBehaviour slideBehaviour, TouchSample touch);

    private Vector3 distanceToCenter;
    public Camera cameraReference;
    /// <summary>
    /// Rolling buffers of at most 10 touch samples and their times, kept in step index for index;
    /// the release speed is read from them.
    /// </summary>
    private List<TouchSample> listTouch = new List<TouchSample>();
    private List<float> listTime = new List<float>();
    /// <summary>
    /// Multiplies elapsed time in both coroutine phases, so each phase lasts about a third of a
    /// second.
    /// </summary>
    private float COSTANT_FACTOR = 3;
    public bool returnToStartPosition;
    private Vector3 startPosition;

    internal event SlideAction BeginSlideEvent;
    internal event SlideAction MoveSlideEvent;
    internal event SlideAction EndSlideEvent;

    private bool began;

    private float maxDistance;
    private BoxCollider slideCollider;
    private float speed;
    private float cameraDistance;

    void Start()
    {
        if (cameraReference == null)
        {
            cameraReference = Camera.main;
        }
        startPosition = gameObject.transform.localPosition;
        slideCollider = gameObject.AddComponent<BoxCollider>();
        // The orthographicSize terms cancel, leaving collider size y times local y scale minus
        // start y, used as the highest y the panel may reach; with size 1, y scale 20 and start y
        // 2 it is 18.
        maxDistance = slideCollider.size.y * gameObject.transform.localScale.y - cameraReference.orthographicSize + (cameraReference.orthographicSize - startPosition.y);
    }

    void OnEnable()
    {
        TouchableBehavior touchableBehaviour = GetComponent<TouchableBehavior>();
        touchableBehaviour.OneFingerEvent += OneFingerFunction;
    }

    void OnDisable()
    {
        TouchableBehavior touchableBehaviour = GetComponent<TouchableBehavior>();
        touchableBehaviour.OneFingerEvent -= OneFingerFunction;
    }

    void OneFingerFunction(TouchSample[] touches)
    {
        TouchSample touch = touches[0];
        if (touch.phase == TouchPhase.Began)
        {
            began = true;
            // The depth along the camera's forward axis, so ScreenToWorldPoint lands on the
            // panel's depth plane.
            var cameraDirection = gameObject.transform.position - cameraReference.transform.position;
            cameraDistance = Vector3.Dot(cameraDirection, cameraReference.transform.forward);
            Vector3 lastTouch = cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
            // Offset from the touch point to the object, so the panel keeps its place under the
            // finger instead of jumping its center to it.
            distanceToCenter = gameObject.transform.position - lastTouch;
            listTouch = new List<TouchSample>();
            listTouch.Add(touches[0]);
            listTime = new List<float>();
            listTime.Add(Time.time);
            // Stops a coasting or settling animation so the finger takes over.
            StopAllCoroutines();
            SendAction(BeginSlideEvent, touch);
        }

        // began gates movement, so Moved samples that follow no Began on this object are ignored.
        if (began)
        {
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                listTouch.Add(touches[0]);
                listTime.Add(Time.time);
                // Keeping 10 samples means the speed reflects only the last 9 intervals of the
                // gesture.
                if (listTouch.Count > 10)
                {
                    listTouch.RemoveAt(0);
                    listTime.RemoveAt(0);
                }
                var cameraDirection = gameObject.transform.position - cameraReference.transform.position;
                cameraDistance = Vector3.Dot(cameraDirection, cameraReference.transform.forward);
                // Only y follows the finger; x and z stay where they are.
                Vector3 lastTouch = new Vector3(gameObject.transform.position.x, distanceToCenter.y + cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance)).y, gameObject.transform.position.z);
                float diff = lastTouch.y - startPosition.y;
                // Below the start, subtracting diff puts y back at startPosition.y; past the
                // range, y is capped at maxDistance.
                if (diff < 0)
                {
                    lastTouch.y -= diff;
                }
                else if (diff > maxDistance - startPosition.y)
                {
                    lastTouch.y = maxDistance;
                }
                gameObject.transform.position = lastTouch;
                SendAction(MoveSlideEvent, touch);
            }
        }
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            began = false;
            if (returnToStartPosition)
            {
                // Snaps back with no coasting; the sample buffers are left as they are.
                gameObject.transform.localPosition = startPosition;
            }
            else
            {
                listTouch.Add(touches[0]);
                listTime.Add(Time.time);
                if (listTouch.Count > 10)
                {
                    listTouch.RemoveAt(0);
                    listTime.RemoveAt(0);
                }
                float differenceSum = 0;
                float timeSum = 0;
                float ponderateSum = 0;
                // Each interval's y movement, at depth 1, is weighted 1, 2, 3... so later movement
                // counts more; with deltas 0.1 then 0.4 and y scale 1, the weighted mean is (0.1 +
                // 0.8) / 3 = 0.3, and over 0.1 s the speed is 3.
                for (int i = 0; i < listTouch.Count - 1; i++)
                {
                    Vector3 startPoint = cameraReference.ScreenToWorldPoint(new Vector3(listTouch[i].position.x, listTouch[i].position.y, 1));
                    Vector3 endPoint = cameraReference.ScreenToWorldPoint(new Vector3(listTouch[i + 1].position.x, listTouch[i + 1].position.y, 1));
                    // Earlier minus later y is positive when the finger moved down, and
                    // Deceleration subtracts the speed, so the panel keeps moving the same way.
                    differenceSum += (startPoint.y - endPoint.y) * (i + 1);
                    ponderateSum += i + 1;
                    timeSum += listTime[i + 1] - listTime[i];
                }
                differenceSum = differenceSum / ponderateSum * gameObject.transform.localScale.y;
                // timeSum is 0 when every sample came in the same frame: no speed, no inertia.
                speed = timeSum > 0 ? differenceSum / timeSum : 0;
                // Tiny speeds start no coasting.
                if (Mathf.Abs(speed) > 0.001)
                {
                    StartCoroutine(Deceleration());
                }
            }
            SendAction(EndSlideEvent, touch);
        }
    }

    /// <summary>
    /// Coasts, then, if the last computed step left the range, eases the panel to the nearer bound.
    /// </summary>
    private IEnumerator Deceleration()
    {
        var oldTime = Time.time;
        Vector3 temp = transform.position;
        float newSpeed = speed;
        float diff = 0;
        // Each frame first applies the position computed on the previous frame, then computes the
        // next one; diff tracks that computed y against the start.
        while ((Time.time - oldTime) * COSTANT_FACTOR < 1)
        {
            transform.position = temp;
            // Speed (units per second) eases from the release speed down to 0; each frame moves y
            // by it times the frame's time.
            newSpeed = Interpolate.EaseOutCubic(speed, 0, (Time.time - oldTime) * COSTANT_FACTOR);
            temp = transform.position;
            temp.y -= newSpeed * Time.deltaTime;

            diff = temp.y - startPosition.y;
            yield return null;
        }
        if (diff < 0 || diff > maxDistance - startPosition.y)
        {
            float positionNow = transform.position.y;
            float positiontoGo;
            // Below the start it returns to startPosition.y, otherwise to maxDistance.
            if (positionNow - startPosition.y < 0)
            {
                positiontoGo = startPosition.y;
            }
            else
            {
                positiontoGo = maxDistance;
            }

            oldTime = Time.time;
            do
            {
                // Here newSpeed holds a y position eased from the release point to the target.
                newSpeed = Interpolate.EaseOutExpo(positionNow, positiontoGo, (Time.time - oldTime) * COSTANT_FACTOR);
                temp = transform.position;
                temp.y = newSpeed;
                transform.position = temp;
                yield return null;
            } while ((Time.time - oldTime) * COSTANT_FACTOR < 1);
        }
    }

    /// <summary>
    /// Returns false when nothing is subscribed, true after raising the event.
    /// </summary>
    private bool SendAction(SlideAction nextAction, TouchSample touch)
    {
        if (nextAction == null)
        {
            return false;
        }
        nextAction(this, touch);
        return true;
    }
}
