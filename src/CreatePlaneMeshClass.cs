using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The plane that shows an avatar texture on this object's renderer.
/// </summary>
public class CreatePlaneMeshClass : MonoBehaviour {

	public Texture avatarDefault;

	private Renderer r;
	private GameObject avatarHandlerGO;
	// The static AvatarFetched event reaches every avatar; this key matches a result back here.
	private string avatarKey = string.Empty;

	/// <summary>
	/// Reading Renderer.material gives the renderer its own material instance, so setting the
	/// avatar texture does not change the other avatars.
	/// </summary>
	public void Initialize()
	{
		r = GetComponent<Renderer>();
		Material own = r.material;
	}

	/// <summary>
	/// Asks AvatarHandler for the user's avatar and shows it when it arrives.
	/// </summary>
	public void GoDownloadAvatar(string username)
	{
		if (r == null)
			Initialize();
		StopAllCoroutines();
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
		if (avatarHandlerGO != null)
			Destroy(avatarHandlerGO);
		avatarHandlerGO = Instantiate(Resources.Load("Prefab/AvatarHandler")) as GameObject;
		AvatarHandler avatarHandler = avatarHandlerGO.GetComponent<AvatarHandler>();
		avatarKey = UnityEngine.Random.Range(0, 999999) + "_" + UnityEngine.Random.Range(0, 999999);
		// Subscribed before Init, which may answer at once from the cached url.
		AvatarCallback.AvatarFetched += HandleAvatarFetched;
		avatarHandler.Init(avatarKey, username);
	}

	void OnDisable()
	{
		StopAllCoroutines();
		Destroy(avatarHandlerGO);
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
	}

	void OnDestroy()
	{
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
	}

	void HandleAvatarFetched(string avatar, string key)
	{
		if (key != avatarKey)
			return;
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
		Destroy(avatarHandlerGO);
		// Coroutines cannot run on an inactive object, so use the default.
		if (gameObject.activeSelf)
			StartCoroutine(UpdateAvatarIterator(avatar));
		else
			r.material.mainTexture = avatarDefault;
	}

	/// <summary>
	/// A value with "http" is a URL, cached as escaped URL + "_Avatar.png" under
	/// persistentDataPath; otherwise "folder$name" loads Resources "Avatars/folder/name", and
	/// anything else gets the default.
	/// </summary>
	IEnumerator UpdateAvatarIterator(string urlAvatar)
	{
		if (urlAvatar.Contains("http")) {
			string cachePath = SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png";
			if (File.Exists(cachePath)) {
				byte[] bytes = File.ReadAllBytes(cachePath);
				Texture2D tex = new Texture2D(156, 156, TextureFormat.RGBA32, false);
				tex.LoadImage(bytes);
				r.material.mainTexture = tex;
				yield break;
			}
			using (WWW www = new WWW(urlAvatar)) {
				while (!www.isDone)
					yield return null;
				if (string.IsNullOrEmpty(www.error)) {
					r.material.mainTexture = www.texture;
					File.WriteAllBytes(cachePath, www.texture.EncodeToPNG());
				}
			}
		} else {
			string[] split = urlAvatar.Split('$');
			if (split.Length > 1)
				r.material.mainTexture = Resources.Load("Avatars/" + split[0] + "/" + split[1]) as Texture2D;
			else
				r.material.mainTexture = avatarDefault;
		}
	}
}
