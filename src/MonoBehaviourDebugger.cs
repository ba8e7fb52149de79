/*
 * Builds an IMGUI panel of buttons that use reflection to invoke public methods declared on the
 * target MonoBehaviour. For each method, DrawGUI offers a call with default arguments, one call
 * per combination of enum values and defaults from GetParameterCombinations, and one call per
 * MonoBehaviourDebuggerMethodParameters attribute. Methods whose return type can hold an
 * enumerator are run as coroutines on the target. The component disables itself in Start, and
 * MonoBehaviourDebuggerGlobalGUI then uses its enabled flag to decide whether DrawGUI is drawn.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Reflection;
using System;
using System.Collections.Generic;

public class MonoBehaviourDebugger : MonoBehaviour {

	public MonoBehaviour target;

	public void Start(){
		enabled = false;
	}

	public void DrawGUI(){
		// Classes marked ExecuteInEditMode may also be invoked outside play mode.
		bool editor = target.GetType().GetCustomAttributes(typeof(ExecuteInEditMode),true).Length > 0;
		// DeclaredOnly skips inherited methods, so only members written on the target's own class
		// are listed.
		foreach(MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.DeclaredOnly)){
			MonoBehaviourDebuggerMethodParameters[] paramSets = m.GetCustomAttributes(typeof(MonoBehaviourDebuggerMethodParameters),true) as MonoBehaviourDebuggerMethodParameters[];

			GUI.color = Color.gray;

			if (paramSets.Length>0){
				GUILayout.BeginVertical(GUI.skin.box);
			}

			ParameterInfo[] paramInfo = m.GetParameters();
			// Builds a label such as "Void Jump(Single=2)", adding =value after each optional
			// parameter.
			string name = string.Format("{0} {1}({2})", m.ReturnType.Name, m.Name, string.Join(",",paramInfo.Select( p=>string.Format("{0}{1}", p.ParameterType.Name, p.RawDefaultValue!=DBNull.Value?string.Format("={0}",p.DefaultValue ?? "null"):string.Empty) ).ToArray()));
			
			// A green button calls the method with every default, and methods with no parameters
			// count as green. A red button is still drawn, but clicking it does nothing.
			bool defaults = paramInfo.All(p=>p.RawDefaultValue!=DBNull.Value); 
			GUI.color = defaults?Color.green:Color.red;
			// A method whose return type accepts an IEnumerator is started as a coroutine on the
			// target.
			if (m.ReturnType.IsAssignableFrom(typeof(IEnumerator))){
				if (GUILayout.Button(name) && defaults){
					if (Application.isPlaying||editor) {
						target.StartCoroutine(m.Invoke(target,paramInfo.Select(p=>p.DefaultValue).ToArray()) as IEnumerator);
					}
				}
			}
			else{
				if (GUILayout.Button(name) && defaults){
					if (Application.isPlaying||editor) {
						m.Invoke(target,paramInfo.Select(p=>p.DefaultValue).ToArray());
					}
				}

			}

			//enumerate parameters, trying
			if (!defaults){
				// Enum parameters can also be enumerated. For example, Move(Dir d, int n = 3) with
				// Dir values Up and Down gives buttons for (Up,3) and (Down,3).
				defaults = paramInfo.All(p=>p.RawDefaultValue!=DBNull.Value || p.ParameterType.IsEnum);
				if (defaults){
					GUI.color = Color.green;
					foreach(IEnumerable<object> parameterSet in GetParameterCombinations(paramInfo)){
						// Each argument longer than five characters is shown as its first five
						// characters plus "...".
						name = string.Format("{0} {1}({2})", m.ReturnType.Name, m.Name, string.Join(",",parameterSet.Select( o=>o.ToString().Length>5?string.Format("{0}...",o.ToString().Substring(0,5)):o.ToString() ).ToArray()));

						if (m.ReturnType.IsAssignableFrom(typeof(IEnumerator))){
							if (GUILayout.Button(name)){
								if (Application.isPlaying||editor) {
									target.StartCoroutine(m.Invoke(target,parameterSet.ToArray()) as IEnumerator);
								}
							}
						}
						else{
							if (GUILayout.Button(name)){
								if (Application.isPlaying||editor) {
									m.Invoke(target,parameterSet.ToArray());
								}
							}

						}
					}
				}
			}

			foreach(MonoBehaviourDebuggerMethodParameters paramSet in paramSets){
				name = string.Format("{0} {1}({2})", m.ReturnType.Name, m.Name, string.Join(",",paramSet.parameterSet.Select( o=>o.ToString().Length>5?string.Format("{0}...",o.ToString().Substring(0,5)):o.ToString() ).ToArray()));

				// An attribute set is usable only when its argument count equals the parameter
				// count, and it runs only in play mode.
				defaults = paramSet.parameterSet.Length==paramInfo.Length; 
				GUI.color = defaults?Color.green:Color.red;
				if (m.ReturnType.IsAssignableFrom(typeof(IEnumerator))){
					if (GUILayout.Button(name) && defaults && Application.isPlaying){
						target.StartCoroutine(m.Invoke(target,paramSet.parameterSet) as IEnumerator);
					}
				}
				else {
					if (GUILayout.Button(name) && defaults && Application.isPlaying){
						m.Invoke(target,paramSet.parameterSet);
					}
				}

			}

			if (paramSets.Length>0){
				GUILayout.EndVertical();
			}
		}

		// Resets the tint so that GUI drawn afterwards is not coloured.
		GUI.color = Color.white;
	}

	/// <summary>
	/// Recursive cartesian product. An empty list yields one empty set, an enum parameter pairs
	/// each of its values with every set for the rest, and a defaulted parameter prefixes its
	/// default. A parameter that is neither yields no sets.
	/// </summary>
	private IEnumerable<IEnumerable<object>> GetParameterCombinations(IEnumerable<ParameterInfo> remaining){
		ParameterInfo p = remaining.FirstOrDefault();
		if (p==null){
			yield return new object[0];
		} else if(p.ParameterType.IsEnum){
			foreach(object v in Enum.GetValues(p.ParameterType)){
				foreach(IEnumerable<object> vv in GetParameterCombinations(remaining.Skip(1))){
					yield return (new object[]{v}).Concat(vv);
				}
			}
		} else if(p.RawDefaultValue!=DBNull.Value){
			foreach(IEnumerable<object> vv in GetParameterCombinations(remaining.Skip(1))){
				yield return (new object[]{p.RawDefaultValue}).Concat(vv);
			}
		}
	}


}
