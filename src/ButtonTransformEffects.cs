using UnityEngine;

/// <summary>
/// Shrinks the button while it is pressed and brings it back to its rest scale on release.
/// </summary>
public class ButtonTransformEffects : MonoBehaviour {

	public float pressedScale = 0.9f;

	private Vector3 restScale;
	private ButtonBehaviour bb;

	void Awake () {
		restScale = transform.localScale;
	}

	void OnEnable () {
		bb = GetComponent<ButtonBehaviour>();
		if (bb != null) {
			bb.PressButtonEvent += OnPress;
			bb.ReleaseButtonEvent += OnRelease;
		}
	}

	void OnDisable () {
		if (bb != null) {
			bb.PressButtonEvent -= OnPress;
			bb.ReleaseButtonEvent -= OnRelease;
		}
	}

	/// <summary>
	/// Called after the button's scale was animated, so release returns to the new scale.
	/// </summary>
	public void Setup (Vector3 restScale) {
		this.restScale = restScale;
	}

	void OnPress (ButtonBehaviour button, TouchSample touch) {
		transform.localScale = restScale * pressedScale;
	}

	void OnRelease (ButtonBehaviour button, TouchSample touch) {
		transform.localScale = restScale;
	}
}
