/*
 * A sticky header moved by ListTitleManager. Follow appends it to the manager's ancoratiInAlto
 * list and sets the previous last entry's next to point at it.
 */
using UnityEngine;
public class FollowGameObject : MonoBehaviour {
	
	public GameObject toFollow;
	public bool autoMaxY;
	public float inspectorMaxY;
	public float offset;
	private float _maxY;
	
	public FollowGameObject next;
	public float maxY {
		// The cap rises with the next header, so that header pushes this one up. With _maxY 400
		// and next at y 380, the cap is 425.
		get { return next == null ? _maxY : Mathf.Max (_maxY, next.transform.position.y + 45); } 
		set { _maxY = value; }
	}
	public ListTitleManager ltm;
	
	// Use this for initialization
	void Start () {
		if(autoMaxY)
			maxY = inspectorMaxY;
	}
	public void Follow(){
		if(ltm.ancoratiInAlto.Count > 0)
			ltm.ancoratiInAlto[ltm.ancoratiInAlto.Count-1].next = this;
		ltm.ancoratiInAlto.Add(this);
	}
	
	void OnDestroy()
	{
		// This stops the coroutines of every header in the manager, not only this one.
		ltm.StopAllCoroutines();
	}
}
