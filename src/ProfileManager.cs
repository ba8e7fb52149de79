/*
 * Shows one user's profile: the name, an avatar, five statistic rows and the friend and block
 * buttons. Init stores the username and starts two independent paths. For the avatar, it spawns an
 * AvatarHandler and listens on the static AvatarFetched event, using a random object name to pick
 * out its own answer. For the statistics, it sends a server request, which is retried until it
 * succeeds, and then builds the rows and shows the buttons. The block button switches between
 * BloccaUtente and SbloccaUtente, which edit a JSON list of blocked usernames kept in
 * PlayerPrefsManager.utentiBloccati.
 */
using UnityEngine;
using System.Collections;
using IxdeVik;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ProfileManager : MonoBehaviour 
{
	/// <summary>
	/// Shape of the statistics response JSON; the payload sits under its Success key.
	/// </summary>
	public class ProfileContainer
	{
		public Profile Success;
	}

	public class Profile
	{
		public StatisticsValues Statistics;
		public CalnezaFriendsValues[] CalnezaFriends;
	}

	public class StatisticsValues
	{
		public int[] RatingValues;
		public int[] BasicStatisticValues;
		public Dictionary<string,string>[] WinLoss;
		public string Username;
	}

	public class CalnezaFriendsValues
	{
		public string Username;
		public string Avatar;
	}

	public ButtonBehaviour backButton;
	public ButtonBehaviour amiciButton;
	public ButtonBehaviour bloccaButton;
	public CreatePlaneMeshClass cpmc;
	public GameObject statisticRowCellPrefab;
	public GameObject loading;

	public GameObject sectionHeader;
	public tk2dTextMesh userText;

	/// <summary>
	/// The renderer of cpmc, assigned in Init; the avatar texture is written to its material, so
	/// Init must run before any avatar arrives.
	/// </summary>
	Renderer r;

	string profileUsername;
	/// <summary>
	/// Created in DownloadAvatar and destroyed either when the matching avatar arrives or in
	/// OnDestroy.
	/// </summary>
	GameObject avatarHandlerGO;

	public Texture2D avatarDefault;

	public void Init(string username, string avatar)
	{
		profileUsername = username;

		r = cpmc.GetComponent<Renderer>();

		cpmc.Initialize();
		StartCoroutine(DownloadAvatar(profileUsername));

		userText.text = profileUsername;
		userText.Commit();

		InitStatistic(profileUsername);
	}

	void InitStatistic(string username)
	{
		// On any failure the request is asked again after a pause.
		MMLib.instance.numbersService.GetStatisticsForUsername(GlobalManager.instance.sessionId, username, (JObject jsonResponse) => 
		                                                         {
			var response = JsonConvert.DeserializeObject<ProfileContainer>(jsonResponse.ToString());

			int[] values = response.Success.Statistics.BasicStatisticValues;

			// Only entries 0, 1, 4, 5 and 6 of BasicStatisticValues are shown, so the array needs
			// at least 7 values; entry 4 uses the title key "STAT_4".
			int[] indexArray = new int[] { 0, 1, 4, 5, 6 };

			Vector3 origin = new Vector3(0, -30, 0);

			foreach (int i in indexArray) 
			{
				GameObject go = Instantiate(statisticRowCellPrefab) as GameObject;
				go.transform.parent = sectionHeader.transform;
				StatisticRowCell src = go.GetComponent<StatisticRowCell>();
				src.Title = ("STAT_" + i).t();
				src.StatisticValue = "" + values[i];
				go.transform.localPosition = origin;
				src.color = new Color(94/255f, 92/255f, 87/255f, 1f);
				// Rows are placed at y = -30, -120, -210, -300 and -390.
				origin += Vector3.down * 90f; //gli assegno la posizione di partenza per il prossimo passaggio del ciclo
			}

			// The loading object is hidden and both buttons are shown only after the statistics
			// have arrived.
			loading.transform.localScale = Vector3.zero;
			amiciButton.transform.localScale = Vector3.one;
			bloccaButton.transform.localScale = Vector3.one;
			amiciButton.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
			bloccaButton.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
			
			for (int i = 0; i < response.Success.CalnezaFriends.Length; i++)
			{
				// If the logged-in user is in this profile's friend list, the friend button is
				// hidden and the block button is moved to x = 0.
				if( response.Success.CalnezaFriends[i].Username == GlobalManager.instance.username )
				{
					amiciButton.transform.localScale = Vector3.zero;
					
					bloccaButton.transform.localPosition = new Vector3(0, bloccaButton.transform.localPosition.y, bloccaButton.transform.localPosition.z);
				}
			}
			
			List<string> list = JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).ToList();
			
			// Sets the button label and attaches one handler; each handler swaps itself for the
			// other, so the button toggles.
			if( list.Contains( username ) )
			{
				bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "SBLOCCA_UTENTE_CAPS".t();
				bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();
				bloccaButton.ClickButtonEvent += SbloccaUtente;
			}
			else
			{
				bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "BLOCCA_UTENTE_CAPS".t();
				bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();
				bloccaButton.ClickButtonEvent += BloccaUtente;
			}
		}, delegate(int statusCode, string description) 
		{
			StartCoroutine(RiprovaStatistiche(username));
		} );
	}

	IEnumerator RiprovaStatistiche(string username)
	{
		// No attempt limit exists, so a failing server gets a new request every 2 seconds for as
		// long as this object lives.
		yield return new WaitForSeconds(2f);
		InitStatistic(username);
	}

	void OnDestroy()
	{
		// The static event would keep this screen alive and the handler object would wait for an answer.
		AvatarCallback.AvatarFetched -= HandleAvatarFetched;
		Destroy(avatarHandlerGO);
	}

	void SbloccaUtente(ButtonBehaviour arg1, TouchSample arg2)
	{
		bloccaButton.ClickButtonEvent -= SbloccaUtente;
		
		List<string> list = JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).ToList();
		// Remove deletes the first match and does nothing if the name is absent.
		list.Remove (profileUsername);
		
		PlayerPrefsManager.utentiBloccati = JsonConvert.SerializeObject(list.ToArray());
		
		bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "BLOCCA_UTENTE_CAPS".t();
		bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();
		bloccaButton.ClickButtonEvent += BloccaUtente;

		// Reloads the main menu challenge list from lastSfide after the blocked list changes.
		StartCoroutine(MenuPrincipaleManager.instance.CaricaListaSfideIterator(MenuPrincipaleManager.instance.lastSfide, false));
	}

	void BloccaUtente(ButtonBehaviour arg1, TouchSample arg2)
	{
		bloccaButton.ClickButtonEvent -= BloccaUtente;
		
		List<string> list = JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).ToList();
		list.Add(profileUsername);
		
		PlayerPrefsManager.utentiBloccati = JsonConvert.SerializeObject(list.ToArray());
		
		bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "SBLOCCA_UTENTE_CAPS".t();
		bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();
		bloccaButton.ClickButtonEvent += SbloccaUtente;

		StartCoroutine(MenuPrincipaleManager.instance.CaricaListaSfideIterator(MenuPrincipaleManager.instance.lastSfide, false));
	}

	IEnumerator DownloadAvatar(string username)
	{
		avatarHandlerGO = Instantiate(Resources.Load("Prefab/AvatarHandler")) as GameObject;
		AvatarHandler ah = avatarHandlerGO.GetComponent<AvatarHandler>();

		// The name joins two random numbers from 0 to 999998, for example "4821_77310". It is
		// passed to ah.Init and compared in HandleAvatarFetched, so avatars fetched for other
		// objects are ignored.
		gameObject.name = "" + UnityEngine.Random.Range(0, 999999) + "_" + UnityEngine.Random.Range(0, 999999);
		AvatarCallback.AvatarFetched += HandleAvatarFetched;
		ah.Init(gameObject.name, profileUsername);
		yield break;
	} 

	void HandleAvatarFetched(string avatar, string goName)
	{
		// On a match, the handler unsubscribes and the AvatarHandler is destroyed, so only the
		// first matching avatar is applied.
		if(goName == gameObject.name)
		{
			AvatarCallback.AvatarFetched -= HandleAvatarFetched;
			Destroy(avatarHandlerGO);
			StartCoroutine(UpdateAvatarIterator(avatar));
		}
	}

	IEnumerator UpdateAvatarIterator(string urlAvatar)
	{
		// A value containing "http" is a URL. Anything else is "folder$name", for example "a$b",
		// which loads Resources "Avatars/a/b"; a value with no '$' falls back to avatarDefault.
		if(urlAvatar.Contains("http"))
		{
			// The cache file is named from the escaped URL plus "_Avatar.png". LoadImage resizes
			// the 156x156 texture to the image's own size.
			if(File.Exists(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png"))
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
				byte[] bytes = File.ReadAllBytes(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png");
				Texture2D t = new Texture2D(156, 156, TextureFormat.ARGB32, false);
				t.LoadImage(bytes);
				r.material.mainTexture = t;
				yield break;
			}

			using (WWW www = new WWW(urlAvatar))
			{
				// Polls once per frame until the download ends. On an error the current texture
				// stays and nothing is cached.
				while( !www.isDone )
				{
					yield return null;
				}

				if( string.IsNullOrEmpty( www.error ) )
				{
					r.material.mainTexture = www.texture;
					File.WriteAllBytes(SpaceBoob.persistentDataPath + "/" + WWW.EscapeURL(urlAvatar) + "_Avatar.png", ((Texture2D)r.material.mainTexture).EncodeToPNG());
				}
			}
		}
		else
		{
			string[] split = urlAvatar.Split('$');

			if(split.Length > 1)
			{
				Texture2D tex = Resources.Load("Avatars/" + split[0] + "/" + split[1] + "") as Texture2D;
				r.material.mainTexture = tex;
			}
			else
			{
				r.material.mainTexture = avatarDefault;
			}
		}
	}
}
