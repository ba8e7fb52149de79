/*
 * Loads an avatar texture onto a list entry's renderer. UpdateAvatar cancels any earlier load and
 * shows the default texture. The iterator then reads a cached PNG, downloads and caches the URL,
 * or loads a bundled resource from a '$'-separated value.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class AmicoTrovato : MonoBehaviour {

	public ButtonBehaviour bb;
	public tk2dTextMesh tk;
	public int positionInList;
	public Renderer r;
	public Texture avatarDefault;

	/// <summary>
	/// Stopping coroutines first keeps a slower earlier load from overwriting the new avatar.
	/// </summary>
	public void UpdateAvatar(string url) {
		StopAllCoroutines();
		r.material.mainTexture = avatarDefault;
		StartCoroutine(UpdateAvatarIterator(url));
	}
	
	IEnumerator UpdateAvatarIterator(string avatar) {
		this.r.GetComponent<CreatePlaneMeshClass>().Initialize();
		yield return new WaitForSeconds(Random.Range(0.02f, 0.08f));
		if(avatar.Contains("http")) {
			if(File.Exists(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(avatar) + "_Avatar.png")) {
				yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
				
				byte[] bytes = File.ReadAllBytes(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(avatar) + "_Avatar.png");
				Texture2D tex = new Texture2D(156,156, TextureFormat.RGBA32, false);
				tex.LoadImage(bytes);
				this.r.material.mainTexture = tex;
				yield break;
			} else {
				using (WWW www = new WWW(avatar)) {
					while (!www.isDone) {
						yield return null;
					}
					if(string.IsNullOrEmpty(www.error)) {
						this.r.material.mainTexture = www.texture;
						// The cache file name matches the one checked above, so the next call for
						// this URL skips the download.
						File.WriteAllBytes(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(avatar) + "_Avatar.png", ((Texture2D)this.r.material.mainTexture).EncodeToPNG());
					}
				}
			}
		} else {
			// As in the resource branch elsewhere, a value such as a$b maps to Avatars/a/b and
			// needs at least one '$'.
			string[] split = avatar.Split('$');
			Texture2D tex = Resources.Load("Avatars/" + split[0] + "/" + split[1] + string.Empty) as Texture2D;
			this.r.material.mainTexture = tex;
		} 
	}
}
