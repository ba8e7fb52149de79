using System;
using UnityEngine;

/// <summary>
/// MonoSingleton&lt;T&gt;.Instance reads this only when no T is found in the scene. A prefab
/// resource is tried first; otherwise the component is added to the AttachTo object or to a new
/// one.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class AutoInstantiateAttribute : Attribute
{
	/// <summary>
	/// Gets or sets the name of the GameObject to which the script will be attached.
	/// If not present, a new one with the same name as the script will be created
	/// </summary>
	public string AttachTo { get; set; }

	/// <summary>
	/// Gets or sets the name of the prefab resource the script will be attached.
	/// If not set, or not found, the script will be attached to a new game object
	/// </summary>
	public string FromPrefabResource { get; set; }

	/// <summary>
	/// Gets or sets the name of the GameObject that will be the parent of the GameObject to which the script will be attached.
	/// If not present, the new GameObject won't have a parent
	/// </summary>
	public string WithParent { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether this instance's object is cleared when new levels are loaded.
	/// </summary>
	/// <value>
	/// <c>true</c> if don't destroy on load; otherwise, <c>false</c>.
	/// </value>
	public bool DontDestroyOnLoad { get; set; }
}
