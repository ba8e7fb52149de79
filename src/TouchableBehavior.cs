/*
 * Receives per-frame touch lists from a finger manager and forwards them to the handler registered
 * for the matching finger count. When a larger count takes over, the previous handler gets its
 * last touches canceled. OnDestroy raises Destroyed so managers drop the object from their
 * mapping.
 */
using UnityEngine;

public class TouchableBehavior : MonoBehaviour {
	internal delegate void TouchAction(TouchSample[] touchSamples);
	internal event TouchAction OneFingerEvent;
	internal event TouchAction TwoFingersEvent;
	internal event TouchAction ThreeFingersEvent;
	internal event TouchAction FourFingersEvent;
	internal event TouchAction FiveFingersEvent;
	internal event TouchAction SixFingersEvent;
	internal event TouchAction SevenFingersEvent;
	internal event TouchAction EightFingersEvent;
	internal event TouchAction NineFingersEvent;
	internal event TouchAction TenFingersEvent;
	
	/// <summary>
	/// Compared with the manager's active groups when choosing hits; only objects in an active
	/// group receive touches.
	/// </summary>
	public string InputGroup = "Default";
	
	public event System.Action<GameObject> Destroyed;
	
	/// <summary>
	/// Previous array and handler, kept so cancels can be sent when a handler for a different
	/// finger count takes over.
	/// </summary>
	TouchSample [] lastTouches;
	TouchAction lastAction;
	/// <summary>
	/// Dispatch touches for delegates registered to this instance
	/// </summary>	
	internal void DispatchTouches(TouchSample[] touches){
		// A disabled component ignores the call and leaves lastAction and lastTouches unchanged.
		if(!enabled)
			return;
		TouchAction action = null ;
		// Starts at the case equal to the touch count and falls through to lower counts until one
		// has subscribers. For example, 3 touches with only One and Two subscribed go to
		// TwoFingersEvent. Counts of 0 or above 10 choose no handler.
		switch(touches.Length){
		case 10:
			if(TenFingersEvent != null)
			{action = TenFingersEvent;break;}
			goto case 9;
		case 9:
			if(NineFingersEvent != null)
			{action = NineFingersEvent;break;}
			goto case 8;
		case 8:	
			if(EightFingersEvent != null )
			{action = EightFingersEvent;break;}
			goto case 7;
		case 7:
			if(SevenFingersEvent != null )
			{action = SevenFingersEvent;break;}
			goto case 6;
		case 6:
			if(SixFingersEvent != null)
			{action = SixFingersEvent;break;}
			goto case 5;
		case 5:
			if(FiveFingersEvent != null)
			{action = FiveFingersEvent;break;}
			goto case 4;
		case 4:
			if(FourFingersEvent != null) 
			{action = FourFingersEvent;break;}
			goto case 3;
		case 3:
			if(ThreeFingersEvent != null)
			{action = ThreeFingersEvent;break;}
			goto case 2;
		case 2:
			if(TwoFingersEvent !=null)
			{action = TwoFingersEvent;break;}
			goto case 1;
		case 1:
			if(OneFingerEvent !=null)
			{action = OneFingerEvent;break;}
			break;
		}
		
		
		// Fires only when the handler changed and the count grew, e.g. from 1 finger to 2 with
		// TwoFingersEvent subscribed; the old handler then receives its last touches marked
		// Canceled. lastTouches is set whenever lastAction is, so it is non-null here.
		if(lastAction != null && lastAction != action &&  lastTouches.Length < touches.Length){
			lastAction(CancelTouches(lastTouches));
		}
		lastAction = action;
		lastTouches = touches;
		if(action != null){
			// Handler exceptions are logged with this object as context and do not escape to the
			// manager's dispatch loop.
			try{
			action(touches);
			}catch(System.Exception exception){Debug.LogException(exception, this);}
		}
	}
	
	public bool isEscapeKey;
	void PrintDebug(TouchSample[] touches){
		var s = new System.Text.StringBuilder();
		s.Append("Touches for: " + name+ ": \n");
		foreach(var t in touches){
			s.Append(t.fingerId + "->" + t.phase + "  ");
		}
		Debug.Log(s);
	}
	
	/// <summary>
	/// Changes the phase in the given array itself and returns that same array.
	/// </summary>
	TouchSample[] CancelTouches(TouchSample[] touches){
		for(int i=0;i<touches.Length;i++){
			touches[i].phase = TouchPhase.Canceled;
		}
		return touches;
	}
	void OnDestroy(){
		if(Destroyed != null)
			Destroyed(gameObject);
	}
}

/// <summary>
/// Value type holding the fields the managers read from a touch; Unity's Touch converts to it
/// implicitly.
/// </summary>
public struct TouchSample {
        public int fingerId;
        //
        // Summary:
        //     The position of the touch on the screen measured in pixels from the bottom-left
        //     corner. Read only.
        public Vector2 position;
        //
        // Summary:
        //     Describes the phase of the touch. Read Only.
        public TouchPhase phase;

        public TouchSample(int fingerId, Vector2 position, TouchPhase phase){
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
        }
		
        /// <summary>
        /// implicit Cast of TouchSample
        /// </summary>
        /// <param name="t">Unity3D Touch struct</param>
		public static implicit operator TouchSample(Touch t){
			return new TouchSample(t.fingerId, t.position, t.phase);
		}
}
