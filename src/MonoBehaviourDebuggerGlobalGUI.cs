/*
 * Debug overlay that opens and closes with a button and then lists this object's transform
 * hierarchy. Each transform that has MonoBehaviourDebugger components on it or below gets a fold
 * button. The debuggers dictionary maps each transform to its folded state, and expanding a
 * transform shows a toggle for each of its debuggers plus that debugger's DrawGUI panel.
 */
using UnityEngine;
using System.Linq;

public class MonoBehaviourDebuggerGlobalGUI : MonoBehaviour {
	private bool debuggerOpen;
	private float indentation = 20f;
	Vector2 logscroll;
	Vector2 stackscroll;
	Vector2 scroll;
	private System.Collections.Generic.Dictionary<Transform,bool> debuggers = new System.Collections.Generic.Dictionary<Transform, bool>();
	
	void Start(){
		Refresh();
	}
	
	void Refresh(){
		// Rebuilds the map from the current children, keeping earlier fold states and starting new
		// transforms folded; transforms no longer present are dropped.
		debuggers = GetComponentsInChildren<Transform>().ToDictionary(t=>t,t=>{
			bool value= false;
			debuggers.TryGetValue(t,out value);
			return value;
		});
	}
	
	void OnGUI(){
		if (GUILayout.Button(string.Format("DEBUG {0}",debuggerOpen?"ON":"OFF"))){
			debuggerOpen = !debuggerOpen;
			if (debuggerOpen) Refresh();
		}
		
		if (debuggerOpen){
			if (GUILayout.Button("System.GC.Collect()")){
				System.GC.Collect();
			}
			
			if (GUILayout.Button("Resources.UnloadUnusedAssets()")){
				Resources.UnloadUnusedAssets();
			}
			
			scroll = GUILayout.BeginScrollView(scroll);
			DrawGUIRecursively(transform);
			GUILayout.EndScrollView();
		}
	}

	void DrawGUIRecursively(Transform t){
		// Counts debuggers on t and all its descendants, so parents of nested debuggers get a
		// button too.
		int count = t.GetComponentsInChildren<MonoBehaviourDebugger>().Length;
		if (count > 0){
			if (GUILayout.Button(string.Format("{0} ({1})", t.name, count))){
				// The indexer needs t as a key, which Refresh supplies for transforms present when
				// the overlay was last opened.
				debuggers[t] = !debuggers[t];
			}
		}
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(indentation);
		GUILayout.BeginVertical();
		MonoBehaviourDebugger[] debuggerComponents = t.GetComponents<MonoBehaviourDebugger>();
		bool debuggersOpen = false;

		if (debuggers.TryGetValue(t,out debuggersOpen) && debuggersOpen){

			foreach(MonoBehaviourDebugger md in debuggerComponents){
				if (GUILayout.Button(md.target.GetType().Name)){
					md.enabled = !md.enabled;
				}
				
				if (md.enabled){
					if (GUILayout.Button("DESTROY")){
						// Removes the debugger's whole GameObject, not just the component.
						Destroy(md.gameObject);
						System.GC.Collect();
					}
					
					GUILayout.BeginVertical(GUI.skin.box);
					md.DrawGUI();
					GUILayout.EndVertical();
				}
			}
			
			
			// Children are drawn only while t is expanded, and each level is indented by a further
			// indentation pixels.
			foreach(Transform child in t){
				DrawGUIRecursively(child);
			}
		}

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
	}
}
