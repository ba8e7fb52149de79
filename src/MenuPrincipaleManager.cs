using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// The main menu. Page 1: the credits and the challenge list by section (to accept, waiting, in
/// progress, finished, training), pulled down to refresh (AggiornamentoLista). Page 2: a new game
/// (Facebook friends, friends, recent opponents, a random player, a search). Page 3: the search.
/// Pages 4 (Facebook friends) and 6 (friends, recent opponents or the players found) are
/// ScrollAmiciFacebook lists. Page 5: the leaderboard. A page shows at localPosition.x == 0 and
/// waits 768 units to the right (not reached yet) or to the left (left behind).
/// </summary>
public class MenuPrincipaleManager : MonoBehaviour {

	public static MenuPrincipaleManager instance;

	public tk2dTextMesh textCrediti;
	public GameObject bollinoRosso;
	public GameObject paginaUno, paginaDue, paginaTre, paginaQuattro, paginaCinque, paginaSei;
	public DragBoxBehaviour scroll;
	public List<string> idUtentiInSfida = new List<string>();
	public JObject lastSfide;

	public GameObject rigaSfidaPrefab, rigaAllenamentoPrefab, intestazionePrefab, rigaClassificaPrefab;
	public ButtonBehaviour indietro, nuovaPartita, classifica, classificaMondo, classificaAmici;
	public ButtonBehaviour allenamento;
	public ButtonBehaviour chat;
	public ButtonBehaviour statistiche, achievements;
	public ButtonBehaviour impostazioni;
	public ButtonBehaviour passAndPlay;
	public ButtonBehaviour giocaConFacebook, giocaConAmici, giocaConRecenti, giocaConCasuale, cercaUtente, campoRicerca, cerca;
	public tk2dTextMesh testoRicerca, istruzioniRicerca, miaPosizione, testoNessunAmico;
	public OpenKeyboard tastiera;
	public ScrollAmiciFacebook amiciFacebook, amici;
	public Transform righeClassifica;
	/// <summary>Scrolls the leaderboard's rows (righeClassifica hangs from its content root).</summary>
	public VerticalScrollBehaviour scrollClassifica;

	/// <summary>The list scrolls take the finger in this input group too, so a drag that starts on a row moves the list.</summary>
	public const string GruppoLista = "Lista";
	/// <summary>The server's answer to SendRandomChallenge when nobody can be challenged.</summary>
	const int NessunAvversario = 3003;
	const float Larghezza = 768f, AltezzaVisibile = 640f, AltezzaRiga = 90f, AltezzaIntestazione = 50f, AltezzaRigaClassifica = 36f;

	List<GameObject> righe = new List<GameObject>();
	List<GameObject> righeInClassifica = new List<GameObject>();
	Dictionary<string, AllenamentoData[]> dizionarioAllenamenti;
	Dictionary<GameObject, GameObject> provenienza = new Dictionary<GameObject, GameObject>();
	GameObject paginaAttuale;
	Vector3 posizioneLista;
	string filtro = string.Empty;
	LeaderboardInfo classificaInfo;

	void Awake () {
		instance = this;
		paginaAttuale = paginaUno;
		posizioneLista = scroll.transform.localPosition;
	}

	void OnDestroy () {
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// GlobalManager.ProcediAlMenu leaves input off: the first list load turns it back on.
	/// </summary>
	void Start () {
		textCrediti.text = GlobalManager.instance.crediti + string.Empty;
		textCrediti.Commit();
		foreach (FingerManagerEvolution fme in GlobalManager.instance.fmp.fingerManagerPrecedence)
			if (fme != null && !fme.ActiveGroups.Contains(GruppoLista))
				fme.ActiveGroups.Add(GruppoLista);
		testoRicerca.text = "USERNAME".t();
		testoRicerca.Commit();
		tastiera.KeyboardClosedEvent += (testo) => filtro = testo;

		indietro.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
			StartCoroutine(Vai(provenienza.ContainsKey(paginaAttuale) ? provenienza[paginaAttuale] : paginaUno, false));
		};
		nuovaPartita.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.Button, 1f);
			StartCoroutine(Vai(paginaDue, true));
		};
		cercaUtente.ClickButtonEvent += (b, t) => {
			if (!Offline())
				StartCoroutine(Vai(paginaTre, true));
		};
		campoRicerca.ClickButtonEvent += (b, t) => StartCoroutine(tastiera.OpenKeyboardToText(testoRicerca, TypeText.ALPHANUMERIC, "USERNAME".t(), 8, false, string.Empty));
		cerca.ClickButtonEvent += Cerca;
		giocaConCasuale.ClickButtonEvent += GiocaConCasuale;
		giocaConAmici.ClickButtonEvent += (b, t) => ApriElenco(paginaSei, amici, "AMICI_CAPS", "NESSUN_UTENTE_TROVATO",
			(sid, ok, ko) => MMLib.instance.numbersService.GetPlayWithFriendsUsers(sid, ok, ko), LeggiAmici);
		giocaConRecenti.ClickButtonEvent += (b, t) => ApriElenco(paginaSei, amici, "RECENTI_CAPS", "NO_RECENT_FRIENDS_VERBOSE",
			(sid, ok, ko) => MMLib.instance.numbersService.GetPlayWithRecentUsers(sid, ok, ko), LeggiRecenti);
		giocaConFacebook.ClickButtonEvent += GiocaConFacebook;
		classifica.ClickButtonEvent += ApriClassifica;
		classificaMondo.ClickButtonEvent += (b, t) => MostraClassifica(true);
		classificaAmici.ClickButtonEvent += (b, t) => MostraClassifica(false);
		allenamento.ClickButtonEvent += NuovoAllenamento;
		chat.ClickButtonEvent += ApriChat;
		statistiche.ClickButtonEvent += ApriStatistiche;
		achievements.ClickButtonEvent += ApriAchievements;

		impostazioni.ClickButtonEvent += ApriImpostazioni;
		passAndPlay.ClickButtonEvent += PassAndPlay;
		// The menu's extras: the welcome banner, the tutorial overlay until seen, the rating popup.
		Instantiate(Resources.Load("Prefab/Benvenuto"));
		if (!PlayerPrefsManager.vistoTutorial) {
			PlayerPrefsManager.vistoTutorial = true;
			(Instantiate(Resources.Load("Prefab/TutorialStandalone")) as GameObject).transform.parent = transform;
		}
		PopupVota.ContaApertura();
		CaricaListaSfide(true);
	}

	public void CaricaListaSfide (bool abilitaFMP) {
		StartCoroutine(CaricaListaSfideIterator(null, abilitaFMP));
	}

	/// <summary>
	/// With no data, asks the server (an offline player has no server list; on an error the last
	/// list stays); with data (lastSfide), only rebuilds. Ends once the rows are built, with the
	/// wait popup hidden and input as abilitaFMP says.
	/// </summary>
	public IEnumerator CaricaListaSfideIterator (JObject data = null, bool abilitaFMP = true) {
		if (data == null && GlobalManager.instance.loginModality != LoginModality.Offline) {
			scroll.LockAll(true);
			AggiornamentoLista.instance.ResetThings();
			AggiornamentoLista.instance.GoToRightPosition();
			// The message credits and trials (GlobalManager.userValute), which the chat and the rounds read:
			// again at each load, as the end of a challenge adds message credits on the server.
			MMLib.instance.storageService.FindDocumentByKeyValue("TestDb", "Valute_Collection", "Username", GlobalManager.instance.username, new ValuteCallback());
			// RunRemoteCode drops a call made while another one runs.
			while (MMLib.instance.IsWorking)
				yield return null;
			// The coins (GlobalManager.instance.crediti and textCrediti), which the server adds to as well.
			BoughtSectionsManager.UpdateSections();
			while (MMLib.instance.IsWorking)
				yield return null;
			bool risposto = false;
			data = lastSfide;
			MMLib.instance.numbersService.GetChallenges(GlobalManager.instance.sessionId,
				(json) => { data = json; risposto = true; },
				(errorCode, errorDesc) => risposto = true);
			while (!risposto)
				yield return null;
		}
		lastSfide = data;
		dizionarioAllenamenti = null;	// the list shows the sets as saved: a round left unfinished is not kept
		float altezza = CostruisciLista(Decomprimi(data));
		AggiornamentoLista.instance.ReStart();
		UnLockAllDragBoxes();
		AdattaScroll(altezza);
		StartCoroutine(scroll.transform.MoveToLocalPosition(posizioneLista, 0.25f, new Interpolation(Interpolate.EaseOutCubic)));
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		GlobalManager.instance.fmp.enabled = abilitaFMP;
	}

	/// <summary>The GetChallenges answer: Success is the JSON array, or its gzip in base64.</summary>
	static ListaSfideFromMMLib[] Decomprimi (JObject data) {
		if (data == null)
			return new ListaSfideFromMMLib[0];
		// updatedAt stays the server's text, as RiassuntoMultiManager.Init parses it.
		JsonSerializerSettings testuale = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
		if (data["Success"].Type == JTokenType.Array)
			return JsonConvert.DeserializeObject<ListaSfideFromMMLibContainer>(data.ToString(), testuale).Success;
		string compresso = JsonConvert.DeserializeObject<ListaSfideFromMMLibContainerCompressed>(data.ToString()).Success;
		using (GZipInputStream gz = new GZipInputStream(new MemoryStream(Convert.FromBase64String(compresso))))
		using (StreamReader sr = new StreamReader(gz))
			return JsonConvert.DeserializeObject<ListaSfideFromMMLib[]>(sr.ReadToEnd(), testuale);
	}

	static string Avversario (ListaSfideFromMMLib s) {
		return s.P0 == GlobalManager.instance.username ? s.P1 : s.P0;
	}

	/// <summary>
	/// Challenges whose id is in &lt;user&gt;IGNORE_LIST or whose opponent is blocked are left out;
	/// idUtentiInSfida holds every opponent of a challenge still open. Gives the rows' height.
	/// </summary>
	float CostruisciLista (ListaSfideFromMMLib[] sfide) {
		RimuoviListaSfide();
		string io = GlobalManager.instance.username;
		HashSet<string> ignorate = JsonConvert.DeserializeObject<HashSet<string>>(PlayerPrefs.GetString(io + "IGNORE_LIST", "[]"));
		string[] bloccati = JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati);
		idUtentiInSfida = sfide.Where(s => s.Status == "Pending" || s.Status == "Running").Select(s => Avversario(s)).Distinct().ToList();
		List<ListaSfideFromMMLib> visibili = sfide.Where(s => !ignorate.Contains(s.Id) && !bloccati.Contains(Avversario(s))).ToList();

		float y = 0f;
		y = Sezione("DA_ACCETTARE_CAPS", visibili.Where(s => s.Status == "Pending" && s.P1 == io), y, (gl, s) => {
			Bottone(gl.buttons[1], "Accetta_", s, () => AzioneSfida((sid, ok, ko) => MMLib.instance.numbersService.AcceptChallenge(sid, s.Id, ok, ko)));
			Bottone(gl.buttons[2], "Rifiuta_", s, () => Conferma(string.Format("DOMANDA_RIFIUTA_SFIDA".t(), Avversario(s)),
				() => AzioneSfida((sid, ok, ko) => MMLib.instance.numbersService.RefuseChallenge(sid, s.Id, ok, ko))));
		});
		y = Sezione("IN_ATTESA_CAPS", visibili.Where(s => s.Status == "Pending" && s.P0 == io), y, (gl, s) => {
			Testo(gl.textMeshes[1], "TOCCA_A_LUI".t());
			Bottone(gl.buttons[2], "Elimina_", s, () => Conferma(string.Format("DOMANDA_ELIMINA_SFIDA".t(), Avversario(s)),
				() => AzioneSfida((sid, ok, ko) => MMLib.instance.numbersService.DismissChallenge(sid, s.Id, ok, ko))));
		});
		y = Sezione("IN_CORSO_CAPS", visibili.Where(s => s.Status == "Running"), y, (gl, s) => {
			Round ultimo = s.Rounds.LastOrDefault();
			bool tocca = ultimo == null || (s.P0 == io ? ultimo.P0Data : ultimo.P1Data).Status == "NOT_PLAYED";
			Testo(gl.textMeshes[1], (tocca ? "TOCCA_A_TE" : "TOCCA_A_LUI").t());
			gl.buttons[0].ClickButtonEvent += (b, t) => ApriRiassunto(s);
		});
		y = Sezione("CONCLUSE_CAPS", visibili.Where(s => s.Status == "Completed" || s.Status == "Quitted"), y, (gl, s) => {
			string esito = s.Status == "Quitted" ? "SFIDA_ABBANDONATA" : string.IsNullOrEmpty(s.Winner.Username) ? "PAREGGIO_CAPS"
				: s.Winner.Username == io ? "SFIDA_VINTA" : "SFIDA_PERSA";
			Testo(gl.textMeshes[1], esito.t());
			gl.buttons[0].ClickButtonEvent += (b, t) => ApriRiassunto(s);
			Bottone(gl.buttons[2], "Rimuovi_", s, () => Conferma("DOMANDA_RIMUOVI_SFIDA".t(),
				() => AzioneSfida((sid, ok, ko) => MMLib.instance.numbersService.HideChallenges(sid, new string[] { s.Id }, ok, ko))));
		});
		return SezioneAllenamenti(y);
	}

	float Sezione (string titolo, IEnumerable<ListaSfideFromMMLib> sfide, float y, Action<GenericLinker, ListaSfideFromMMLib> prepara) {
		if (!sfide.Any())
			return y;
		y = Intestazione(titolo, y);
		foreach (ListaSfideFromMMLib s in sfide) {
			GenericLinker gl = NuovaRiga(rigaSfidaPrefab, ref y).GetComponent<GenericLinker>();
			gl.sfida = s;
			gl.name = "Sfida_" + Avversario(s);
			Testo(gl.textMeshes[0], Avversario(s));
			Testo(gl.textMeshes[1], string.Empty);
			gl.buttons[1].gameObject.SetActive(false);
			gl.buttons[2].gameObject.SetActive(false);
			prepara(gl, s);
		}
		return y;
	}

	float SezioneAllenamenti (float y) {
		if (allenamenti.Count == 0)
			return y;
		y = Intestazione("ALLENAMENTO_CAPS", y);
		int n = 0;
		foreach (KeyValuePair<string, AllenamentoData[]> kv in allenamenti.Reverse()) {
			AllenamentoButton ab = NuovaRiga(rigaAllenamentoPrefab, ref y).GetComponent<AllenamentoButton>();
			string key = kv.Key;
			ab.key = key;
			ab.ad = kv.Value;
			ab.name = "AllenamentoSalvato_" + n;
			ab.x.name = "EliminaAllenamento_" + n++;
			ab.GetComponent<ButtonBehaviour>().ClickButtonEvent += (b, t) => ApriAllenamento(key);
			Testo(ab.text, "ALLENAMENTO".t());
			Testo(ab.text1, kv.Value.Count(a => a.played) + "/" + kv.Value.Length + " - " + kv.Value.Sum(a => a.punteggio) + " " + "PUNTI".t());
			ab.x.ClickButtonEvent += (b, t) => Conferma("DOMANDA_ELIMINA_ALLENAMENTO".t(), () => {
				allenamenti.Remove(key);
				SalvaDizionarioAllenamenti();
				StartCoroutine(CaricaListaSfideIterator(lastSfide, true));
			});
		}
		return y;
	}

	float Intestazione (string titolo, float y) {
		GameObject go = NuovaRiga(intestazionePrefab, ref y, AltezzaIntestazione);
		Testo(go.GetComponentInChildren<tk2dTextMesh>(), titolo.t());
		return y;
	}

	/// <summary>A row under the list scroll, its top at y below the list's top; y moves past it.</summary>
	GameObject NuovaRiga (GameObject prefab, ref float y, float altezza = AltezzaRiga) {
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = scroll.transform;
		go.transform.localPosition = new Vector3(0f, -(y + altezza / 2f), -5f);
		righe.Add(go);
		y += altezza;
		return go;
	}

	static void Testo (tk2dTextMesh t, string testo) {
		t.text = testo;
		t.Commit();
	}

	void Bottone (ButtonBehaviour b, string nome, ListaSfideFromMMLib s, Action azione) {
		b.gameObject.SetActive(true);
		b.name = nome + Avversario(s);
		b.ClickButtonEvent += (bb, t) => {
			SoundEffectManager.instance.Play(Audio.Button, 1f);
			azione();
		};
	}

	/// <summary>
	/// The collider covers the rows; a list taller than the screen scrolls within its box, a
	/// shorter one springs back to its place (AggiornamentoLista.ReStart sets that, so this comes after).
	/// </summary>
	void AdattaScroll (float altezza) {
		BoxCollider box = scroll.GetComponent<BoxCollider>();
		float h = Mathf.Max(altezza, AltezzaVisibile);
		box.size = new Vector3(Larghezza, h, 1f);
		box.center = new Vector3(0f, -h / 2f, 0f);
		scroll.useBoxArea = altezza > AltezzaVisibile;
		scroll.boxArea = new Bounds(new Vector3(0f, posizioneLista.y - AltezzaVisibile / 2f, posizioneLista.z), new Vector3(Larghezza, AltezzaVisibile, 1000f));
		scroll.returnToStartPosition = !scroll.useBoxArea;
	}

	public void RimuoviListaSfide () {
		foreach (GameObject go in righe)
			Destroy(go);
		righe.Clear();
	}

	/// <summary>The saved training sets (key -> its 3 rounds) of the player, the same arrays AllenamentoManager plays.</summary>
	public Dictionary<string, AllenamentoData[]> allenamenti {
		get {
			if (dizionarioAllenamenti == null)
				dizionarioAllenamenti = JsonConvert.DeserializeObject<Dictionary<string, AllenamentoData[]>>(
					PlayerPrefs.GetString(GlobalManager.instance.username + "DIZIONARIO_ALLENAMENTI", "{}"));
			return dizionarioAllenamenti;
		}
	}

	public void SalvaDizionarioAllenamenti () {
		PlayerPrefs.SetString(GlobalManager.instance.username + "DIZIONARIO_ALLENAMENTI", JsonConvert.SerializeObject(allenamenti));
	}

	public void UnLockAllDragBoxes () {
		foreach (DragBoxBehaviour d in GetComponentsInChildren<DragBoxBehaviour>(true))
			d.UnlockAll();
	}

	/// <summary>The chat section in place of the menu, which its back button shows again.</summary>
	void ApriChat (ButtonBehaviour b, TouchSample t) {
		if (Offline())
			return;
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		ChatSectionFSM chatSection = (Instantiate(Resources.Load("Prefab/Chat")) as GameObject).GetComponent<ChatSectionFSM>();
		transform.localPosition += Vector3.up * 100000;
		chatSection.backButton.ClickButtonEvent += (bb, tt) => {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
			Destroy(chatSection.gameObject);
			transform.localPosition = Vector3.zero;
		};
	}

	/// <summary>My statistics, once bought (else the popup that sells them), in place of the menu.</summary>
	void ApriStatistiche (ButtonBehaviour b, TouchSample t) {
		if (Offline())
			return;
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		if (!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche")) {
			Instantiate(Resources.Load("Prefab/PopupStatistiche"));
			return;
		}
		GlobalManager.instance.fmp.enabled = false;
		StatisticsSectionFSM sezione = (Instantiate(Resources.Load("Prefab/Statistiche")) as GameObject).GetComponent<StatisticsSectionFSM>();
		Sezione(sezione.gameObject, sezione.backButton);
		sezione.InitializeStatisticsList();
	}

	void ApriAchievements (ButtonBehaviour b, TouchSample t) {
		if (Offline())
			return;
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		AchievementSectionFSM sezione = (Instantiate(Resources.Load("Prefab/Achievements")) as GameObject).GetComponent<AchievementSectionFSM>();
		Sezione(sezione.gameObject, sezione.backButton);
		sezione.InitializeAchievementsList();
	}

	/// <summary>A section in place of the menu; its back button shows the menu again.</summary>
	void Sezione (GameObject sezione, ButtonBehaviour indietro) {
		transform.localPosition += Vector3.up * 100000;
		indietro.ClickButtonEvent += (bb, tt) => {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
			Destroy(sezione);
			transform.localPosition = Vector3.zero;
			GlobalManager.instance.fmp.enabled = true;
		};
	}

	/// <summary>The settings, on their own camera, in place of the menu; their root back button closes them.</summary>
	void ApriImpostazioni (ButtonBehaviour b, TouchSample t) {
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		GlobalManager.instance.fmp.enabled = false;
		SettingsSectionFSM impostazioniSection = (Instantiate(Resources.Load("Prefab/Impostazioni")) as GameObject).GetComponent<SettingsSectionFSM>();
		impostazioniSection.Init();
		transform.localPosition += Vector3.up * 100000;
		impostazioniSection.back.ClickButtonEvent += (bb, tt) => {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
			Destroy(impostazioniSection.gameObject);
			transform.localPosition = Vector3.zero;
			GlobalManager.instance.fmp.enabled = true;
		};
	}

	// ---- row actions

	void ApriRiassunto (ListaSfideFromMMLib s) {
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		GameObject riassunto = Instantiate(Resources.Load("Prefab/RiassuntoMulti")) as GameObject;
		riassunto.GetComponent<RiassuntoMultiManager>().Init(s.Id, s.updatedAt);
		GlobalManager.instance.fmp.enabled = false;
	}

	/// <summary>A confirmation popup (with its own camera, menu input off meanwhile); "yes" runs si.</summary>
	void Conferma (string testo, Action si) {
		GlobalManager.instance.fmp.enabled = false;
		GameObject popup = Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
		PopupConferma pc = popup.GetComponent<PopupConferma>();
		pc.Text = testo;
		StartCoroutine(pc.corpo.transform.Bounce());
		pc.no.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.Button, 1f);
			Destroy(popup);
			GlobalManager.instance.fmp.enabled = true;
		};
		pc.si.ClickButtonEvent += (b, t) => {
			SoundEffectManager.instance.Play(Audio.Button, 1f);
			Destroy(popup);
			si();
		};
	}

	/// <summary>A challenge request, then the list again (also after an error: the challenge may have changed).</summary>
	void AzioneSfida (Action<string, Action<JObject>, Action<int, string>> chiama) {
		GlobalManager.instance.fmp.enabled = false;
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		chiama(GlobalManager.instance.sessionId, (json) => CaricaListaSfide(true), (errorCode, errorDesc) => {
			Errore(errorCode, errorDesc);
			CaricaListaSfide(true);
		});
	}

	void Errore (int errorCode, string errorDesc) {
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		GlobalManager.instance.fmp.enabled = true;
		string testo = errorCode == NessunAvversario ? "NESSUN_UTENTE_TROVATO" : "GENERIC_ERROR";
		PopupConferma.initAcknowledgeAlert(transform, true, testo.t());
	}

	/// <summary>An offline player is asked to log in (back to the login screen) for the online parts.</summary>
	bool Offline () {
		if (GlobalManager.instance.loginModality != LoginModality.Offline)
			return false;
		Conferma("POPUP_LOGGA_DOMANDA".t(), () => {
			GlobalManager.instance.fmp.enabled = true;
			GlobalManager.instance.ReloadLevel();
		});
		return true;
	}

	// ---- pages

	IEnumerator Vai (GameObject pagina, bool avanti) {
		GlobalManager.instance.fmp.enabled = false;
		yield return StartCoroutine(Scorri(paginaAttuale, pagina, avanti));
		FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
		GlobalManager.instance.fmp.enabled = true;
	}

	/// <summary>Going on, the new page comes from the right and the old one leaves to the left; going back, the other way.</summary>
	IEnumerator Scorri (GameObject da, GameObject a, bool avanti) {
		if (a == paginaAttuale)
			yield break;
		if (avanti)
			provenienza[a] = da;
		paginaAttuale = a;
		indietro.gameObject.SetActive(a != paginaUno);
		float verso = avanti ? 1f : -1f;
		a.transform.localPosition = new Vector3(Larghezza * verso, 0f, a.transform.localPosition.z);
		yield return StartCoroutine(this.RunParallel(
			da.transform.MoveToLocalPosition(new Vector3(-Larghezza * verso, 0f, da.transform.localPosition.z), 0.25f, new Interpolation(Interpolate.EaseOutCubic)),
			a.transform.MoveToLocalPosition(new Vector3(0f, 0f, a.transform.localPosition.z), 0.25f, new Interpolation(Interpolate.EaseOutCubic))));
	}

	public IEnumerator BackToPagina1From2Iterator () {
		yield return StartCoroutine(Scorri(paginaDue, paginaUno, false));
	}

	public IEnumerator BackToPagina2From4Iterator () {
		yield return StartCoroutine(Scorri(paginaQuattro, paginaDue, false));
	}

	public IEnumerator BackToPagina2From6Iterator () {
		yield return StartCoroutine(Scorri(paginaSei, paginaDue, false));
	}

	// ---- a new game

	void GiocaConCasuale (ButtonBehaviour b, TouchSample t) {
		if (Offline())
			return;
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		GlobalManager.instance.fmp.enabled = false;
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		MMLib.instance.numbersService.SendRandomChallenge(GlobalManager.instance.sessionId, (json) => {
			CaricaListaSfide(true);
			StartCoroutine(BackToPagina1From2Iterator());
		}, Errore);
	}

	void GiocaConFacebook (ButtonBehaviour b, TouchSample t) {
		if (Offline())
			return;
		if (string.IsNullOrEmpty(GlobalManager.instance.facebookId)) {
			Conferma("POPUP_LOGGA_FB_DOMANDA".t(), () => {
				GlobalManager.instance.fmp.enabled = true;
				GlobalManager.instance.ReloadLevel();
			});
			return;
		}
		ApriElenco(paginaQuattro, amiciFacebook, "FACEBOOK_CAPS", "NESSUN_AMICO_FACEBOOOK_CLASSIFICA",
			(sid, ok, ko) => MMLib.instance.numbersService.GetPlayWithFacebookFriendsUsers(sid, ok, ko), LeggiFacebook);
	}

	void Cerca (ButtonBehaviour b, TouchSample t) {
		if (filtro.Length < 4) {
			StartCoroutine(istruzioniRicerca.transform.Bounce());
			return;
		}
		ApriElenco(paginaSei, amici, "UTENTI_TROVATI_CAPS", "NESSUN_UTENTE_TROVATO",
			(sid, ok, ko) => MMLib.instance.numbersService.GetChallengeableUsers(sid, filtro, ok, ko), LeggiTrovati);
	}

	/// <summary>Asks for a list of players, fills the page's ScrollAmiciFacebook (which invites or challenges) and shows the page.</summary>
	void ApriElenco (GameObject pagina, ScrollAmiciFacebook elenco, string etichetta, string testoVuoto,
	                 Action<string, Action<JObject>, Action<int, string>> chiama, Func<JObject, FacebookFriendUser[]> leggi) {
		if (Offline())
			return;
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		GlobalManager.instance.fmp.enabled = false;
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		chiama(GlobalManager.instance.sessionId, (json) => {
			Testo(elenco.testoNoAmici, testoVuoto.t().Replace("#", "\n"));
			elenco.testoNoAmici.gameObject.SetActive(false);
			elenco.InitializeListaAmici(leggi(json), etichetta);
			// One name per row for the host: the action and the player.
			foreach (AmicoFacebook af in elenco.scroll.GetComponentsInChildren<AmicoFacebook>())
				af.bb.name = (af.fu.taf == TipoAmicoFacebook.DaInvitare ? "Invita_" : af.fu.taf == TipoAmicoFacebook.GiaSfidato ? "GiaSfidato_" : "Gioca_") + af.fu.Username;
			StartCoroutine(Vai(pagina, true));
		}, Errore);
	}

	static FacebookFriendUser[] Tipo (FacebookFriendUser[] utenti, TipoAmicoFacebook taf) {
		foreach (FacebookFriendUser u in utenti ?? new FacebookFriendUser[0])
			u.taf = taf;
		return utenti ?? new FacebookFriendUser[0];
	}

	static FacebookFriendUser[] LeggiAmici (JObject json) {
		CalnezaFriendUserGroup g = JsonConvert.DeserializeObject<GetPlayWithCalnezaFriendsUsersAnswerContainer>(json.ToString()).Success;
		return Tipo(g.FriendsThatPlayNumbersThatAreNotInAChallenge, TipoAmicoFacebook.DaSfidare)
			.Concat(Tipo(g.FriendsThatDontPlayNumbers, TipoAmicoFacebook.DaSfidare))
			.Concat(Tipo(g.FriendsThatPlayNumbersThatAreInAChallenge, TipoAmicoFacebook.GiaSfidato)).ToArray();
	}

	static FacebookFriendUser[] LeggiRecenti (JObject json) {
		CalnezaRecentUserGroup g = JsonConvert.DeserializeObject<GetPlayWithRecentUsersAnswerContainer>(json.ToString()).Success;
		return Tipo(g.allRecentNotInAChallenge, TipoAmicoFacebook.DaSfidare)
			.Concat(Tipo(g.allRecentInAChallenge, TipoAmicoFacebook.GiaSfidato)).ToArray();
	}

	static FacebookFriendUser[] LeggiFacebook (JObject json) {
		FacebookFriendUserGroup g = JsonConvert.DeserializeObject<GetPlayWithFacebookFriendsUsersAnswerContainer>(json.ToString()).Success;
		return Tipo(g.FacebookFriendsThatAreCalnezaUsersThatPlayNumbersThatAreNotInAChallenge, TipoAmicoFacebook.DaSfidare)
			.Concat(Tipo(g.FacebookFriendsThatAreCalnezaUsersThatDontPlayNumbers, TipoAmicoFacebook.DaSfidare))
			.Concat(Tipo(g.FacebookFriendsThatAreCalnezaUsersThatPlayNumbersThatAreInAChallenge, TipoAmicoFacebook.GiaSfidato))
			.Concat(Tipo(g.FacebookFriendsThatAreNotCalnezaUsers, TipoAmicoFacebook.DaInvitare)).ToArray();
	}

	static FacebookFriendUser[] LeggiTrovati (JObject json) {
		FindPlainUserSuccess g = JsonConvert.DeserializeObject<FindPlainUserSuccessAnswer>(json.ToString()).Success;
		return (g.ChalleangeableUserFound ?? new PlainUser[0]).Select(u => new FacebookFriendUser(u.Username, string.Empty, TipoAmicoFacebook.DaSfidare))
			.Concat((g.NotChalleangeableUserFound ?? new PlainUser[0]).Select(u => new FacebookFriendUser(u.Username, string.Empty, TipoAmicoFacebook.GiaSfidato))).ToArray();
	}

	// ---- training

	/// <summary>A new set of three boards under a new key; it is saved at the end of its first round.</summary>
	void NuovoAllenamento (ButtonBehaviour b, TouchSample t) {
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		string key = DateTime.Now.Ticks + string.Empty;
		allenamenti[key] = new AllenamentoData[] { new AllenamentoData(new List<int>()), new AllenamentoData(new List<int>()), new AllenamentoData(new List<int>()) };
		GiocaAllenamento(key);
	}

	/// <summary>The set's first round not played yet; the menu leaves the screen until the board sends it back.</summary>
	void GiocaAllenamento (string key) {
		GlobalManager.instance.fmp.enabled = false;
		transform.localPosition = Vector3.up * 10000f;
		AllenamentoManager am = (Instantiate(Resources.Load("Prefab/Allenamento")) as GameObject).GetComponent<AllenamentoManager>();
		am.Initialize(allenamenti[key], Array.FindIndex(allenamenti[key], a => !a.played), key);
	}

	/// <summary>A saved set's preview (its own input; the menu's is off meanwhile): continue it, or close.</summary>
	void ApriAllenamento (string key) {
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		GlobalManager.instance.fmp.enabled = false;
		AnteprimaAllenamento ap = (Instantiate(Resources.Load("Prefab/AnteprimaAllenamento")) as GameObject).GetComponent<AnteprimaAllenamento>();
		ap.key = key;
		ap.ads = allenamenti[key];
		ap.Initialize(ap.ads);
		Testo(ap.totale, ap.ads.Sum(a => a.punteggio) + string.Empty);
		if (ap.ads.All(a => a.played)) {
			ap.bbs[0].transform.localScale = Vector3.zero;
			ap.avantiDimmed.transform.localScale = Vector3.one;
		}
		ap.bbs[0].ClickButtonEvent += (bb, t) => {
			Destroy(ap.gameObject);
			GiocaAllenamento(key);
		};
		ap.bbs[1].ClickButtonEvent += (bb, t) => {
			SoundEffectManager.instance.Play(Audio.ButtonBack, 1f);
			Destroy(ap.gameObject);
			GlobalManager.instance.fmp.enabled = true;
		};
	}

	// ---- pass-and-play

	/// <summary>
	/// Bought (its item, or the server's section): the players' names in the menu's place, then the
	/// match. Not bought: the notice that the shop unlocks it.
	/// </summary>
	void PassAndPlay (ButtonBehaviour b, TouchSample t) {
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		if (!PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.passandplay")) {
			PopupConferma.initAcknowledgeAlert(transform, true, "AVVISO_SBLOCCO_PAP".t());
			return;
		}
		Instantiate(Resources.Load("Prefab/ImpostazioniPaP"));
	}

	// ---- the leaderboard

	void ApriClassifica (ButtonBehaviour b, TouchSample t) {
		if (Offline())
			return;
		SoundEffectManager.instance.Play(Audio.Button, 1f);
		GlobalManager.instance.fmp.enabled = false;
		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
		MMLib.instance.leaderboardService.GetLeaderboard(GlobalManager.instance.sessionId, (json) => {
			classificaInfo = JsonConvert.DeserializeObject<LeaderboardInfoContainer>(json.ToString()).Success;
			MostraClassifica(true);
			StartCoroutine(Vai(paginaCinque, true));
		}, Errore);
	}

	/// <summary>The world top (with the players around me when I am not in it) or the top among my friends and me.</summary>
	void MostraClassifica (bool mondo) {
		foreach (GameObject go in righeInClassifica)
			Destroy(go);
		righeInClassifica.Clear();
		MeInLeaderboard io = classificaInfo.myPositionAndRank.FirstOrDefault();
		Testo(miaPosizione, io == null ? "-" : io.position + "° (" + Mathf.RoundToInt(io.rating) + ")");
		List<LeaderboardUser> utenti = (mondo ? classificaInfo.topWorldRankers : classificaInfo.topFriendsRankers).ToList();
		if (mondo && io != null && io.position > utenti.Count) {
			int top = utenti.Count;
			utenti.Add(null);	// a gap before the players around me
			utenti.AddRange(classificaInfo.myScoreUpArray.Where(u => u.posizione > top));
			utenti.Add(new LeaderboardUser { username = GlobalManager.instance.username, rating = io.rating, posizione = io.position, avatar = GlobalManager.instance.myAvatarUrl });
			utenti.AddRange(classificaInfo.myScoreDownArray);
		}
		Testo(testoNessunAmico, "NESSUN_AMICO_CLASSIFICA".t().Replace("#", "\n"));
		testoNessunAmico.gameObject.SetActive(!mondo && utenti.Count <= 1);
		for (int i = 0; i < utenti.Count; i++) {
			LeaderboardUser u = utenti[i];
			if (u == null)
				continue;
			GameObject riga = Instantiate(rigaClassificaPrefab) as GameObject;
			riga.transform.parent = righeClassifica;
			riga.transform.localPosition = Vector3.down * (i * AltezzaRigaClassifica);
			GenericLinker gl = riga.GetComponent<GenericLinker>();
			Testo(gl.textMeshes[0], u.posizione + ".");
			Testo(gl.textMeshes[1], u.username);
			Testo(gl.textMeshes[2], Mathf.RoundToInt(u.rating) + string.Empty);
			// The row waits inactive until its username is set: OnEnable loads that avatar.
			riga.GetComponent<UtenteLeaderboard>().usernameTemp = u.username;
			riga.SetActive(true);
			righeInClassifica.Add(riga);
		}
		// From the top, down to the last row at the bottom of the window.
		scrollClassifica.scrollContentRoot.localPosition = new Vector3(0f, 0f, scrollClassifica.scrollContentRoot.localPosition.z);
		scrollClassifica.upperLimit = Mathf.Max(0, Mathf.RoundToInt(utenti.Count * AltezzaRigaClassifica - AltezzaVisibile));
	}
}
