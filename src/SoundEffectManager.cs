/*
 * Plays one-shot and looping sound effects by spawning a copy of audioSourcePrefab for each sound.
 * The Audio value, cast to int, indexes audioClips, so the enum order must match the array. Other
 * scripts reach it through the static instance set in Awake, and every play call checks
 * PlayerPrefsManager.mute first.
 */
using UnityEngine;
using System.Collections;

public class SoundEffectManager : MonoBehaviour {

	public GameObject audioSourcePrefab;
	public AudioClip[] audioClips;

	public static SoundEffectManager instance;

	public AudioSource audioTheme;

	public float audioThemeVolume = 0.75f;

	void Awake (){
		instance = this;
	}

	void Start(){
		StartCoroutine (PlayTheme());
	}

	public IEnumerator PlayDelayed(Audio a, float pitch, float delay){
		if (delay > 0)
			yield return new WaitForSeconds (delay);
		if (!PlayerPrefsManager.mute)
			StartCoroutine (PlayIterator(a, pitch));

		yield break;
	}
	
	private IEnumerator PlayTheme(){
		yield break;
	}

	public void Play(Audio a, float pitch = 1.0f){
		if (!PlayerPrefsManager.mute)
			StartCoroutine (PlayIterator(a, pitch));
	}

	/// <summary>
	/// The inverse of Play: the sound is heard only while mute is on.
	/// </summary>
	public void PlayInvertito(Audio a, float pitch = 1.0f){
		if (PlayerPrefsManager.mute)
			StartCoroutine (PlayIterator(a, pitch));
	}

	private IEnumerator PlayIterator(Audio a, float pitch){
		GameObject oneShotAudio = Instantiate (audioSourcePrefab) as GameObject;
		AudioSource audio = oneShotAudio.GetComponent<AudioSource> ();
		audio.pitch = pitch;
		audio.clip = audioClips [(int)a];
		audio.Play();
		// The copy is destroyed after the clip's length in seconds, whatever the pitch.
		yield return new WaitForSeconds (audioClips [(int)a].length);
		Destroy (oneShotAudio);
	}

	/// <summary>
	/// The returned object keeps looping until the caller destroys it; null comes back when muted,
	/// so callers must check for it.
	/// </summary>
	public GameObject PlayWithLoop(Audio a, float pitch = 1.0f){
		if (!PlayerPrefsManager.mute) {
			GameObject loopingAudio = Instantiate (audioSourcePrefab) as GameObject;
			AudioSource audio = loopingAudio.GetComponent<AudioSource> ();
			audio.pitch = pitch;
			audio.clip = audioClips [(int)a];
			audio.loop = true;
			audio.Play ();
			return loopingAudio;
		}
		return null;
	}

}
