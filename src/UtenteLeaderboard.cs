/*
 * Shows a leaderboard user's avatar on renderer r. UpdateAvatar spawns an AvatarHandler prefab and
 * listens on AvatarCallback.AvatarFetched. The reply that matches this object's random name starts
 * UpdateAvatarIterator, which loads a cached PNG, downloads the image, or loads it from Resources.
 * Disabling or destroying the object unsubscribes and discards the pending handler.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class UtenteLeaderboard : MonoBehaviour
{
	public GameObject linea;
	public string username=string.Empty;
	private GameObject avatarHandlerGO;
	private string urlAvatar=string.Empty;
	public Renderer r;
	public Texture2D avatarDefault;
	public string usernameTemp;
	bool avatarImpostato = false;

	public void UpdateAvatar(string username)
	{
		this.urlAvatar = username;
		this.username = username;
		StopAllCoroutines();		
		r.GetComponent<CreatePlaneMeshClass>().Initialize();
		avatarHandlerGO = Instantiate(Resources.Load("Prefab/AvatarHandler")) as GameObject;
		AvatarHandler avatarHandler = avatarHandlerGO.GetComponent<AvatarHandler>();
		// The random name is the key passed to Init and checked in HandleAvatarFetched, so each
		// row acts only on its own fetch.
		gameObject.name = UnityEngine.Random.Range(0, 999999) + "_" + UnityEngine.Random.Range(0, 999999);
		AvatarCallback.AvatarFetched += HandleAvatarFetched;
		avatarHandler.Init(gameObject.name,username);
	}

	void OnDestroy()
	{
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
	}

	void HandleAvatarFetched(string avatar, string goName)
	{
		// Every subscribed row receives each fetch and ignores replies for other names. An
		// inactive object cannot start coroutines, so it gets the default texture instead.
		if (goName == gameObject.name) {
			AvatarCallback.AvatarFetched -= HandleAvatarFetched;
			GameObject.Destroy (avatarHandlerGO);
			this.urlAvatar = avatar;
			if (gameObject.activeSelf)
				StartCoroutine (UpdateAvatarIterator (avatar));
			else
				r.material.mainTexture = avatarDefault;
		} 
	}

	void OnEnable()
	{
		// Each enable retries the fetch with usernameTemp until an avatar has been set.
		if(!avatarImpostato)
			UpdateAvatar(usernameTemp);
	}

	void OnDisable()
	{
		StopAllCoroutines();
		Destroy(avatarHandlerGO);
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;	
	}

	IEnumerator UpdateAvatarIterator(string urlAvatar)
	{
		if (urlAvatar.Contains("http")) {
			// The cache file is named from the escaped URL plus _Avatar.png. A cache hit skips the
			// download after a short random delay.
			if (File.Exists (SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL (urlAvatar) + "_Avatar.png")) {
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.05f, 0.1f));
				byte[] b = File.ReadAllBytes (SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL (urlAvatar) + "_Avatar.png");
				Texture2D t = new Texture2D (156, 156, TextureFormat.ARGB32, false);
				t.LoadImage (b);
				r.material.mainTexture = t;
				avatarImpostato = true;
				yield break;
			}
			using (WWW www = new WWW (urlAvatar)) {
				while (!www.isDone)
					yield return null;

				if (string.IsNullOrEmpty (www.error)) {
					r.material.mainTexture = www.texture;
					File.WriteAllBytes (SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL (urlAvatar) + "_Avatar.png", ((Texture2D)r.material.mainTexture).EncodeToPNG ());
				}
			}
		} else {
			// Values that are not URLs use the form folder$name, so a$b loads Resources
			// Avatars/a/b. A value with no $ gets the default texture.
			string[] split = urlAvatar.Split (new char[]{ '$' });
			if (split.Length > 1) {
				Texture2D tex = Resources.Load ("Avatars/" + split [0] + "/" + split [1] + "") as Texture2D;
				r.material.mainTexture = tex;
			} else
				r.material.mainTexture = avatarDefault;
		}
		avatarImpostato = true;
	}
}
