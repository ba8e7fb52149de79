/*
 * Flips an accepted flag on each click of the attached ButtonBehaviour, copies it into
 * cf.otherConditions[0] when cf is set, and shows v at full scale or hides it at zero scale.
 */
using UnityEngine;

public class CheckInformativa : MonoBehaviour
{
	private ButtonBehaviour bb;

	private bool _accepted;

	public CheckForms cf;
	public GameObject v;

	public bool accepted 
	{
		set 
	    { 
			_accepted = value;
			if(cf!=null)
			  cf.otherConditions[0] = value;
			if(value)
				v.transform.localScale = Vector3.one;
			else
				v.transform.localScale = Vector3.zero;
	    }
		
		get 
	    { 
			return _accepted;
		}
	}

	public static CheckInformativa instance;

	void Start()
	{
		instance = this;
		bb = GetComponent<ButtonBehaviour>();
		bb.ClickButtonEvent += (arg1, arg2) => {
						accepted = !accepted;			
				};
	}
}
