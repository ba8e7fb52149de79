/*
 * Shows the player's avatar on r's material. Start sets the default texture and loads
 * GlobalManager.instance.myAvatarUrl. An AvatarFetched event whose name matches this object's name
 * loads a new avatar. Nothing loads in Offline mode.
 */
using UnityEngine;
using System.Collections;
using System.IO;
public class MioAvatar : MonoBehaviour {

	public Texture avatarDefault;
	CreatePlaneMeshClass plane;
	public Renderer r;
	private GameObject avatarHandlerGO;

	void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so the static event keeps no reference to
		// a destroyed object.
		AvatarCallback.AvatarFetched += HandleAvatarFetched;
	}

	// Use this for initialization
	void Start ()
	{
		r.material.mainTexture = avatarDefault;
		plane = r.GetComponent<CreatePlaneMeshClass>();
		plane.Initialize();
		StartCoroutine(UpdateAvatarIterator(GlobalManager.instance.myAvatarUrl));
	}
		
	void OnDestroy()
	{
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
	}

	void HandleAvatarFetched (string avatar, string goName)
	{
		if(goName == gameObject.name)
		{
			Destroy(avatarHandlerGO);
			StartCoroutine(UpdateAvatarIterator(avatar));
		}
	}

	IEnumerator UpdateAvatarIterator(string avatar)
	{
		if(GlobalManager.instance.loginModality != LoginModality.Offline)
		{
			// A value containing http is a remote image, cached on disk as the escaped URL plus
			// _Avatar.png. Any other value is folder$name under Resources/Avatars.
			if(avatar.Contains("http"))
			{
				if(File.Exists(SpaceBoob.persistentDataPath+"/"+WWW.EscapeURL(avatar)+"_Avatar.png"))
				{
					
					byte[] bytes = File.ReadAllBytes(SpaceBoob.persistentDataPath+"/"+WWW.EscapeURL(avatar)+"_Avatar.png");
					var t =new Texture2D(156,156, TextureFormat.RGBA32, false);
					
					t.LoadImage(bytes);
					r.material.mainTexture = t;
					
					yield break;
				}
				
				using (WWW www = new WWW(avatar))
				{
					while (!www.isDone)
						yield return null;
					
					if (string.IsNullOrEmpty(www.error))
					{
						r.material.mainTexture = www.texture;
						// Only a download without an error is cached.
						File.WriteAllBytes(SpaceBoob.persistentDataPath+"/"+WWW.EscapeURL(avatar)+"_Avatar.png", ((Texture2D)r.material.mainTexture).EncodeToPNG());
					}
				}
			}
			else
			{
				string[] split = avatar.Split('$');
				Texture2D tex = Resources.Load("Avatars/"+split[0]+"/"+split[1]+"") as Texture2D;
				r.material.mainTexture = tex;
			}
		}
		
	}

	public void UpdateAvatar()
	{
		// Reruns Start: resets the default texture, reinitializes the plane and reloads from
		// myAvatarUrl.
		Start ();
	}
}
