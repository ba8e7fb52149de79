using System.Collections;
using UnityEngine;

/// <summary>
/// The rating popup. Every Frequenza-th opening of the menu (PlayerPrefsManager.aperturaApp counts
/// them) shows it, until the player rates the app (ok: the store page) or refuses for good (mai);
/// dopo only closes it. Menu input is off while it shows.
/// </summary>
public class PopupVota : MonoBehaviour{

	public ButtonBehaviour ok;
	public ButtonBehaviour dopo;
	public ButtonBehaviour mai;

	const int Frequenza = 3;

	public static void ContaApertura() {
		PlayerPrefsManager.aperturaApp++;
		if (!PlayerPrefsManager.appVotata && PlayerPrefsManager.aperturaApp % Frequenza == 0)
			Instantiate(Resources.Load("Prefab/PopupVota"));
	}

	/// <summary>The menu turns its input on once its list is loaded: the popup takes it from then on.</summary>
	IEnumerator Start() {
		while (!GlobalManager.instance.fmp.enabled)
			yield return null;
		GlobalManager.instance.fmp.enabled = false;
		ok.ClickButtonEvent += (b, t) => {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			Chiudi(true);
		};
		dopo.ClickButtonEvent += (b, t) => Chiudi(false);
		mai.ClickButtonEvent += (b, t) => Chiudi(true);
	}

	void Chiudi(bool votata) {
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		PlayerPrefsManager.appVotata = votata;
		GlobalManager.instance.fmp.enabled = true;
		Destroy(gameObject);
	}
}
