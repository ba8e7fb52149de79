using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets the form's submit button work only while every condition holds. Slot 0 mirrors the
/// privacy checkbox (CheckInformativa).
/// </summary>
public class CheckForms : MonoBehaviour {

	public ButtonBehaviour submitButton;
	public List<bool> otherConditions = new List<bool> { false };

	void Update () {
		if (submitButton == null)
			return;
		// A disabled ButtonBehaviour stops listening to touches, so the button cannot be clicked.
		bool ok = !otherConditions.Contains(false);
		if (submitButton.enabled != ok)
			submitButton.enabled = ok;
	}
}
