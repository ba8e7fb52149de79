/*
 * Awake stores the object's position in OriginalPosition, then replaces it with
 * Vector3Extentions.CorrectByScreenRatioFixedHeight at the 768:1024 reference ratio, 0.75.
 * Recalculate applies the same correction to a supplied position.
 */
using UnityEngine;

public class LayoutByRatio : MonoBehaviour {
	public static Vector2 refScreen = new Vector2(768F,1024F);
	public Vector3 OriginalPosition { get; set; }
	private float refRatio;
	
	
	void Awake () {
		OriginalPosition = gameObject.transform.position;
		refRatio = refScreen.x/refScreen.y;
		gameObject.transform.position = Vector3Extentions.CorrectByScreenRatioFixedHeight(gameObject.transform.position, refRatio);
	}
	
	public Vector3 Recalculate(Vector3 refScreenPosition) {
		gameObject.transform.position = Vector3Extentions.CorrectByScreenRatioFixedHeight(refScreenPosition, refRatio);
		return gameObject.transform.position;
	}
}
