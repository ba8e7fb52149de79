/*
 * Shows the summary screen for one two-player challenge. Init asks the numbers service for the
 * challenge, stores the result in sfida, and only then starts InitIterator. InitIterator fills in
 * the avatars, names, per-round scores and totals, and picks which buttons to show from the
 * challenge and round statuses. Buttons are shown or hidden by scaling their transforms to one or
 * zero, not by deactivating them. buttons[0] is the back button, and its click handler is swapped
 * between ChiudiRiassunto and TornaDaStatistiche as pagina1 and pagina2 slide sideways. The other
 * handlers go through a confirmation popup or a service call and mostly end by destroying this
 * object, whose OnDestroy clears iAmActive and re-enables GlobalManager's fmp.
 */
using System;
using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RiassuntoMultiManager : MonoBehaviour 
{
	/// <summary>
	/// Static flag that is true from Start until OnDestroy, so any class can read whether this
	/// screen currently exists.
	/// </summary>
	public static bool iAmActive = false;
	public GameObject rivincitaDimmed;
	public GameObject giocaDimmed;
	public GameObject avatar1parent;
	public GameObject avatar2parent;
	public CreatePlaneMeshClass avatar1mesh;
	public CreatePlaneMeshClass avatar2mesh;
	public Renderer avatar1renderer;
	public Renderer avatar2renderer;
	public tk2dTextMesh username1;
	public tk2dTextMesh username2;
	/// <summary>
	/// Score rows indexed by round number. InitIterator writes round[i] for each challenge round
	/// and writes totals into round[3], so the array needs at least four entries.
	/// </summary>
	public PaPRiassuntoRoundManager[] round;
	/// <summary>
	/// Roles by index, as wired in this class: 0 back, 1 play round, 2 quit challenge, 3 slide to
	/// the second page, 4 rematch.
	/// </summary>
	public ButtonBehaviour[] buttons;
	public ButtonBehaviour[] profiloButton;
	public GameObject corona1;
	public GameObject corona2;
	/// <summary>
	/// Null until GetRound succeeds. InitIterator and the profile handlers read it, so they must
	/// run after that callback.
	/// </summary>
	ListaSfideFromMMLib sfida;
	public GameObject pallaRiassunto;
	public MatchStatistic ms;
	public tk2dTextMesh dataConclusione;
	public AiutiInRiassunto air;
	public GameObject paginaSopra;
	public ButtonBehaviour infoRiassunto;
	public ButtonBehaviour chiudiInfoAiuti;
	GameObject profile;

	public FingerManagerEvolution fme;

	/// <summary>
	/// True when the local username equals sfida.P0. It selects which side of each round belongs to
	/// the local player and which total is theirs (totaleRosa for P0, totaleBlu for P1).
	/// </summary>
	bool iAmP0 = false;

	public GameObject[] particellare;
	public FacebookPostManager fpmSfidaFinita;
	public GameObject pagina1;
	public GameObject pagina2;
	GameObject partita;
	/// <summary>
	/// True while pagina1 and pagina2 are shifted left. InitIterator reads it so it does not put
	/// ChiudiRiassunto back on buttons[0] after the user has already switched pages.
	/// </summary>
	bool suStatistiche;
	
	// Use this for initialization
	void Start () {
		iAmActive = true;
		// These two handlers are wired before the challenge loads. InitIterator then hides
		// buttons[4] by scaling, unless the challenge has ended.
		buttons[3].ClickButtonEvent += VaiAStatistiche;
		buttons[4].ClickButtonEvent += HandleRivincita;
	}

	/// <summary>
	/// updatedAt must parse with DateTime.Parse under the current culture. Otherwise the success
	/// callback throws before the screen is filled and before the wait popup is hidden.
	/// </summary>
	public void Init(string sfidaId, string updatedAt)
	{
		// Get round
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		MMLib.instance.numbersService.GetRound(GlobalManager.instance.sessionId,
		                                       sfidaId,
		                                       (json) => {
			
			sfida = JsonConvert.DeserializeObject<ListaSfideFromMMLibContainerSingle>(json.ToString()).Success;
			
			DateTime deserializedDate = DateTime.Parse(updatedAt);
			
			// A string without an offset parses with Unspecified kind, which ToLocalTime treats as
			// UTC and shifts to the device time zone. A string with Z or an offset has already
			// been converted to Local by Parse, and ToLocalTime leaves it unchanged.
			DateTime localTime = deserializedDate.ToLocalTime();
			
			dataConclusione.text = string.Format("MESSAGGIO_SFIDA_CONCLUSA_IL".t(), localTime.ToString("dd/MM/yyyy HH:mm"));
			dataConclusione.Commit();
			
			// Started only after sfida is assigned, because InitIterator reads it throughout.
			StartCoroutine(InitIterator());
			// The profile handlers are subscribed only on success, so they can rely on sfida being
			// set.
			profiloButton[0].ClickButtonEvent += HandleApriProfilo0;
			profiloButton[1].ClickButtonEvent += HandleApriProfilo1;
			
			air.Initialize(sfida);
			
			FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		}, 
		                                       (errorCode, errorDesc) => {

			FullScreenWaitPopupFactory.HideFullScreenWaitPopup();

			// On failure the screen removes itself. OnDestroy then clears iAmActive and re-enables
			// fmp.
			Destroy(gameObject);
			
		});
		
		// fme and the two info buttons are enabled at once, without waiting for the request to
		// return.
		fme.enabled = true;

		infoRiassunto.ClickButtonEvent += GoToPaginaSopra;

		chiudiInfoAiuti.ClickButtonEvent += GoToPaginaSotto;
	}

	/// <summary>
	/// Slides paginaSopra down and moves the escape-key role from buttons[0] to chiudiInfoAiuti, so
	/// escape closes the info panel instead of the whole screen.
	/// </summary>
	void GoToPaginaSopra(ButtonBehaviour arg1, TouchSample arg2)
	{
		buttons[0].GetComponent<TouchableBehavior>().isEscapeKey = false;
		chiudiInfoAiuti.GetComponent<TouchableBehavior>().isEscapeKey = true;
		// fme stays disabled for the 0.25 s slide and is turned back on by MuoviPagina when the
		// move ends.
		fme.enabled = false;
		StartCoroutine(MuoviPagina(1100));

	}
	/// <summary>
	/// Mirror of GoToPaginaSopra: restores the escape role to buttons[0] and slides the page back
	/// up by the same 1100 units.
	/// </summary>
	void GoToPaginaSotto(ButtonBehaviour arg1, TouchSample arg2)
	{
		buttons[0].GetComponent<TouchableBehavior>().isEscapeKey = true;
		chiudiInfoAiuti.GetComponent<TouchableBehavior>().isEscapeKey = false;
		fme.enabled = false;
		StartCoroutine(MuoviPagina(-1100));
	}
	/// <summary>
	/// The target is the position at call time plus Vector3.down * valore, so 1100 moves the page
	/// down and -1100 moves it back up.
	/// </summary>
	IEnumerator MuoviPagina(float valore)
	{
		yield return StartCoroutine(paginaSopra.transform.MoveToLocalPosition(paginaSopra.transform.localPosition+Vector3.down * valore, 0.25f, new Interpolation(Interpolate.Linear)));
		fme.enabled = true;

	}

	void HandleApriProfilo0(ButtonBehaviour arg1, TouchSample arg2) {
		// Without the purchased item, only the local player's own profile opens. Tapping the other
		// player shows an acknowledge popup built from POPUP_STATISTICHE and P0's name instead.
		if (!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche") && sfida.P0 != GlobalManager.instance.username) {
			PopupConferma.initAcknowledgeAlert(this.transform, true, string.Format("POPUP_STATISTICHE".t(), sfida.P0), -20);
		}
		else {
			SoundEffectManager.instance.Play(Audio.Button);
			fme.enabled = false;
			// The profile prefab is given this game object, and fme stays off while the profile is
			// open.
			profile = (GameObject)Instantiate(Resources.Load("Prefab/Profilo"));
			
			var mng = profile.GetComponent<StandaloneProfileManager>();
			mng.Init(sfida.P0, gameObject, false, false);
		}
	}

	void HandleApriProfilo1(ButtonBehaviour arg1, TouchSample arg2) {
		// Same gate as HandleApriProfilo0, applied to P1.
		if (!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche") && sfida.P1 != GlobalManager.instance.username) {
			PopupConferma.initAcknowledgeAlert(this.transform, true, string.Format("POPUP_STATISTICHE".t(), sfida.P1), -20);
		}
		else {
			SoundEffectManager.instance.Play(Audio.Button);
			fme.enabled = false;
			profile = (GameObject)Instantiate(Resources.Load("Prefab/Profilo"));
			
			var mng = profile.GetComponent<StandaloneProfileManager>();
			mng.Init(sfida.P1, gameObject, false, false);
		}
	}

	IEnumerator InitIterator()
	{
		// Yields one frame, so the UI is filled on the frame after Init's callback.
		yield return null;

		// An avatar download starts only when that player has a non-empty avatar value. The
		// download is requested by username.
		if (!string.IsNullOrEmpty(sfida.P0Avatar)) {
			avatar1mesh.Initialize();
			avatar1mesh.GoDownloadAvatar(sfida.P0);
		}
		
		if (!string.IsNullOrEmpty(sfida.P1Avatar)) {
			avatar2mesh.Initialize();
			avatar2mesh.GoDownloadAvatar(sfida.P1);
		}
		username1.text = sfida.P0;
		username1.Commit();
		
		username2.text = sfida.P1;
		username2.Commit();
		
		iAmP0 = (sfida.P0 == GlobalManager.instance.username);
		
		// totaleRosa sums P0's scores and totaleBlu sums P1's, whichever side is local.
		var totaleRosa = 0;
		var totaleBlu = 0;
		
		buttons[1].ClickButtonEvent += IniziaPartita;
		// Rematch is hidden by default. Only the Completed and Quitted branches below can show it
		// again.
		buttons[4].transform.localScale = Vector3.zero;
		// When Rounds is null, the round loop and every status branch are skipped. Only the avatar
		// slide at the end still runs.
		if (sfida.Rounds == null) {
		}
		else {
			for (int i = 0; i < sfida.Rounds.Length; i++) {
				
				// The local player's side of this round, used when only the local player has
				// played.
				var myRound = iAmP0 ? sfida.Rounds[i].P0Data : sfida.Rounds[i].P1Data;
				
				// Round chiusi normali
				
				if (sfida.Rounds[i].Status == "Closed") {
					
					// For closed rounds, both scores are shown and added to both totals.
					var r0 = sfida.Rounds[i].P0Data;
					var r1 = sfida.Rounds[i].P1Data;
					round[i].SetPunteggio(r0.punteggio, r1.punteggio, 0, true);
					
					totaleRosa += r0.punteggio;
					totaleBlu += r1.punteggio;
				}
					// Round in corso
					// Sfida non abbandonata
				else if (sfida.Status != "Quitted") {
					// Entrambi da giocare
					if (sfida.Rounds[i].P0Data.Status == "NOT_PLAYED" && sfida.Rounds[i].P1Data.Status == "NOT_PLAYED") {
						// Neither player has played this round, so both cells show the to-play
						// text.
						round[i].SetPunteggiString("DA_GIOCARE_INFO".t(), "DA_GIOCARE_INFO".t());
					}
						// io ho finito, l'altro no
					else if ((iAmP0 && sfida.Rounds[i].P0Data.Status == "Played") || (!iAmP0 && sfida.Rounds[i].P1Data.Status == "Played")) {
						// ne ho giocato su
						if (iAmP0) {
							// Only the local score is shown and counted. For example, if P0 is
							// local, scores 40 in round 0 and P1 has not played, the partial
							// totals are 40 and 0.
							round[i].SetPunteggiString(myRound.punteggio + "", "DA_GIOCARE_INFO".t());
							totaleRosa += myRound.punteggio;
						} else {
							round[i].SetPunteggiString("DA_GIOCARE_INFO".t(), myRound.punteggio + "");
							totaleBlu += myRound.punteggio;
						}
						
						// The local player has already played this open round, so play is replaced
						// by its dimmed copy.
						buttons[4].transform.localScale = Vector3.zero;//Rivincita
						buttons[1].transform.localScale = Vector3.zero;//gioca
						giocaDimmed.transform.localScale = Vector3.one;
						
					}
						// lui ha finito, io no
					else if ((iAmP0 && sfida.Rounds[i].P1Data.Status == "Played") || (!iAmP0 && sfida.Rounds[i].P0Data.Status == "Played")) {
						// lui ne ha giocato su
						if (iAmP0) {
							// The opponent has played but the local player has not. The opponent's
							// score stays hidden and is not added to any total.
							round[i].SetPunteggiString("DA_GIOCARE_INFO".t(), "GIOCATA_INFO".t());
						} else {
							round[i].SetPunteggiString("GIOCATA_INFO".t(), "DA_GIOCARE_INFO".t());
						}
					}
				}
				
				
			}
			
			if (sfida.Status == "Completed") {
				dataConclusione.renderer.enabled = true;
				air.transform.localScale = Vector3.zero;
				buttons[2].transform.localScale = Vector3.zero;
				// ms receives the closing information and which side is local.
				ms.Initialize(sfida.ChallengeClosedInformations, iAmP0);
				buttons[1].transform.localScale = Vector3.zero;
				buttons[4].transform.localScale = Vector3.one;
				// If the opponent's id is already in MenuPrincipaleManager's idUtentiInSfida, the
				// rematch button is swapped for its dimmed copy, centred at x = 0.
				if (MenuPrincipaleManager.instance.idUtentiInSfida.Contains(iAmP0 ? sfida.P1 : sfida.P0)) {
					rivincitaDimmed.transform.localScale = Vector3.one;
					rivincitaDimmed.transform.localPosition = new Vector3(0, rivincitaDimmed.transform.localPosition.y, rivincitaDimmed.transform.localPosition.z);
					buttons[4].transform.localScale = Vector3.zero;
				}
				
				// round[3] is the totals row. For example, rounds scoring 30/20, 10/25 and 40/40
				// give 80 and 85.
				round[3].SetPunteggio(totaleRosa, totaleBlu, 0, true);
				
				
				// post su fb
				int puntiTotali = sfida.P0 == GlobalManager.instance.username ? totaleRosa : totaleBlu;
				// The text is built from the opponent's name and the local player's total.
				// puntiTotali is chosen with the same username test as iAmP0.
				fpmSfidaFinita.Initialize(string.Format("PARTITA_POST_DESCRIPTION".t(), sfida.P0 == GlobalManager.instance.username ? sfida.P1 : sfida.P0, puntiTotali + ""),
				                          "LINK_TO_FUNBERS_PAGE".t(),
				                          "PARTITA_POST_NAME".t(),
				                          "LINK_TO_IMAGE_PARTITA".t(),
				                          string.Format("PARTITA_POST_CAPTION".t(),puntiTotali + ""));
				
				if (iAmP0) {
					// A "+" is prefixed only on a strict win. On a tie or loss the raw value is
					// shown, and a negative delta keeps its own minus. FloorToInt turns 12.7 into
					// "+12" on a win and -3.2 into -4.
					pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().text = string.Format("CREDITS_RATING".t(), totaleRosa > totaleBlu ? "+" + sfida.ChallengeClosedInformations.P0Messaggi : sfida.ChallengeClosedInformations.P0Messaggi + "",  totaleRosa > totaleBlu ? "+" + Mathf.FloorToInt(sfida.ChallengeClosedInformations.P0RatingDelta) : Mathf.FloorToInt(sfida.ChallengeClosedInformations.P0RatingDelta) + "" );
				}
				else {
					pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().text = string.Format("CREDITS_RATING".t(), totaleBlu > totaleRosa ? "+" + sfida.ChallengeClosedInformations.P1Messaggi : sfida.ChallengeClosedInformations.P1Messaggi + "", totaleBlu > totaleRosa ? "+" + Mathf.FloorToInt(sfida.ChallengeClosedInformations.P1RatingDelta) : Mathf.FloorToInt( sfida.ChallengeClosedInformations.P1RatingDelta) + "");
				}
				
				// Every $ in the formatted text becomes a line break.
				pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().text = pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().text.Replace("$", "\n");
				pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().Commit();
				// A crown scales in only for a strict winner, so a tie shows neither crown.
				if (totaleRosa > totaleBlu) {
					StartCoroutine(corona1.transform.LocalScaleTo(Vector3.one, 0.5f, new Interpolation(Interpolate.EaseOutBounce), 1));
				}
				
				if (totaleBlu > totaleRosa) {
					StartCoroutine(corona2.transform.LocalScaleTo(Vector3.one, 0.5f, new Interpolation(Interpolate.EaseOutBounce), 1));
				}
				
				// CORIANDOLI_VISTI is a JSON set of challenge ids in PlayerPrefs that defaults to
				// an empty set. This limits the confetti to at most once per challenge on this
				// device.
				var coriandoliVisti = JsonConvert.DeserializeObject<HashSet<string>>(PlayerPrefs.GetString("CORIANDOLI_VISTI", JsonConvert.SerializeObject(new HashSet<string>())));
				
				if (!coriandoliVisti.Contains(sfida.Id)) {
					
					// && binds tighter than ||, so this is true only when the local player won
					// strictly. Random.Range with ints excludes the upper bound, so index 0 or 1
					// is chosen.
					if (iAmP0 && totaleRosa > totaleBlu || !iAmP0 && totaleRosa < totaleBlu) {
						particellare[UnityEngine.Random.Range(0, 2)].SetActive(true);
					}
				}				
				// The id is recorded even after a loss, so reopening this challenge never checks
				// for confetti again.
				coriandoliVisti.Add(sfida.Id);
				PlayerPrefs.SetString("CORIANDOLI_VISTI", JsonConvert.SerializeObject(coriandoliVisti));
				
				pallaRiassunto.transform.localPosition = new Vector3(0, 230, -320);
				yield return StartCoroutine(pallaRiassunto.transform.Bounce());
			}
			else if (sfida.Status=="Quitted") {
				
				// For a quitted challenge, only rematch (or its dimmed copy) and the date remain
				// visible. Play, quit, page switch and air are hidden.
				buttons[4].transform.localScale = Vector3.one;
				buttons[4].transform.localPosition = new Vector3(0, buttons[4].transform.localPosition.y, buttons[4].transform.localPosition.z);
				
				if (MenuPrincipaleManager.instance.idUtentiInSfida.Contains(iAmP0 ? sfida.P1 : sfida.P0)) {
					rivincitaDimmed.transform.localScale = Vector3.one;
					rivincitaDimmed.transform.localPosition = new Vector3(0, rivincitaDimmed.transform.localPosition.y, rivincitaDimmed.transform.localPosition.z);
					buttons[4].transform.localScale = Vector3.zero;
				}
				
				buttons[2].transform.localScale = Vector3.zero;
				buttons[3].transform.localScale = Vector3.zero;
				buttons[1].transform.localScale = Vector3.zero;
				dataConclusione.renderer.enabled = true;
				air.transform.localScale = Vector3.zero;
			}
			else {
				// Still in progress: the partial totals go into round[3] once either player has
				// played round 0. Quit is wired and the page-switch button is hidden.
				if (sfida.Rounds[0].P0Data.Status == "Played" || sfida.Rounds[0].P1Data.Status == "Played") {
					round[3].SetPunteggiString(totaleRosa + "", (totaleBlu + ""));
				}
				
				buttons[2].ClickButtonEvent += AbbandonaSfida;
				buttons[3].transform.localScale = Vector3.zero;
			}
		}
		
		// Both avatars slide in together. Close is wired only after the slide ends, so the screen
		// cannot be closed mid-animation, and not if the statistics page was opened meanwhile.
		var enums = new List<IEnumerator>();
		// Both avatars move to mirrored targets at x = -140 and x = 140 over 0.75 s, run in
		// parallel.
		enums.Add(avatar1parent.transform.MoveToLocalPosition(new Vector3(-140, 526, -240), .75f, new Interpolation(Interpolate.Linear)));
		enums.Add(avatar2parent.transform.MoveToLocalPosition(new Vector3(140, 526, -240), .75f, new Interpolation(Interpolate.Linear)));
		yield return StartCoroutine(this.RunParallel(enums));
		
		if (!suStatistiche)
			buttons[0].ClickButtonEvent += ChiudiRiassunto;
	}


	/// <summary>
	/// Plays the back sound and destroys the screen. Cleanup happens in OnDestroy.
	/// </summary>
	void ChiudiRiassunto(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.ButtonBack);
		Destroy(gameObject);
	}

	void VaiAStatistiche(ButtonBehaviour arg1, TouchSample arg2)
	{
		// The child FingerManagerEvolution stays off during the slide and is re-enabled at the end
		// of VaiAStatisticheIterator.
		GetComponentInChildren<FingerManagerEvolution>().enabled = false;
		StartCoroutine(VaiAStatisticheIterator());
	}
	
	IEnumerator VaiAStatisticheIterator()
	{
		// buttons[0] has no close handler during the slide. Once the pages have moved 1000 units
		// left, it becomes the way back.
		buttons[0].ClickButtonEvent -= ChiudiRiassunto;
		suStatistiche = true;
		var enums = new List<IEnumerator>();
		enums.Add(pagina1.transform.MoveToLocalPosition(pagina1.transform.localPosition+Vector3.left*1000, .35f, new Interpolation(Interpolate.Linear)));
		enums.Add(pagina2.transform.MoveToLocalPosition(pagina2.transform.localPosition+Vector3.left*1000, .35f, new Interpolation(Interpolate.Linear)));
		yield return StartCoroutine(this.RunParallel(enums));

		buttons[0].ClickButtonEvent += TornaDaStatistiche;
		
		GetComponentInChildren<FingerManagerEvolution>().enabled = true;
	}

	void TornaDaStatistiche(ButtonBehaviour arg1, TouchSample arg2)
	{
		GetComponentInChildren<FingerManagerEvolution>().enabled = false;
		StartCoroutine(TornaDaStatisticheIterator());
	}
	
	IEnumerator TornaDaStatisticheIterator()
	{
		// Mirror of VaiAStatisticheIterator: the pages move 1000 right, then buttons[0] closes the
		// screen again and suStatistiche is cleared.
		buttons[0].ClickButtonEvent -= TornaDaStatistiche;
		var enums = new List<IEnumerator>();
		enums.Add(pagina1.transform.MoveToLocalPosition(pagina1.transform.localPosition+Vector3.right*1000, .35f, new Interpolation(Interpolate.Linear)));
		enums.Add(pagina2.transform.MoveToLocalPosition(pagina2.transform.localPosition+Vector3.right*1000, .35f, new Interpolation(Interpolate.Linear)));
		yield return StartCoroutine(this.RunParallel(enums));
		
		buttons[0].ClickButtonEvent += ChiudiRiassunto;
		suStatistiche = false;
		
		GetComponentInChildren<FingerManagerEvolution>().enabled = true;
	}

	/// <summary>
	/// Asks for confirmation with the opponent's name. Yes sends a new challenge to that opponent,
	/// and either callback reloads the challenge list and destroys this screen.
	/// </summary>
	void HandleRivincita(ButtonBehaviour arg1, TouchSample arg2) {
		SoundEffectManager.instance.Play(Audio.Button);

		GlobalManager.instance.fmp.enabled = false;
		GameObject.FindGameObjectWithTag("CameraRiassuntoMulti").GetComponent<FingerManagerEvolution>().enabled = false;
		GameObject popup = (GameObject)Instantiate(Resources.Load("Prefab/PopupConferma"));
		PopupConferma pc = popup.GetComponent<PopupConferma>();
		StartCoroutine(pc.corpo.transform.Bounce());

		pc.text.text = string.Format("DOMANDA_INVITO_SFIDA".t(), GlobalManager.instance.username == sfida.P0 ? sfida.P1 : sfida.P0);
		pc.text.Commit();
		
		// No removes its own handlers, closes the popup and gives touch back to the camera's
		// FingerManagerEvolution.
		pc.no.ClickButtonEvent += (arg1_, arg2_) => {
			pc.no.DeleteClickEvents();
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(popup);
			GameObject.FindGameObjectWithTag("CameraRiassuntoMulti").GetComponent<FingerManagerEvolution>().enabled = true;
		};
		pc.si.ClickButtonEvent += (arg1_, arg2_) => {
			pc.si.DeleteClickEvents();
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(popup);		

			// Nuova richiesta sfida
			FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
			MMLib.instance.numbersService.SendChallenge(GlobalManager.instance.sessionId,
			                                            GlobalManager.instance.username == sfida.P0 ? sfida.P1 : sfida.P0,
			                                            (json) => {

				MenuPrincipaleManager.instance.CaricaListaSfide(true);

				FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
				Destroy(gameObject);
			}, 
			                                            (errorCode, errorDesc) => {
				
				MenuPrincipaleManager.instance.CaricaListaSfide(true);

				FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
				Destroy(popup);
				Destroy(gameObject);
			});
		};
	}

	/// <summary>
	/// buttons[2] is unsubscribed while the popup is open, so further clicks cannot stack popups.
	/// No subscribes it again.
	/// </summary>
	void HandleCancellaSfidaEvent(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.Button);
		
		buttons[2].ClickButtonEvent -= HandleCancellaSfidaEvent;
		GlobalManager.instance.fmp.enabled = false;
		GameObject popup = (GameObject)Instantiate(Resources.Load("Prefab/PopupConferma"));
		PopupConferma pc = popup.GetComponent<PopupConferma>();
		StartCoroutine(pc.corpo.transform.Bounce());

		pc.text.text = "DOMANDA_RIMUOVI_SFIDA".t();
		pc.text.Commit();
		
		pc.no.ClickButtonEvent += (arg1_, arg2_) => {
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(popup);
			buttons[2].ClickButtonEvent += HandleCancellaSfidaEvent;
		};
		pc.si.ClickButtonEvent += (arg1_, arg2_) => {
			Destroy(popup);
			SoundEffectManager.instance.Play(Audio.Button);			
			// Per-user ignore list stored in PlayerPrefs under the username followed by
			// IGNORE_LIST, as a JSON set of challenge ids that defaults to empty.
			var ignore = JsonConvert.DeserializeObject<HashSet<string>>(PlayerPrefs.GetString(GlobalManager.instance.username + "IGNORE_LIST", JsonConvert.SerializeObject(new HashSet<string>())));
			ignore.Add(sfida.Id);				
			PlayerPrefs.SetString(GlobalManager.instance.username + "IGNORE_LIST", JsonConvert.SerializeObject(ignore));

			MenuPrincipaleManager.instance.CaricaListaSfide(true);

			Destroy(gameObject);
		};
	}

	void AbbandonaSfida(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.Button);
		
		buttons[2].ClickButtonEvent -= AbbandonaSfida;
		GlobalManager.instance.fmp.enabled = false;
		GameObject popup = (GameObject)Instantiate(Resources.Load("Prefab/PopupConferma"));
		PopupConferma pc = popup.GetComponent<PopupConferma>();
		StartCoroutine(pc.corpo.transform.Bounce());

		pc.text.text = "DOMANDA_ABBANDONA_SFIDA_NO_NAME".t();
		pc.text.Commit();
		
		// While the popup is open, escape no longer acts through buttons[0]. Both No and Yes
		// restore it.
		buttons[0].GetComponent<TouchableBehavior>().isEscapeKey = false;
		
		pc.no.ClickButtonEvent += (arg1_, arg2_) => {
			SoundEffectManager.instance.Play(Audio.Button);
			Destroy(popup);
			buttons[2].ClickButtonEvent += AbbandonaSfida;
			buttons[0].GetComponent<TouchableBehavior>().isEscapeKey = true;
		};
		pc.si.ClickButtonEvent += (arg1_, arg2_) => {
			
			Destroy(popup);
			// Yes hides this screen's camera at once and adds the challenge to the ignore list
			// before calling QuitChallenge. The challenge therefore stays hidden whether the
			// server call succeeds or fails.
			GetComponentInChildren<Camera>().enabled = false;
			buttons[0].GetComponent<TouchableBehavior>().isEscapeKey = true;
			MenuPrincipaleManager.instance.RimuoviListaSfide();

			SoundEffectManager.instance.Play(Audio.Button);
			
			var ignore = JsonConvert.DeserializeObject<HashSet<string>>(PlayerPrefs.GetString(GlobalManager.instance.username + "IGNORE_LIST", JsonConvert.SerializeObject(new HashSet<string>())));
			ignore.Add(sfida.Id);				
			PlayerPrefs.SetString(GlobalManager.instance.username + "IGNORE_LIST", JsonConvert.SerializeObject(ignore));

			MMLib.instance.numbersService.QuitChallenge(GlobalManager.instance.sessionId,
			                                            sfida.Id,
			                                            (json) => {

				MenuPrincipaleManager.instance.CaricaListaSfide(true);

				Destroy(popup);
				Destroy(gameObject);
			}, 
			                                            (errorCode, errorDesc) => {
				
				MenuPrincipaleManager.instance.CaricaListaSfide(true);

				Destroy(gameObject);
			});
		};
	}

	void IniziaPartita(ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.Button);
		
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		GameObject.FindGameObjectWithTag("CameraRiassuntoMulti").GetComponent<FingerManagerEvolution>().enabled = false;
		// Touch on the summary camera stays off until PlayRoundFailure, or until PlayRoundSuccess
		// destroys this screen.
		MMLib.instance.numbersService.PlayRound(GlobalManager.instance.sessionId, sfida.Id, PlayRoundSuccess, PlayRoundFailure);

	}

	void PlayRoundSuccess(JObject json) {
		
		partita = Instantiate(Resources.Load("Prefab/Multiplayer")) as GameObject;
		SfidaFromMMLibContainer sfidaComplete = JsonConvert.DeserializeObject<SfidaFromMMLibContainer>(json.ToString());
		MatrixData matrix = null;
		var currentRoundIndex = 0;

		// Keeps the last round whose matrix has a non-null G[0]. With matrices in rounds 0 and 1
		// only, the index is 1. If none qualifies, the matrix stays null and the index stays 0.
		for (int i = 0; i < sfidaComplete.Success.Rounds.Length; i++) {
			if (sfidaComplete.Success.Rounds[i].Matrix.G[0] != null) {
				currentRoundIndex = i;
				matrix = sfidaComplete.Success.Rounds[i].Matrix;
			}
		}
		
		// The game receives sfida from GetRound, not sfidaComplete, together with the chosen
		// matrix and index.
		partita.GetComponent<MultiplayerManager>().Initialize(matrix, sfida, currentRoundIndex);

		// Mando via la schermata principale
		GameObject.FindGameObjectWithTag("MenuPrincipale").transform.localPosition += Vector3.up*100000;

		// The main menu is pushed 100000 units up rather than destroyed, then this screen removes
		// itself.
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		Destroy(gameObject);
	}
	
	void PlayRoundFailure(int errorCode, string errorDesc) {
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		// On failure the screen stays, and touch on its camera is restored.
		GameObject.FindGameObjectWithTag("CameraRiassuntoMulti").GetComponent<FingerManagerEvolution>().enabled = true;
	}

	void OnDestroy()
	{
		// Runs on every Destroy path above. It clears the static flag and turns fmp back on,
		// whichever handler had disabled it.
		iAmActive = false;
		GlobalManager.instance.fmp.enabled = true;
		
		// Stops any slide or bounce coroutine still running before the object goes away.
		StopAllCoroutines();
		System.GC.Collect(0);
		Resources.UnloadUnusedAssets();
	}
	
}
