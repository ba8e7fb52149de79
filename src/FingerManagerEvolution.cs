/*
 * Turns raw touch, mouse and Escape-key input into per-object touch lists for TouchableBehavior
 * components. Each frame Update reads samples from GetInputTouches and raycasts from the camera to
 * find the nearest TouchableBehavior for each active group. It records which object each finger is
 * bound to in fingers. Samples are collected per object in touchMapping, passed to that object's
 * DispatchTouches, and then ended or canceled ones are pruned. SetEnable and ClearTouch cancel
 * every tracked finger and reset this shared state when input is turned off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FingerManagerEvolution : MonoBehaviour {
	public Camera cam;
	public bool mouseEmulation;
	public bool autoSetMouseEmulation;
	public bool multiTouch = true;
	/// <summary>
	/// Last mouse position seen while the button is held; comparing against it picks Stationary or
	/// Moved for the emulated finger.
	/// </summary>
	Vector3 oldMousePosition = new Vector3(-1, -1, -1);
	
	/// <summary>
	/// grupos que este finger manager está procesando
	/// </summary>
	public List<string> ActiveGroups = new List<string>(){"Default"};
	
	public bool enabledTouch = true;
	/// <summary>
	/// True while the emulated mouse finger is down, so the first pressed frame yields Began and
	/// the release frame yields Ended.
	/// </summary>
	bool mousePress;
	public LayerMask cullingMask = -1;
	
	/// <summary>
	/// Binds one touch to one active group, with the object that group's nearest hit currently
	/// gives it, or null when nothing matched.
	/// </summary>
	class Finger{
		public string groupReference;
		public TouchSample touch;
		public GameObject colliderObject;
	}
	
	/// <summary>
	/// Editor reset: uses the Camera on this object, falling back to Camera.main.
	/// </summary>
	void Reset(){
		cam = camera;
		if(!cam)
			cam = Camera.main;
	}
	/// <summary>
	/// With autoSetMouseEmulation set, mouse emulation is forced off at startup so real touch input
	/// is read.
	/// </summary>
	void Awake(){
		if(autoSetMouseEmulation)
			mouseEmulation = false;
	}
	
	/// <summary>
	/// Per object, the latest sample of each finger touching it; the list length is the finger
	/// count that object's DispatchTouches sees.
	/// </summary>
	Dictionary<GameObject, List<TouchSample>> touchMapping = new Dictionary<GameObject, List<TouchSample>>();
	
	List<TouchSample> toBeRemoved = new List<TouchSample>();
	List<GameObject> objToBeRemoved = new List<GameObject>();
	
	/// <summary>
	/// Keeps at most one sample per fingerId by replacing an existing entry, so finger 3 updated
	/// twice in a frame leaves one sample. It subscribes to Destroyed only when the object's entry
	/// is first created.
	/// </summary>
	void AddToMapping(GameObject go, TouchSample t){
		
		if(!touchMapping.ContainsKey(go)){
			touchMapping[go] = new List<TouchSample>();
			go.GetComponent<TouchableBehavior>().Destroyed += RemoveDestroyed;
		}
		
		int idxExist = -1;
		for(int i=0;i<touchMapping[go].Count;i++){
			if(touchMapping[go][i].fingerId == t.fingerId){
				idxExist = i;break;
			}
		}
		
		if(idxExist != -1){
			touchMapping[go][idxExist] = t;
			
		}else{
			touchMapping[go].Add( t );
		}
	}
	
	/// <summary>
	/// Raised from TouchableBehavior.OnDestroy; drops the destroyed object so it is not dispatched
	/// to again.
	/// </summary>
	void RemoveDestroyed(GameObject go){
		go.GetComponent<TouchableBehavior>().Destroyed -= RemoveDestroyed;
		touchMapping.Remove(go);
	}
	
	/// <summary>
	/// Runs after dispatch, so Ended and Canceled samples are delivered once and then dropped;
	/// objects left with no samples are removed and unsubscribed. Removals are collected first
	/// because the dictionary cannot change while it is being enumerated.
	/// </summary>
	void RemoveToMappingCanceledOrEnded(){
	if(enabledTouch && touchMapping.Count > 0){
		objToBeRemoved.Clear();
			foreach(var kv in touchMapping){
				toBeRemoved.Clear();
				foreach(var touch in kv.Value){
					if(touch.phase == TouchPhase.Ended ||touch.phase == TouchPhase.Canceled)
						toBeRemoved.Add( touch );
				}
				if(toBeRemoved.Count > 0)
					foreach(var r in toBeRemoved){
						touchMapping[kv.Key].Remove( r );
					}
				if(touchMapping[kv.Key].Count == 0){
					objToBeRemoved.Add(kv.Key);
				}
			}
			foreach(var o in objToBeRemoved){
				touchMapping.Remove(o);				
				o.GetComponent<TouchableBehavior>().Destroyed -= RemoveDestroyed;
			}
		}
	} 
	
	/// <summary>
	/// Keeps hits whose collider has a TouchableBehavior in the given group, in their original
	/// order.
	/// </summary>
	RaycastHit[] SelectWithActiveGroup(RaycastHit[] hits, string activeGroup){
		var selected = new List<RaycastHit>();
		foreach(var hit in hits){
			var tb = hit.collider.gameObject.GetComponent<TouchableBehavior>();
			if(tb != null && tb.InputGroup == activeGroup)
				selected.Add( hit );
		}
		return selected.ToArray();
	}
	
	/// <summary>
	/// Selection sort in place: each pass swaps the nearest remaining hit into position i, so the
	/// passed array itself ends up in ascending distance.
	/// </summary>
	RaycastHit[] OrderByDistance(RaycastHit[] hits){
		for(int i=0;i<hits.Length;i++){
			int nearest = i;
			for(int j=i+1;j<hits.Length;j++){
				if(hits[j].distance < hits[nearest].distance)
					nearest = j;
			}
			var swap = hits[i];
			hits[i] = hits[nearest];
			hits[nearest] = swap;
		}
		return hits;
	}
	
	/// <summary>
	/// fingers holds one entry per touch and active group; touches is reused as the output buffer
	/// of GetInputTouches.
	/// </summary>
	List<Finger> fingers = new List<Finger>();
	List<TouchSample> touches = new List<TouchSample>();
	
	/// <summary>
	/// Obtem o input e atualiza o touch mapping MANAGER
	/// </summary>
	public void Update (){
		// Nothing is read or dispatched while disabled, while the camera is disabled, or when its
		// orthographic size is zero.
		if(!enabledTouch || !cam.enabled || cam.orthographicSize == 0)
			return;
		
			foreach(TouchSample evt in GetInputTouches()){
				switch (evt.phase){
				case TouchPhase.Began:
					
					// A Began outside the camera's viewport creates no Finger, so that touch's
					// later Moved and Ended samples find no binding.
					if(cam.pixelRect.Contains(evt.position)){
						Ray r = cam.ScreenPointToRay(evt.position);
						var hits = Physics.RaycastAll(r, cam.farClipPlane,cullingMask);
						// Each active group gets its own Finger, so one touch can drive the
						// nearest object of several groups at once.
						foreach(var activeGroup in ActiveGroups){							
							var tmp = hits
								.Select(h=>new {Hit=h, TB=h.collider.GetComponent<TouchableBehavior>()})
								.Where(h=>h.TB!=null && h.TB.InputGroup==activeGroup)
								.OrderBy(h=>h.Hit.distance)
								.Select(h=>h.Hit)
								.Take(1).ToArray();
							
								if(tmp.Length > 0)
		 							AddToMapping(tmp[0].collider.gameObject, evt);
								
							// A Finger is recorded even with no hit, so a touch that starts on
							// empty space can later enter an object.
							fingers.Add( new Finger(){touch=evt, groupReference=activeGroup, colliderObject=tmp.Length>0?tmp[0].collider.gameObject:null} );
						}
						
						
						
					}
					break;
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					Ray moveRay = cam.ScreenPointToRay(evt.position);
					var moveHits = Physics.RaycastAll(moveRay, cam.farClipPlane,cullingMask);
					foreach(var f in fingers.Where(f=>f.touch.fingerId == evt.fingerId)){					
					
						var tmp = moveHits
								.Select(h=>new {Hit=h, TB=h.collider.GetComponent<TouchableBehavior>()})
								.Where(h=>h.TB!=null && h.TB.InputGroup==f.groupReference)
								.OrderBy(h=>h.Hit.distance)
								.Select(h=>h.Hit)
								.Take(1).ToArray();
					
					
						if(cam.pixelRect.Contains(evt.position) && tmp.Length != 0 && tmp[0].collider.gameObject == f.colliderObject ){ 
							GameObject go = tmp[0].collider.gameObject;						
							AddToMapping(go, evt);
							
						}else{
							//tem que ver apenas o MEU hit, o dos outros não interessa
							if(f.colliderObject != null){
							// The touch left its object, so that object gets a Canceled copy. The
							// new object, if any, then receives the plain Moved or Stationary
							// sample, not a Began.
							var e = evt;e.phase = TouchPhase.Canceled;
							AddToMapping(f.colliderObject, e);
							}
						
							f.colliderObject = null;
							
							if(tmp.Length != 0){
								f.colliderObject = tmp[0].collider.gameObject;
								
								GameObject go1 = tmp[0].collider.gameObject;						
								AddToMapping(go1, evt);
							}
						}
					}
					break;
				case TouchPhase.Canceled:				
				case TouchPhase.Ended:
					
					// ToList snapshots the matches because fingers is modified inside the loop.
					foreach(var f in fingers.Where(f=>f.touch.fingerId == evt.fingerId).ToList() ){
						//mandar cancelar pra o que tiver ele dentro, seja lá quem for, mesmo q seja um bagulho que tá fora inicialmente
						if(f.colliderObject)
							AddToMapping(f.colliderObject, evt);
						fingers.Remove( f );
					}
					break;
				}
			}
					
		
			// Each object is dispatched once per frame with all of its fingers, before the prune
			// below removes finished samples.
			foreach(var tmp in touchMapping.Where(kv=>kv.Value.Count>0) ){
				var tb = tmp.Key.GetComponent<TouchableBehavior>();
				tb.DispatchTouches( tmp.Value.ToArray() );
			}
		
		RemoveToMappingCanceledOrEnded();	
	}
	
	/// <summary>
	/// Methodo de checagem geral para verificar se exite algum touch sendo processado por este finger manager
	/// O filtro de exclusao serve para ignorar objetos que tem prioridade mais baixa que outros
	/// </summary>
	public GameObject AnyPendingTouches( params GameObject[] filter){
		// Returns the first object still holding samples that is not in filter, or null.
		if(touchMapping.Count == 0)
			return null;
		foreach(var kv in touchMapping){
			if(kv.Value.Count > 0 && !filter.Contains(kv.Key))
				return kv.Key;
		}
		return null;
	}
	
	/// <summary>
	/// Obtem os input do device, desde touch e mouse
	/// </summary>
	List<TouchSample> GetInputTouches(){
		touches.Clear();
		bool escapeDown = Input.GetKeyDown(KeyCode.Escape),
			escapeUp = Input.GetKeyUp(KeyCode.Escape);
		// On Escape down or up, each escape-key TouchableBehavior in an active group gets a
		// synthetic touch with fingerId 999 at its BoxCollider center on screen: Began on down,
		// Ended on up. This happens only if that object is the nearest hit of its group at that
		// point.
		if(escapeDown || escapeUp){
			var objs = FindObjectsOfType(typeof(TouchableBehavior)).Cast<TouchableBehavior>().Where(m => m.isEscapeKey && ActiveGroups.Contains(m.InputGroup));
			
			foreach(var obj in objs){
				Vector3 pos = cam.WorldToScreenPoint(obj.transform.position + obj.GetComponent<BoxCollider>().center);
				Ray r = cam.ScreenPointToRay(pos);
				var hits = Physics.RaycastAll(r, cam.farClipPlane,cullingMask);

				var tmp = hits
						.Select(h=>new {Hit=h, TB=h.collider.GetComponent<TouchableBehavior>()})
						.Where(h=>h.TB!=null && h.TB.InputGroup==obj.InputGroup)
						.OrderBy(h=>h.Hit.distance)
						.Select(h=>h.Hit)
						.Take(1).ToArray();
				
				if(tmp.Length > 0 && tmp[0].collider.gameObject == obj.gameObject){				
					touches.Add(new TouchSample(999, pos, escapeDown ? TouchPhase.Began : TouchPhase.Ended ));
				}
			}
			// Without multi-touch, Escape samples replace the frame's mouse or touch input.
			if(touches.Count > 0 && !multiTouch){
				return touches;
			}
		}
		
		// The emulated finger uses fingerId 1: Began on the first pressed frame, Stationary while
		// the position is unchanged, Moved otherwise, and Ended on the first frame after release.
		if(mouseEmulation){
			if(Input.GetMouseButton(0)){
				TouchSample t;
				if(!mousePress){
						oldMousePosition = Input.mousePosition;
						mousePress = true;
						t = new TouchSample(1, Input.mousePosition, TouchPhase.Began);
				}else if(oldMousePosition == Input.mousePosition ){
						t = new TouchSample(1, Input.mousePosition, TouchPhase.Stationary);
				}else{
						t = new TouchSample(1, Input.mousePosition, TouchPhase.Moved);
					oldMousePosition = Input.mousePosition;
				}
				touches.Add( t );
				
			}else if(mousePress){
				TouchSample t = new TouchSample(1, Input.mousePosition, TouchPhase.Ended );
				mousePress = false;
				touches.Add( t );
			}
		}else {
				// Without multi-touch only the first touch is taken, so 3 touches become 1; each
				// Touch converts through TouchSample's implicit operator.
				int len = multiTouch ? Input.touches.Length : Mathf.Min(1, Input.touches.Length);
				int i=0;
				while(i < len){
					touches.Add(Input.touches[i++]);
				}
		}
		
		return touches;

	}
	
	/// <summary>
	/// Enable or disable this fingermanager
	/// </summary>
	/// <param name='valueSet'>
	/// Value set.
	/// </param>
	/// <param name='done'>
	/// Done callback.
	/// </param>
	public void SetEnable(bool valueSet, System.Action done = null){
		// Turning off an enabled manager sets enabledTouch at once so Update stops, and ClearTouch
		// calls done after cleanup on a later frame. Every other case calls done right away.
		if(enabledTouch && !valueSet){
			StartCoroutine(ClearTouch(done));
			enabledTouch = valueSet;
		}else{
			enabledTouch = valueSet;
			if(done != null)
				done();
		}
	}
	
	/// <summary>
	/// Waits one frame, then queues a Canceled sample for each bound finger. It dispatches every
	/// object's list a last time and unsubscribes from Destroyed, then replaces both collections
	/// with empty ones. done runs in finally, so it is called even if the cleanup throws.
	/// </summary>
	public IEnumerator ClearTouch(System.Action done = null){
		try{
			yield return null;
		//we need to fake some fingers
		//clear created objects
		foreach(var f in fingers){
			var fakeCancel = f.touch;
			fakeCancel.phase = TouchPhase.Canceled;
			if(f.colliderObject != null)
				AddToMapping(f.colliderObject, fakeCancel);
		}
		// The objects get their cancels before the mapping is dropped, and let go of it.
		foreach(var kv in touchMapping.ToList()){
			var tb = kv.Key.GetComponent<TouchableBehavior>();
			tb.DispatchTouches( kv.Value.ToArray() );
			tb.Destroyed -= RemoveDestroyed;
		}
		fingers = new List<Finger>();
		touchMapping = new Dictionary<GameObject, List<TouchSample>>();
		}finally{
			if(done != null)
				done();
		}
	}
}
