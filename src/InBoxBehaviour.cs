/*
 * Moves an item back into a box, given by center and size, when a touch ends. OnEnable and
 * OnDisable add and remove the handlers on the TouchableBehavior. While unlocked, the end or
 * cancel of a finger starts returnToNormalPosition, which computes a per-axis offset and eases the
 * local position toward it for about 0.2 seconds. Lock stops a running animation at its next step.
 * GetNormalPositionWithPositionAndScale gives the same target for any position and scale without
 * moving anything.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Component to use in an item to make it go to a specific center.
/// It may be used to make a specific item in a drag box center just when the touch ends.
/// </summary>
[RequireComponent(typeof(TouchableBehavior))]
public class InBoxBehaviour : MonoBehaviour
{
    /// <summary>
    /// The box is compared against transform.position and localScale. size is the full width and
    /// height, not half of it.
    /// </summary>
    public Vector3 center, size;
    /// <summary>
    /// False blocks returns started by touches and ends any running animation at its next step.
    /// </summary>
    public bool unlock = true;


    #region Start/Stop
    void OnEnable()
    {
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingerFunction;
        touchable.TwoFingersEvent += TwoFingersFunction;
    }

    void OnDisable()
    {
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent -= OneFingerFunction;
        touchable.TwoFingersEvent -= TwoFingersFunction;
    }
    #endregion

    #region Control Touches
    void OneFingerFunction(TouchSample[] touches)
    {
        if (unlock)
        {
            if (touches[0].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled)
            {
                StartCoroutine(returnToNormalPosition());
            }
        }
    }

    void TwoFingersFunction(TouchSample[] touches)
    {
        if (unlock)
        {
             // Either finger ending or cancelling counts, so lifting one of two fingers already
             // starts the return.
             if (touches[0].phase == TouchPhase.Canceled || touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Ended)
             {
                 StartCoroutine(returnToNormalPosition());
             }
         }
    }

    /// <summary>
    /// Starts the return even while locked, but the animation loop then makes no step while unlock
    /// is false.
    /// </summary>
    public void StartReturnToNormalPosition()
    {
        StartCoroutine(returnToNormalPosition());
    }
    #endregion

    #region Public methods

    public void Lock()
    {
        unlock = false;
    }

    public void UnLock()
    {
        unlock = true;
    }

    /// <returns>The final position that a widget should have to be correctly positioned in the box</returns>
    public Vector3 GetNormalPositionWithPositionAndScale(Vector3 position, Vector3 scale)
    {
        float newPositionX;
        // On each axis, an item no wider than the box is centred: the offset is simply center
        // minus position.
        if (scale.x - size.x <= 0)
        {
            // item is smaller so set to center
            newPositionX = (center.x - position.x);
        }
        else
        {
            float sign = Mathf.Sign(position.x - center.x);
            // For a wider item, the offset aligns its near edge with the box edge. For example,
            // size.x 4, scale.x 6, center.x 0 and position.x 3 give 1 * (2 + 3 - 3) = 2, negated
            // to -2. So x becomes 1 and the item spans -2 to 4, flush with the box's left edge at
            // -2.
            newPositionX = sign * ((Mathf.Abs(size.x / 2)) + Mathf.Abs((position.x - center.x)) - (scale.x / 2));
            // A sign flip means the item already covers the box on this side. For example,
            // position.x 0.5 gives 2 + 0.5 - 3 = -0.5, so the item stays put. Mathf.Sign returns 1
            // for zero, so an item at the center also gets an offset of 0.
            if (sign != Mathf.Sign(newPositionX))
            {
                newPositionX = 0;
            }
            newPositionX = -(newPositionX);
        }
        float newPositionY;
        if (scale.y - size.y <= 0)
        {
            newPositionY = (center.y - position.y);
        }
        else
        {
            float sign = Mathf.Sign(position.y - center.y);
            newPositionY = sign * (Mathf.Abs(size.y / 2) + Mathf.Abs((position.y - center.y)) - (scale.y / 2));
            // not perfect as when y > size so it may go over upper border when constraining
            if(sign != Mathf.Sign(newPositionY))
            {
                newPositionY = 0;
            }
            newPositionY = -(newPositionY);
        }
        // Z is never changed.
        Vector3 temp = position + new Vector3(newPositionX, newPositionY, 0);
        return temp;
    }
    #endregion

    #region Animation
    IEnumerator returnToNormalPosition()
    {
        float newPositionX;
        if (transform.localScale.x - size.x <= 0)
        {
            // item is smaller so set to center
            newPositionX = (center.x - transform.position.x);
        }
        else
        {
            float sign = Mathf.Sign(transform.position.x - center.x);
            newPositionX = sign * ((Mathf.Abs(size.x / 2)) + Mathf.Abs((transform.position.x - center.x)) - (transform.localScale.x / 2));
            if (sign != Mathf.Sign(newPositionX))
            {
                newPositionX = 0;
            }
            newPositionX = -(newPositionX);
        }
        float newPositionY;
        if (transform.localScale.y - size.y <= 0)
        {
            newPositionY = (center.y - transform.position.y);
        }
        else
        {
            float sign = Mathf.Sign(transform.position.y - center.y);
            newPositionY = sign * (Mathf.Abs(size.y / 2) + Mathf.Abs((transform.position.y - center.y)) - (transform.localScale.y / 2));
            // not perfect as when y > size so it may go over upper border when constraining
            if(sign != Mathf.Sign(newPositionY))
            {
                newPositionY = 0;
            }
            newPositionY = -(newPositionY);
        }

        float costant = 5f;
        // The offset is computed from world position and scale, but it is added to localPosition.
        Vector3 nowPosition = transform.localPosition, newPosition = nowPosition + new Vector3(newPositionX, newPositionY, 0);
        float oldTime = Time.time;
        // With costant 5, the fraction (Time.time - oldTime) * 5 reaches 1 after 0.2 seconds.
        // Steps are spaced by 0.01-second waits, and the loop also stops as soon as unlock turns
        // false.
        while ((Time.time - oldTime) * costant <= 1 && unlock)
        {
            transform.localPosition = Interpolate.Vector3Interpolation(new Interpolation(Interpolate.EaseOutCubic), nowPosition, newPosition, (Time.time - oldTime) * costant);
            yield return new WaitForSeconds(.01f);
        }
    }
    #endregion

    #region Gizmos
    void OnDrawGizmos()
    {
        // Drawn in the current gizmo color, since none is set here.
        Gizmos.DrawWireCube(center, size);
    }
    #endregion
}
