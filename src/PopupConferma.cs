/*
 * Builds modal alert popups from prefabs under Resources and gives them a body text.
 * initAlertPopup loads one of two prefabs, parents it and offsets it along z. The
 * initAcknowledgeAlert overloads build on initAlertPopup and can make the si button play a sound,
 * run an optional callback and destroy the popup. The static iAmActive flag follows the popup's
 * Start and OnDestroy.
 */
using UnityEngine;
using System;

public class PopupConferma : MonoBehaviour 
{
	public ButtonBehaviour si;
	public ButtonBehaviour no;
	public GameObject corpo;
	public tk2dTextMesh text;

	public enum PopupType {ACKNOWLEDGE_ALERT, CONFIRM_ALERT};
	/// <summary>
	/// Set true in Start and false in OnDestroy, so it reflects the most recent popup to start or
	/// be destroyed.
	/// </summary>
	public static bool iAmActive = false;

	void Start()
	{
		iAmActive = true;
	}

	void OnDestroy()
	{
		iAmActive = false;
	}

	public string Text
	{
		// Commit is needed after changing tk2dTextMesh.text for the new string to be shown.
		set 
		{	
			text.text = value; 
			text.Commit();
		}
		get
		{
			return text.text;
		}
	}

	/// <summary>
	/// Any pType other than CONFIRM_ALERT loads the acknowledge prefab; the default zForward of 100
	/// gives localPosition (0, 0, -100).
	/// </summary>
	public static PopupConferma initAlertPopup(Transform popupParent, PopupType pType = PopupType.CONFIRM_ALERT, float zForward = 100)
	{	
		string prefabPath = (pType == PopupType.CONFIRM_ALERT) ? "Prefab/Refs/Shared/PopupConfermaCodyStyle" : "Prefab/Refs/Shared/AcknowledgeAlert";
		GameObject PopupGO = Instantiate(Resources.Load (prefabPath)) as GameObject;
		PopupGO.transform.parent = popupParent;
		PopupGO.transform.localPosition = Vector3.forward * -zForward;
		// Returns null if the loaded prefab has no PopupConferma component.
		return PopupGO.GetComponent<PopupConferma>();
	}

	public static PopupConferma initAcknowledgeAlert(Transform popupParent, bool destroyOnAck = true, string alertText = null, float zForward = 100)
	{	
		var alert = initAlertPopup(popupParent, PopupType.ACKNOWLEDGE_ALERT, zForward);
		if(alertText != null)
			alert.Text = alertText;
		// When destroyOnAck is false no handler is attached, so the caller must wire si to close
		// the popup.
		if(destroyOnAck)
		{
			alert.si.ClickButtonEvent += (arg1, arg2) => { 
				SoundEffectManager.instance.Play(Audio.Button, 1f);
				Destroy(alert.gameObject);
			};
		}
		return alert;
	}

	public static PopupConferma initAcknowledgeAlert(Transform popupParent, string alertText = null, bool destroyOnAck = true, Action onDestroyFunc = null, float zForward = 100)
	{	
		var alert = initAlertPopup(popupParent, PopupType.ACKNOWLEDGE_ALERT, zForward);

		if(alertText != null)
			alert.Text = alertText;

		if(destroyOnAck)
		{
			alert.si.ClickButtonEvent += (arg1, arg2) => { 
				SoundEffectManager.instance.Play(Audio.Button, 1f);
				// The callback runs before Destroy is called, while the popup still exists.
				if(onDestroyFunc != null)
					onDestroyFunc();
				Destroy(alert.gameObject);
			};
		}
		return alert;
	}

	public static PopupConferma initAcknowledgeAlert(Transform popupParent, string alertText, bool destroyOnAck, Action onDestroyFunc, float zForward, string okText)
	{	
		var alert = initAlertPopup(popupParent, PopupType.ACKNOWLEDGE_ALERT, zForward);

		if(alertText != null)
			alert.Text = alertText;
		
		if(destroyOnAck)
		{
			alert.si.ClickButtonEvent += (arg1, arg2) => { 
				SoundEffectManager.instance.Play(Audio.Button, 1f);
				if(onDestroyFunc != null)
					onDestroyFunc();
				Destroy(alert.gameObject);
			};
		}
		
		// The tk2dTextMeshFunbers component under si is destroyed before okText is written into
		// the button's tk2dTextMesh.
		Destroy(alert.si.GetComponentInChildren<tk2dTextMeshFunbers>());
		alert.si.GetComponentInChildren<tk2dTextMesh>().text = okText;
		alert.si.GetComponentInChildren<tk2dTextMesh>().Commit();
		return alert;
	}
}
