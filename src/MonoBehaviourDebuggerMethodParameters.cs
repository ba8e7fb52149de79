using System;
using System.Linq;

/// <summary>
/// Add this attribute to one or more methods in monobehaviours to test them from the inspector when in play mode.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class MonoBehaviourDebuggerMethodParameters : Attribute {
	/// <summary>
	/// Each attribute is one argument list. It must match the method's parameters in order and
	/// count to be callable.
	/// </summary>
	public MonoBehaviourDebuggerMethodParameters(params object[] inputParameters){
		parameterSet = inputParameters;
	}
	
	public object[] parameterSet {get;private set;}
}
