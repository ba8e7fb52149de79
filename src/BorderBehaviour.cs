/*
 * Pins an object to the left or right edge of an orthographic camera's view, once, in Awake. Half
 * the view width comes from orthographicSize and the screen aspect. When renderBound is set, the
 * object is pulled inward by that renderer's half-width so it stays fully on screen. The result is
 * stored in correctPosition and applied only when autoMove is set.
 */
using UnityEngine;
public class BorderBehaviour : MonoBehaviour {
	public Vector3 offset;
	public bool isLeft;
	public bool isRight;
	
	public Renderer renderBound;
	public Vector3 correctPosition;
	
	public Camera myCamera;
    public bool autoMove = true;
	// Use this for initialization
	void Awake () {
		if(myCamera == null)
		  myCamera = Camera.main;
		
		var halfHeight = myCamera.orthographicSize;
		// Example: orthographicSize 5 on a 1920x1080 screen gives halfWidth 5*1920/1080 ≈ 8.89
		// world units.
		var halfWidth = halfHeight * Screen.width / Screen.height;
		
		if(renderBound != null)
		{
			if(isLeft)
			{
				correctPosition = new Vector3(renderBound.bounds.extents.x - halfWidth,
				                              transform.position.y,
				                              transform.position.z) + offset;
			}
			// If both flags are set, the right-edge position wins because it is assigned last;
			// with neither set, correctPosition keeps its serialized value.
			if(isRight)
			{
				correctPosition = new Vector3(-renderBound.bounds.extents.x + halfWidth,
				                              transform.position.y,
				                              transform.position.z) + offset;
			}
		}else{
			if(isLeft)
			{
				correctPosition = new Vector3(-halfWidth,
				                              transform.position.y,
				                              transform.position.z) + offset;
			}
			if(isRight)
			{
				correctPosition = new Vector3(halfWidth,
				                              transform.position.y,
				                              transform.position.z) + offset;
			}
		}

	    if (autoMove) {
	        transform.position = correctPosition;
	    }
	}
}
