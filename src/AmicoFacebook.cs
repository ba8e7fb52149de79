/*
 * Shows one friend's avatar in a list item. Assigning a non-Facebook friend, or re-enabling an
 * item that has no avatar yet, spawns an AvatarHandler prefab and waits for its reply on the
 * static AvatarCallback.AvatarFetched event. A Facebook friend skips the handler and loads
 * directly from its Facebook value. UpdateAvatarIterator then picks a cached PNG, a web download
 * that fills the cache, a bundled resource, or the Facebook picture.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class AmicoFacebook : MonoBehaviour {
	
	public Texture avatarDefault;
	GameObject avatarHandlerGO;
	FacebookFriendUser _fu;
	// Giocatore del mio amico facebook------------------------------------------
	public int positionInList;
	public ButtonBehaviour bb;
	public tk2dTextMesh tk;
	public string avatarUrl;
	public Renderer r;
	string urlAvatar = string.Empty;
	bool avatarImpostato;
	
	public FacebookFriendUser fu {
		get {
			return _fu;
		}
		set {
			_fu = value;
			// A Facebook-type friend starts no load here; its avatar is loaded through OnEnable.
			if (_fu.taf != TipoAmicoFacebook.Facebook) {
				UpdateAvatar (_fu.Username);
			}
		}
	}

	void OnEnable () {
		if (!avatarImpostato && _fu != null && !string.IsNullOrEmpty(_fu.Username)) {
			UpdateAvatar (_fu.Username);
		}
	}

	/// <summary>
	/// Dropping the subscription and the handler here means a disabled item is no longer called by
	/// later replies and leaves no handler object behind.
	/// </summary>
	void OnDisable()
	{
		StopAllCoroutines();
		Destroy(avatarHandlerGO);
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
	}
	
	void UpdateAvatar (string username)
	{
		StopAllCoroutines();
		// A load still pending for this item is dropped with its handler object.
		Destroy(avatarHandlerGO);
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
		this.r.GetComponent<CreatePlaneMeshClass>().Initialize();
		avatarHandlerGO = Instantiate(Resources.Load("Prefab/AvatarHandler")) as GameObject;
		AvatarHandler ah = avatarHandlerGO.GetComponent<AvatarHandler>();
		// The random name passed to Init is compared with goName in HandleAvatarFetched. All items
		// share the static AvatarFetched event, so each item reacts only to its own reply.
		this.gameObject.name = Random.Range(0,999999) + "_" + Random.Range(0,999999);
		if (_fu.taf != TipoAmicoFacebook.Facebook) {
			AvatarCallback.AvatarFetched += HandleAvatarFetched;
			ah.Init(this.gameObject.name,username);
		} else {
			Destroy(avatarHandlerGO);
			StartCoroutine(UpdateAvatarIterator(_fu.Facebook));
		}
	}

	void HandleAvatarFetched (string avatar, string goName)
	{
		try {
			if(goName == this.gameObject.name) {
				AvatarCallback.AvatarFetched -= HandleAvatarFetched;
				Destroy(avatarHandlerGO);
				urlAvatar = avatar;
				// StartCoroutine cannot run on an inactive object, so a hidden item falls back to
				// the default texture.
				if(this.gameObject.activeSelf) {
					StartCoroutine(UpdateAvatarIterator(avatar));
				} else {
					this.r.material.mainTexture = avatarDefault;
				}
			}
		} catch(System.NullReferenceException) {
			this.r.material.mainTexture = avatarDefault;
		} 
	}
	
	IEnumerator UpdateAvatarIterator(string urlAvatar) {
		// The short random delay staggers the loads when many list items start at once.
		yield return new WaitForSeconds(Random.Range(0.02f, 0.1f));
		if(urlAvatar.Contains("http")) {
			// Downloaded avatars are cached as PNG files named after the escaped URL, so the same
			// URL is read from disk next time.
			if(File.Exists(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png")) {
				yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
				
				byte[] bytes = File.ReadAllBytes(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png");
				Texture2D tex = new Texture2D(156,156, TextureFormat.RGBA32, false);
				tex.LoadImage(bytes);
				this.r.material.mainTexture = tex;
				yield break;
			} else {
				using (WWW www = new WWW(urlAvatar)) {
					while (!www.isDone) {
						yield return null;
					}
					if(string.IsNullOrEmpty(www.error)) {
						this.r.material.mainTexture = www.texture;
						File.WriteAllBytes(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png", ((Texture2D)this.r.material.mainTexture).EncodeToPNG());
					}
				}
			}
		} else if(_fu.taf != TipoAmicoFacebook.Facebook) {
			// A non-URL value is read as two parts joined by '$'; for example, a$b loads the
			// resource Avatars/a/b. The value needs at least one '$'.
			string[] split = urlAvatar.Split('$');
			Texture2D tex = Resources.Load("Avatars/" + split[0] + "/" + split[1] + string.Empty) as Texture2D;
			this.r.material.mainTexture = tex;
		} else {
			// Here the value is used as a Facebook graph id, and the 156 by 156 picture is fetched
			// every time without caching.
			using (WWW www = new WWW("http://graph.facebook.com/" + urlAvatar + "/picture?width=156&height=156")) {
				while (!www.isDone) {
					yield return null;
				}
				if(string.IsNullOrEmpty(www.error)) {
					this.r.material.mainTexture = www.texture;
				}
			}
		}
	}
}
