using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FingerManagerPrecedence : MonoBehaviour {
	/// <summary>
	/// List of finger manager. The index increases the precedence.
	/// </summary>
	public List<FingerManagerEvolution> fingerManagerPrecedence = new List<FingerManagerEvolution>();
	public HashSet<FingerManagerEvolution> ignoredFingerManagers = new HashSet<FingerManagerEvolution>();
	
	/// <summary>
	/// objects with this component, will be ignored if is on top of a component, that has another component with precedence
	/// </summary>
	public GameObject[] nonBlockingFilter; 
	
	/// <summary>
	/// Each manager's own Update is switched off so it runs only from here, once per frame, in list
	/// order.
	/// </summary>
	void Start(){
	fingerManagerPrecedence.ForEach(fme=>{
		if(fme != null)
		{
			fme.enabled = false;
			fme.mouseEmulation = false;
		}
	});
		
	}
	
	void Update () {
		
		
		// Earlier entries win. The first manager holding a touch on an object outside
		// nonBlockingFilter stops the loop, and later managers are not updated that frame.
		foreach(var fme in fingerManagerPrecedence){
			if(fme == null || !fme.cam.enabled || ignoredFingerManagers.Contains(fme))
				continue;
		
			currentFingerManager = fme;
			fme.Update();
			currentObject = fme.AnyPendingTouches(nonBlockingFilter);

			if(currentObject != null){
				// lastObject keeps the latest winner even after currentObject goes back to null.
				lastObject = currentObject;
				break;
			}

			currentFingerManager = null;
			currentObject = null;
		}
		
	}
	
	public FingerManagerEvolution currentFingerManager;
	public GameObject currentObject;
	public GameObject lastObject;
	
}
