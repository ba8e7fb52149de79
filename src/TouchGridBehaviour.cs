/*
 * Splits this object's BoxCollider face into a rows by columns grid and reports which cell a
 * single finger is on. Each touch is projected onto the object's depth plane, taken into local
 * space, normalized across the box and floored into a cell. Began, a cell change while pressed,
 * and release raise TouchBegin, TouchMove and TouchEnd with the current cell.
 */
using UnityEngine;

[RequireComponent(typeof(TouchableBehavior), typeof(BoxCollider))]
public class TouchGridBehaviour : MonoBehaviour 
{
    public Camera cameraReference;
	public int rows;
	public int columns;
	/// <summary>
	/// When false, a finger that slides onto the object while already down starts a press on its
	/// first move.
	/// </summary>
	public bool isOnlyPressOn;
	
	private bool pressed;
	private int currentX;
	private int currentY;
	
	/// <summary>
	/// Unity calls Reset only in the editor; at run time the camera is not looked up.
	/// </summary>
	void Reset()
	{
		cameraReference = Camera.main;
	}

	void OnEnable()
	{
        GetComponent<TouchableBehavior>().OneFingerEvent += OneFingerFunction;
	}
	
	void OnDisable()
	{
        GetComponent<TouchableBehavior>().OneFingerEvent -= OneFingerFunction;
	}
	
	void OneFingerFunction(TouchSample[] touches)
	{
		BoxCollider box = collider as BoxCollider;
        Vector3 worldPos = transform.InverseTransformPoint(cameraReference.ScreenToWorldPoint(new Vector3(touches[0].position.x, touches[0].position.y, Vector3.Dot(transform.position - cameraReference.transform.position, cameraReference.transform.forward))));
		// Normalizes to 0..1 across the box from its minimum corner; z is dropped.
		Vector3 pos = Vector3.Scale(worldPos - box.center, new Vector3(1/box.size.x, 1/box.size.y)) + new Vector3(0.5f,0.5f);
		
		// Floors and then clamps, so touches outside the box map to edge cells; with 4 columns, x
		// 0.6 gives cell 2 and x 1.2 gives 4, clamped to 3.
		int newX = Mathf.Clamp(Mathf.FloorToInt(columns * pos.x), 0, columns - 1);
        int newY = Mathf.Clamp(Mathf.FloorToInt(rows * pos.y), 0, rows - 1);
		
		switch(touches[0].phase)
		{
			case TouchPhase.Began:
				{
					pressed = true;
					currentX = newX;
                    currentY = newY;
					SendAction(TouchBegin);
					break;
				}
			case TouchPhase.Moved:
				{
					if(pressed)
					{
                        // A move inside the same cell raises nothing.
                        if (currentX != newX || currentY != newY)
						{
							currentX = newX;
                            currentY = newY;
							SendAction(TouchMove);
						}
					}
					else if(!isOnlyPressOn)
					{
						goto case TouchPhase.Began;
					}
					break;
				}
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				{
					if(pressed)
					{
						pressed = false;
						SendAction(TouchEnd);
					}
					break;
				}
		}
	}
	
	void OnDrawGizmos()
	{
		if(pressed)
		{
			BoxCollider box = collider as BoxCollider;
            // The cell is placed and sized in the box's local space, then taken to world space.
            Vector3 topLeft = box.center - (box.size / 2);
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(transform.TransformPoint(topLeft + new Vector3((currentX + 0.5f) * box.size.x/columns , (currentY + 0.5f) * box.size.y/rows))
                , Vector3.Scale(new Vector3(box.size.x / columns, box.size.y / rows), transform.lossyScale));
		}
	}
	
	public delegate void TouchGridAction(TouchGridBehaviour touchGridBehaviour, int x, int y);
    public event TouchGridAction TouchBegin;
    public event TouchGridAction TouchMove;
    public event TouchGridAction TouchEnd;
    void SendAction(TouchGridAction action)
    {
        if (action != null)
        {
            action(this, currentX, currentY);
        }
    }
}
