/*
 * Toggles an on/off switch sprite on click and sets the theme volume of
 * SoundEffectManager.instance to 1 or 0 to match. Start shows the sprite for the current state. A
 * click or a changing IsON assignment swaps the sprite and raises SwitchStateChanged.
 */
using UnityEngine;

public class SwitchButtonBehaviour : MonoBehaviour {

	private ButtonBehaviour button;

	private tk2dSprite buttonSprite;

	private bool isOn;

	public string onSpriteName = "switch_ON";
	public string offSpriteName = "switch_OFF";

	public event System.Action<SwitchButtonBehaviour, bool> SwitchStateChanged;

	public bool IsON {
		get {
			return isOn;
		}
		set {
			if(isOn != value){
				isOn = value;
				updateSprite();
			}
		}
	}

	void Awake ()
	{
		// The sprite may sit on this object or on a child, but the ButtonBehaviour must be on this
		// object itself.
		buttonSprite = GetComponent<tk2dSprite> ();
		if(buttonSprite == null){
			buttonSprite = GetComponentInChildren<tk2dSprite>();
		}

		button = GetComponent<ButtonBehaviour> ();

		button.ClickButtonEvent += handleClickButtonEvent;
	}

	void Start(){
		buttonSprite.spriteId = buttonSprite.GetSpriteIdByName (isOn ? onSpriteName : offSpriteName);
	}

	void handleClickButtonEvent (ButtonBehaviour arg1, TouchSample arg2)
	{
		//invert state
		isOn = !isOn;
		updateSprite ();
		if(isOn){
			SoundEffectManager.instance.audioThemeVolume = 1.0f;
			if(SoundEffectManager.instance.audioTheme != null){
				SoundEffectManager.instance.audioTheme.volume = 1.0f;
			}
		}else{
			SoundEffectManager.instance.audioThemeVolume = 0.0f;
			if(SoundEffectManager.instance.audioTheme != null){
				SoundEffectManager.instance.audioTheme.volume = 0.0f;
			}
		}
	}
	
	private void updateSprite()
	{
		
		buttonSprite.spriteId = buttonSprite.GetSpriteIdByName (isOn ? onSpriteName : offSpriteName);
		
		if (SwitchStateChanged != null)
		{
			SwitchStateChanged(this, isOn);
		}
	}

	/// <summary>
	/// Sets the state without touching the sprite or the volume. A call before Start still shows,
	/// because Start reads isOn, but a later call shows only at the next sprite update.
	/// </summary>
	public void OverrideState(bool nState, bool sendCallback = false){
		isOn = nState;
		if (sendCallback && SwitchStateChanged != null)
		{
			SwitchStateChanged(this, isOn);
		}
	}

}
