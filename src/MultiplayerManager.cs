/*
 * Runs one timed multiplayer round of a number-path game on a sixteen-cell grid. Initialize fills
 * the cells from the match data, queues the target numbers, saves a pending round locally and
 * starts a three-second countdown. After the countdown, cell taps and board touches are wired up
 * and the timer starts. Tapping adjacent cells builds a path whose sum is checked against the
 * current target when the finger lifts (StopComposing), with scores, combos and best paths written
 * into the shared PlayerRoundData. When time runs out, TimerIterator stores the round in the
 * challenge, sends it to the server, shows the summary, syncs achievements and destroys the object
 * once its status counter reaches three.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using IxdeVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MultiplayerManager : MonoBehaviour
{  
	/// <summary>
	/// Grid cells; Initialize writes indices 0 to 15, so the list must hold at least sixteen
	/// entries.
	/// </summary>
	public List<Casella> matrice;
	/// <summary>
	/// Current path in tap order; the last entry is the tail checked for adjacency, and the one
	/// before it is the undo target.
	/// </summary>
	public List<Casella> selezionati;
	public TouchableBehavior plancia;	

	public tk2dTextMesh puntiText;

	public tk2dTextMesh tempoText;

	public tk2dTextMesh daTrovareText;

	public tk2dTextMesh sommaParzialeText;	

	public GreenManager gm;

	public BarraComboManager bcm;

	public ButtonBehaviour aiutoStriscia;

	public ButtonBehaviour aiutoDoppio;

	public ButtonBehaviour aiutoStop;

	/// <summary>
	/// Seconds of freeze left; while positive, this drains instead of the round timer.
	/// </summary>
	float secondaryTimer;

	public string riassuntoPrefabPath;

	/// <summary>
	/// This round's record, also added to prds, so each save of prds includes its latest values.
	/// </summary>
	private PlayerRoundData prd;

	/// <summary>
	/// Solution paths keyed by target number as a decimal string; each value lists cell indices,
	/// used for the hint tint and the theoretical maximum length.
	/// </summary>
	Dictionary<string, int[]> soluzioni; 
	
	/// <summary>
	/// The label text is the only storage, so it must always hold an integer for the getter to
	/// parse.
	/// </summary>
	private int sommaParziale
	{
		get{ return int.Parse(sommaParzialeText.text); }
		set{  
			sommaParzialeText.text = value + ""; 
			sommaParzialeText.Commit();
		}
	}

	/// <summary>
	/// Round length in seconds.
	/// </summary>
	float timer = 120f;

	/// <summary>
	/// Also stored only in its label; set to -1 once the target queue is empty.
	/// </summary>
	private int daTrovareInt
	{
		get{ return int.Parse(daTrovareText.text); }
		set
		{ 
			daTrovareText.text = value + "";
			daTrovareText.Commit();
		}
	}


	
	/// <summary>
	/// Targets still to show, consumed from the front.
	/// </summary>
	List<int> daTrovare = new List<int>();

	string sfidaId;

	ListaSfideFromMMLib sfida;	

	List<PlayerRoundData> prds;

	int indiceRound;

	float pitch = 1;
	
	/// <summary>
	/// Last whole second that played a tick, so each second under ten sounds only once.
	/// </summary>
	int oldSeconds = 120;
	
	public GameObject copriPartita;
	
	public tk2dTextMesh testoCountdown;

	bool doppiPunti;

	List<AchievementLogicController.Achies> achiSbloccati = new List<AchievementLogicController.Achies>();

	/// <summary>
	/// Path-hint uses left for the whole challenge: 6 minus the hints recorded in earlier rounds,
	/// or 0 without the trial or item.
	/// </summary>
	int seiAPartita;
	
	/// <summary>
	/// Path-hint uses for this round: 3 with the trial or item, spent before the per-challenge
	/// count.
	/// </summary>
	int treAMatch;

	/// <summary>
	/// Double-points uses left for the challenge, worked out like seiAPartita from
	/// moltiplicatoriUsatiSuSei.
	/// </summary>
	int doppioSeiAPartita;
	
	/// <summary>
	/// Double-points uses for this round, spent before doppioSeiAPartita.
	/// </summary>
	int  doppioTreAMatch;
	
	public Color startAiuto;
	
	public Color endAiuto;

	/// <summary>
	/// Consecutive correct paths; a wrong path resets it to 0.
	/// </summary>
	int comboAttuale;

	/// <summary>
	/// Allows one undo step until another cell is added or a wrong path ends.
	/// </summary>
	bool undoUsato;

	/// <summary>
	/// Targets already shown, so CambiaValoreDaTrovare skips repeats.
	/// </summary>
	List<int> numeriTrovati = new List<int>();

	IEnumerator TimerIterator ()
	{		
		// Short pause before the clock starts moving.
		yield return new WaitForSeconds(0.75f);
		while(timer > 0)
		{			
			if(secondaryTimer > 0)
				secondaryTimer -= Time.deltaTime;
			else
			               timer -= Time.deltaTime;
			if(timer < 0.0f)
				timer = 0.0f;
			// Under ten seconds, each change of the whole second plays a tick and a bounce, and
			// reaching 0 plays the game-over sound. For example, timer 9.02 gives 9, and the next
			// frame at 8.99 gives 8, which triggers a tick.
			int seconds = (int)(timer) % 60;
			if(timer < 10.0f)
			{
				tempoText.color = new Color(193.0f / 255.0f, 91.0f / 255.0f, 90.0f / 255.0f, 1.0f);
				if(seconds != oldSeconds)
				{
					if(seconds > 0)
						SoundEffectManager.instance.Play(Audio.TimeOut, 1.0f);
					else
						SoundEffectManager.instance.Play(Audio.GameOver, 1.0f);
					StartCoroutine(tempoText.transform.Bounce());
					oldSeconds = seconds;
				}
			}
			
			
			// Minutes come from floor(timer/60); seconds are whole seconds mod 60 passed through
			// ToTime. For example, 75.3 gives 1 and 15.
			tempoText.text = string.Format("{0}:{1}",Mathf.Max(0, Mathf.FloorToInt(timer/60.0f)).ToString(),(((int)(timer)) % 60).ToTime());
			tempoText.Commit();
			yield return null;
		}		
		
		GlobalManager.instance.fmp.enabled = false;
		// Scores any path still held when time ran out, so it counts in the record.
		StopComposing();

		// The local record goes into the last round only when the slot for this user is still
		// NOT_PLAYED; the error summary below reads it from there.
		if(sfida.Rounds[sfida.Rounds.Length -1].P0Data.Status == "NOT_PLAYED" && GlobalManager.instance.username == sfida.P0)
		{
			sfida.Rounds[sfida.Rounds.Length -1].P0Data = prd;
		}

		if(sfida.Rounds[sfida.Rounds.Length -1].P1Data.Status == "NOT_PLAYED" && GlobalManager.instance.username == sfida.P1)
		{
			sfida.Rounds[sfida.Rounds.Length -1].P1Data = prd;
		}

		// Counts finished steps: the ad (or its skip) plus the EndRound reply bring it to 2, and
		// the achievement sync brings it to 3.
		int status = 0;

		// Uploads the user's currency document; the loop below does not wait for it.
		MMLib.instance.storageService.UpdateDocumentByKeyValue("TestDb", "Valute_Collection", "Username", GlobalManager.instance.username,
		                                                       JsonConvert.SerializeObject(GlobalManager.instance.userValute), new ValuteCallback());

		
		yield return StartCoroutine(AnimazioneScomparsa());

		Debug.Log("is video available? " + Vungle.isAdvertAvailable());
		// The ad is offered only in a three-round challenge when the item is not bought. The count
		// goes up when the ad's end event fires.
		if(Vungle.isAdvertAvailable() && sfida.Rounds.Length == 3 && !PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.video"))
		{
			Vungle.displayIncentivizedAdvert(false, GlobalManager.instance.username);
			
			Vungle.onAdEndedEvent += delegate (){				
				status++;
			};			
		}			
		else
		{
			status++;
		}

		// Analytics is sent only after at least one correct path; points are rounded down to a
		// multiple of 5, so 37 becomes 35.
		if(prd.giuste > 0)
		{
			Dictionary<string, string> par = new Dictionary<string, string>();
			par.Add("Numeri trovati", prd.giuste.ToString());
			par.Add("Combo massime", prd.maxCombo.ToString());
			par.Add("Cammino massimo", prd.camminoMassimo.Length.ToString());
			par.Add("Punti", ((prd.punteggio/5)*5).ToString());	
			SpaceBoob.LogEvent("Achievement test values", par);
		}
		           
		PlayerRoundData prdDecrypted = prd;
		// On success, the summary uses the server reply, and the round is removed from the pending
		// list by id so it is not resent. On failure, the summary is built from the local
		// challenge and its last round index.
		MMLib.instance.numbersService.EndRound(GlobalManager.instance.sessionId, sfidaId, JsonConvert.SerializeObject(prdDecrypted), (Newtonsoft.Json.Linq.JObject json2) => {
			GameObject go = Instantiate(Resources.Load(riassuntoPrefabPath)) as GameObject;
			RiassuntoMatchMultiManager r = go.GetComponent<RiassuntoMatchMultiManager>();
			ListaSfideDopoEndTurn s = JsonConvert.DeserializeObject<ListaSfideDopoEndTurn>(json2.ToString());
			r.Initialize(	prdDecrypted.giuste.ToString(),
			             prdDecrypted.maxCombo.ToString(),
			             prdDecrypted.giuste.ToString(),
			             prdDecrypted.camminoMassimo.Length.ToString(),
			             prdDecrypted.maxLunghezzaTeorica.ToString(),
			             prdDecrypted.punteggio,
			             prdDecrypted.camminoMassimo.ToList(),
			             s.Success, 
			             indiceRound,
			             achiSbloccati);	

			status++;

			int indice = -1;
			
			// Keeps the last matching index; ids are random, so one match is expected.
			for(int i = 0; i < prds.Count; i++)
			{
				if(prds[i].id == prd.id)
				{
					indice = i;
				}
			}
			if(indice != -1)
			{
				prds.RemoveAt(indice);
			}

			PlayerPrefsManager.SavePendingRounds(prds);			
		}, (int code, string desc) => {
			
			GameObject go = Instantiate(Resources.Load(riassuntoPrefabPath)) as GameObject;
			RiassuntoMatchMultiManager r = go.GetComponent<RiassuntoMatchMultiManager>();
			r.Initialize(	prdDecrypted.giuste.ToString(),
			             prdDecrypted.maxCombo.ToString(),
			             prdDecrypted.giuste.ToString(),
			             prdDecrypted.camminoMassimo.Length.ToString(),
			             prdDecrypted.maxLunghezzaTeorica.ToString(),
			             prdDecrypted.punteggio,
			             prdDecrypted.camminoMassimo.ToList(),
			             sfida, 
			             sfida.Rounds.Length-1,
			             achiSbloccati);	
			
			status++;	
		});

		FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("LOADING_BASE"));

		// Moves the board off screen while the wait popup shows.
		gameObject.transform.localPosition += new Vector3(-1500.0f, 0,0);
		
		while(status < 2)
		{
			yield return null;
		}

		// Achievements sync only when flagged dirty; both callbacks close the popup and destroy
		// this object.
		if(GlobalManager.instance.alc.dirty)
		{
			MMLib.instance.numbersService.SyncAchies(GlobalManager.instance.sessionId, JsonConvert.SerializeObject(GlobalManager.instance.alc.sa), (Newtonsoft.Json.Linq.JObject j) => {GlobalManager.instance.alc.dirty = false; status++;FullScreenWaitPopupFactory.HideFullScreenWaitPopup();Destroy(gameObject);}, (int i, string s) => { status++; FullScreenWaitPopupFactory.HideFullScreenWaitPopup();Destroy(gameObject); });
		}
		else
		{
			status++;
		}

		
		while(status < 3)
		{
			yield return null;
		}
		GlobalManager.instance.fmp.enabled = true;
		Destroy(gameObject);		
	}
	
	public IEnumerator AnimazioneScomparsa()
	{
		List<IEnumerator> l = new List<IEnumerator>();
		// Each cell gets a random delay from 0 to 19 steps of 0.05 s (0 to 0.95 s), then plays a
		// click, spins by a random angle and falls 800 units over one second. All tweens run
		// together, and this waits until the last one ends.
		foreach(Casella c in matrice)
		{			
			int i = UnityEngine.Random.Range(0, 20);
			l.Add(SoundEffectManager.instance.PlayDelayed(Audio.ButtonGame1, 0.1f, 0.05f * i));
			l.Add(c.transform.LocalRotateTo(new Vector3(0, 0, UnityEngine.Random.Range(-90, 90)), 1.0f, new Interpolation(Interpolate.EaseInCirc), 0.05f * i));
			l.Add(c.transform.MoveToLocalPosition(c.transform.localPosition + Vector3.down * 800.0f, 1.0f, new Interpolation(Interpolate.EaseInCirc), 0.05f * i));
		}
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, l));		
		yield break;		
	}

	void UpdatePrds()
	{
	}

	/// <summary>
	/// Restores the theme music that Initialize muted.
	/// </summary>
	void OnDestroy()
	{				
		SoundEffectManager.instance.audioThemeVolume = 1.0f;
		if(SoundEffectManager.instance.audioTheme != null)
			SoundEffectManager.instance.audioTheme.volume = 1.0f;
	}
	
	/// <summary>
	/// Expects m.G to hold at least sixteen cells and s to be the challenge being played, with
	/// indiceRound as the index of the current round.
	/// </summary>
	public void Initialize(MatrixData m, ListaSfideFromMMLib s, int indiceRound)
	{	
		if(SoundEffectManager.instance.audioTheme != null)
			SoundEffectManager.instance.audioTheme.volume = 0.0f;
		SoundEffectManager.instance.audioThemeVolume = 0.0f;
		this.indiceRound = indiceRound;
		prd = new PlayerRoundData();
		// Three random numbers from 0 to 99998 are joined as text; this id later finds the round
		// in the pending list.
		prd.id = UnityEngine.Random.Range(0, 99999) + "" + UnityEngine.Random.Range(0, 99999) + "" + UnityEngine.Random.Range(0, 99999) + "";
		prd.idSfida = s.Id;
				
		// Saving before play begins means an interrupted round stays pending.
		prds = PlayerPrefsManager.GetPendingRounds();
		prds.Add(prd);		
		
		PlayerPrefsManager.SavePendingRounds(prds);
		
		prd.Status = "Played";
		UpdatePrds();
		PlayerPrefsManager.SavePendingRounds(prds);			
		
		sfida = s;
		sfidaId = sfida.Id;
		daTrovare = m.F.ToList();
		soluzioni = m.S;
		for(int i = 0; i < 16; i++)
		{
			matrice[i].numero =  m.G[i].N;
			matrice[i].indice =  m.G[i].I;
			// Maps the cell's bonus code; any code other than 0 to 3 leaves the cell's previous
			// bonus in place.
			switch (m.G[i].P) {
				case 0:
					matrice[i].tb = TipoBonus.DoppiaEspressione;
					break;
				case 1:
					matrice[i].tb = TipoBonus.None;
					break;
				case 2:
					matrice[i].tb = TipoBonus.DoppiaCasella;
					break;
				case 3:
					matrice[i].tb = TipoBonus.TriplaCasella;
					break;
			}
			matrice[i].GetComponent<BoxCollider>().size =  new Vector3(100,100,0);
		}
		selezionati = new List<Casella>();
		sommaParziale = 0;
		// Shows the first target and records its solution length.
		CambiaValoreDaTrovare();

		// Parks the star effect far off screen until a double-points touch moves it under the
		// finger.
		stelline.transform.position = Vector3.up * 50000;
		
		StartCoroutine(InitializeIterator());
		MenuPrincipaleManager.instance.RimuoviListaSfide();
	}

	IEnumerator InitializeIterator()
	{
		// Counts 3, 2, 1 at about one-second steps; taps are wired up only afterwards, so taps
		// during the countdown are ignored.
		for(int i = 3; i > 0; i--)
		{			
			testoCountdown.text = i.ToString();
			testoCountdown.Commit();
			SoundEffectManager.instance.Play(Audio.PreCount1, 1.0f);
			StartCoroutine(testoCountdown.transform.Bounce());
			yield return new WaitForSeconds(0.99f);
		}

		for(int i = 0; i < matrice.Count; i++)
			matrice[i].GetComponent<ButtonBehaviour>().PressButtonEvent += CasellaClick;
		       
		testoCountdown.color = new Color(0,0,0,0);
		testoCountdown.Commit();
		        
		// Lifts the cover off the grid once play starts.
		copriPartita.transform.localPosition += Vector3.up * 1500.0f;
		
		StartCoroutine(TimerIterator());
		
		plancia.OneFingerEvent += PlanciaOneFingerEvent;
		

		if(GlobalManager.instance.userValute.provaStriscia3 || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.percorso3"))
			treAMatch = 3;

		// Selects which player's history from earlier rounds to subtract.
		bool iAmP0 = sfida.P0 == GlobalManager.instance.username;
		
		if(GlobalManager.instance.userValute.provaStriscia6 || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.percorso6"))
		{
			seiAPartita = 6;
			
			// Sums the rounds up to and including indiceRound. For example, uses of 2 and 1 in
			// rounds 0 and 1 leave 6 − 3 = 3.
			for(int i = 0; i <= indiceRound; i++)
			{
				if(iAmP0)
					seiAPartita -= sfida.Rounds[i].P0Data.striscieUsateSuSei;
				else
					seiAPartita -= sfida.Rounds[i].P1Data.striscieUsateSuSei;
			}
		} 
		aiutoStriscia.ClickButtonEvent += HandleAiutoStriscia;
		ImpostaAiutoStriscia();
		
		        
		if(GlobalManager.instance.userValute.provaCombo3 || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo3"))
			doppioTreAMatch = 3;
		
		if(GlobalManager.instance.userValute.provaCombo6 || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.turbo6"))
		{
			doppioSeiAPartita = 6;
			
			for(int i = 0; i <= indiceRound; i++)
			{
				if(iAmP0)
					doppioSeiAPartita -= sfida.Rounds[i].P0Data.moltiplicatoriUsatiSuSei;
				else
					doppioSeiAPartita -= sfida.Rounds[i].P1Data.moltiplicatoriUsatiSuSei;
			}
		} 
		
		aiutoDoppio.ClickButtonEvent += HandleAiutoDoppio;
		// Adds a sound on top of HandleAiutoDoppio for the same click.
		aiutoDoppio.ClickButtonEvent += delegate(ButtonBehaviour arg1, TouchSample arg2) {
			SoundEffectManager.instance.Play(Audio.duePerAttack, 1.0f);					
		};
		ImpostaAiutoDoppio();
		
		GlobalManager.instance.fmp.enabled = true;

		// Owning the freeze item gives an automatic ten-second freeze at the start.
		if(PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.freeze"))
		{
			secondaryTimer += 10.0f;
			StartCoroutine(aiutoStop.GetComponent<GreenManager>().UpdateGreen());
			freeze.transform.localScale = Vector3.one;
			StartCoroutine(freeze.LerpAlpha(0.15f, 0, 1.0f, Interpolate.Linear,0));
			StartCoroutine(FreezeAudio());
			SoundEffectManager.instance.Play(Audio.freeze, 1.0f);
			StartCoroutine(RiabilitaInput());			
		}

		// The timeout button works with the trial or the item, but it is dimmed if any round up to
		// indiceRound already used it; otherwise it is always dimmed.
		if(GlobalManager.instance.userValute.provaFreeze || PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.timeout"))
		{			
			aiutoStop.ClickButtonEvent += HandleAiutoStop;
			aiutoStop.GetComponent<GreenManager>().SetPercentage(0.0f);
			for(int i = 0; i <= indiceRound; i++)
			{
				if(iAmP0)
				{
					if(sfida.Rounds[i].P0Data.timeoutUsato)
						DimmaAiuto(aiutoStop);
				}
				else 
				{
					if(sfida.Rounds[i].P1Data.timeoutUsato)
						DimmaAiuto(aiutoStop);
				}
			}
		}
		else
		{
			DimmaAiuto(aiutoStop);
		}

		SoundEffectManager.instance.Play(Audio.PreCount2, 1.0f);
		
		yield break;
	}


	/// <summary>
	/// Five ticks 1.9 s apart, spread over the ten-second freeze.
	/// </summary>
	private IEnumerator FreezeAudio()
	{
		SoundEffectManager.instance.Play(Audio.freezeCount, 1.0f);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount, 1.0f);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount, 1.0f);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount, 1.0f);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount, 1.0f);
	}


	/// <summary>
	/// Fades out and hides the freeze overlay after the same ten seconds that HandleAiutoStop adds.
	/// </summary>
	private IEnumerator RiabilitaInput()
	{
		yield return new WaitForSeconds(10.0f);
		StartCoroutine(freeze.LerpAlpha(0.15f, 1, 0.0f, Interpolate.Linear,0));
		freeze.transform.localScale = Vector3.zero;
	}
	
	public GameObject stelline;

	public tk2dSprite freeze;

	/// <summary>
	/// Adds ten freeze seconds and marks timeoutUsato, which dims the button in later rounds.
	/// </summary>
	void HandleAiutoStop (ButtonBehaviour arg1, TouchSample arg2)
	{
		prd.timeoutUsato = true;
		secondaryTimer += 10.0f;
		freeze.transform.localScale = Vector3.one;
		StartCoroutine(freeze.LerpAlpha(0.15f, 0, 1.0f, Interpolate.Linear,0));
		StartCoroutine(FreezeAudio());
		SoundEffectManager.instance.Play(Audio.freeze, 1.0f);
		DimmaAiuto(aiutoStop);
		GlobalManager.instance.userValute.provaFreeze = false;
		StartCoroutine(aiutoStop.GetComponent<GreenManager>().UpdateGreen());
		StartCoroutine(RiabilitaInput());
	}

	/// <summary>
	/// Double points last until ResettaAiuti clears them after a correct path. The per-round
	/// allowance is spent first, then the per-challenge one, and the per-challenge use is counted
	/// in the record for later rounds.
	/// </summary>
	void HandleAiutoDoppio (ButtonBehaviour arg1, TouchSample arg2)
	{
		doppiPunti = true;
		DimmaAiuto(aiutoDoppio);

		if(doppioTreAMatch > 0)
		{
			GlobalManager.instance.userValute.provaCombo3 = false;
			doppioTreAMatch--;
		}
		else
			if(doppioSeiAPartita > 0)
		{
			if(indiceRound > 1) //se primi 2 round uso itemdalloggedin, poi minus
				GlobalManager.instance.userValute.provaCombo6 = false;
         			
			prd.moltiplicatoriUsatiSuSei++;
			doppioSeiAPartita--;
		}

	}

	private void DimmaAiuto(ButtonBehaviour b)
	{
		b.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(true);
	}
	
	/// <summary>
	/// Dims the button only when both allowances are used up.
	/// </summary>
	private void ImpostaAiutoDoppio()
	{
		if(doppioSeiAPartita < 1 && doppioTreAMatch < 1)
		{
			aiutoDoppio.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(true);
		}
		else
		{
			aiutoDoppio.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(false);
		}
	}
	
	private void ImpostaAiutoStriscia()
	{
		if(seiAPartita < 1 && treAMatch < 1)
		{
			aiutoStriscia.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(true);
		}
		else
		{
			aiutoStriscia.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(false);
		}
	}

	public Color startColor;
	public Color secondaryColor;
	public Color endColor;
	
	/// <summary>
	/// Tints each cell of the stored solution for the current target along a gradient by position.
	/// With four cells, the steps are 0, 0.25, 0.5 and 0.75 from startAiuto toward endAiuto. One
	/// allowance is then spent, and the button stays dimmed until a correct path resets the help
	/// buttons.
	/// </summary>
	void HandleAiutoStriscia (ButtonBehaviour arg1, TouchSample arg2)
	{
		SoundEffectManager.instance.Play(Audio.freezePath, 1.0f);
		//get soluzioni
		List<int>soluzione = soluzioni[daTrovareInt + ""].ToList<int>();
		
		int i  = 0;
		foreach(int ix in soluzione)
		{
			int ix2 = ix;
			matrice.Find(item=>item.indice == ix2).mySprite.color = Interpolate.ColorInterpolation(new Interpolation(Interpolate.Linear), startAiuto, endAiuto, (float)(i++) / soluzione.Count());
		}
		if(treAMatch > 0)
		{
			treAMatch--;
			GlobalManager.instance.userValute.provaStriscia3 = false;
		}
		else
			if(seiAPartita > 0)
		{
			if(indiceRound > 1) //se primi 2 round uso itemdalloggedin, poi minus
				GlobalManager.instance.userValute.provaStriscia6 = false;
			
			prd.striscieUsateSuSei++;
			seiAPartita--;
		}
		
		DimmaAiuto(aiutoStriscia);
	}

	void ResettaAiuti()
	{
		ImpostaAiutoDoppio();
		ImpostaAiutoStriscia();
		doppiPunti = false;
		undoUsato = false;
	}

	void CasellaClick (ButtonBehaviour arg1, TouchSample arg2)
	{
		Casella c = arg1.GetComponent<Casella>();
		if(!selezionati.Contains(c))
		{
			// A new cell is taken only if the path is empty or the cell is in the tail's adjacency
			// list; taps on non-adjacent cells are ignored.
			if(selezionati.Count == 0 || selezionati[selezionati.Count - 1].adiacenti.Contains(c))
			{
				undoUsato = false;
				// Pitch rises 10% per cell and plays capped at 2.5. After ten cells, 1.1^10 ≈
				// 2.59, so it plays at 2.5.
				pitch *= 1.1f;
				SoundEffectManager.instance.Play(Audio.ButtonGame1, Mathf.Min(2.5f, pitch));
				if(c.tb != TipoBonus.None)
					SoundEffectManager.instance.Play(Audio.Bonus, 1.0f);
				
				
				sommaParziale += c.numero;
				selezionati.Add(c);
				c.SetCasellaClicked(true);
				
				// The bar shows the running sum as a fraction of the target.
				gm.StartCoroutine( gm.SetPercentageIterator((float)sommaParziale / (float)daTrovareInt));
			}
		}
		else
		{
			// Undo removes the last cell when the second-to-last is tapped, but only with the undo
			// item, a path of at least two cells and no undo since the last addition.
			if(PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.undo") && selezionati.Count > 1 && !undoUsato)
			{			
				if(selezionati[selezionati.Count-2].indice == c.indice)
				{
					undoUsato = true;
					pitch /= 1.1f;
					SoundEffectManager.instance.Play(Audio.ButtonGame1, Mathf.Min(2.5f, pitch));
					sommaParziale -= selezionati[selezionati.Count-1].numero;
					selezionati[selezionati.Count-1].SetCasellaClicked(false);
					selezionati.RemoveAt(selezionati.Count-1);
					gm.StartCoroutine( gm.SetPercentageIterator((float)sommaParziale / (float)daTrovareInt));
				}
			}			
		}
	}

	bool composing;
	
	bool StopComposing()
	{		
		// A single-cell path is cleared without scoring or changing the combo.
		if(selezionati.Count > 0)
		{
			composing = !composing;
			foreach(Casella cas in selezionati)
			{
				cas.SetCasellaClicked(false);
			}
			
			int punti = 0;
			
			if(selezionati.Count > 1)
			{
				if(sommaParziale == daTrovareInt)
				{
					comboAttuale++;
					bcm.SetCombo(comboAttuale);
					prd.maxCombo = Mathf.Max(comboAttuale, prd.maxCombo);
					
					// For example, three cells, one TriplaCasella and one DoppiaEspressione give 3
					// + 2 = 5, doubled to 10, doubled again by doppiPunti to 20. A combo of 4 adds
					// 1 for 21; the combo bonus is added after the multipliers.
					punti += selezionati.Count;
					List<int> cammino = new List<int>();
					bool doppiaEspressione = false;
					foreach(Casella s in selezionati)
					{
						if(s.tb == TipoBonus.DoppiaCasella)
							punti++;
						if(s.tb == TipoBonus.TriplaCasella)
							punti += 2;
						if(s.tb == TipoBonus.DoppiaEspressione)
							doppiaEspressione = true;
						
						cammino.Add(s.indice);
					}
					if(doppiaEspressione)
						punti *= 2;
					if(doppiPunti)
					{
						SoundEffectManager.instance.Play(Audio.duePerOk, 1.0f);
						punti *= 2;
					}
					if(comboAttuale > 7)
						punti += 5;
					else if(comboAttuale > 5)
						punti += 3;
					else if(comboAttuale > 3)
						punti++;
					
					// Keeps the highest-scoring path so far; punteggioParzialeMassimo holds that
					// score.
					if(prd.cammminoConPiuPunti == null || punteggioParzialeMassimo < punti)
					{
						prd.cammminoConPiuPunti = cammino.ToArray();
					}
					punteggioParzialeMassimo = Mathf.Max(punteggioParzialeMassimo, punti);		
					
					// Keeps the longest path; a tie keeps the earlier one.
					if(prd.camminoMassimo == null || cammino.Count > prd.camminoMassimo.Length)
					{
						prd.camminoMassimo = cammino.ToArray();
						prd.maxLunghezza = cammino.Count;
					}

					prd.numeriTrovati.Add(daTrovareInt + "", cammino.ToArray());
					prd.giuste++;
					// check is recomputed again below once the points are added.
					prd.check = prd.punteggio * prd.giuste;

					// Each achievement update that returns true is collected for the round
					// summary.
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.TreNumeriUnMatch, prd.giuste, 22)) achiSbloccati.Add(AchievementLogicController.Achies.TreNumeriUnMatch);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.CinqueNumeriUnMatch, prd.giuste, 25)) achiSbloccati.Add(AchievementLogicController.Achies.CinqueNumeriUnMatch);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.DieciNumeriUnMatch, prd.giuste, 28)) achiSbloccati.Add(AchievementLogicController.Achies.DieciNumeriUnMatch);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.QuindiciNumeriUnMatch, prd.giuste, 30)) achiSbloccati.Add(AchievementLogicController.Achies.QuindiciNumeriUnMatch);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.TrentaNumeriUnMatch, prd.giuste, 35)) achiSbloccati.Add(AchievementLogicController.Achies.TrentaNumeriUnMatch);
					
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.CombinazioneDueNumeri, selezionati.Count, 7)) achiSbloccati.Add(AchievementLogicController.Achies.CombinazioneDueNumeri);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.CombinazioneCinqueNumeri, selezionati.Count, 8)) achiSbloccati.Add(AchievementLogicController.Achies.CombinazioneCinqueNumeri);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.CombinazioneDieciNumeri, selezionati.Count, 9)) achiSbloccati.Add(AchievementLogicController.Achies.CombinazioneDieciNumeri);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.CombinazioneDodiciNumeri, selezionati.Count, 10)) achiSbloccati.Add(AchievementLogicController.Achies.CombinazioneDodiciNumeri);

					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.TreNumeriDiFila, comboAttuale, 10)) achiSbloccati.Add(AchievementLogicController.Achies.TreNumeriDiFila);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.CinqueNumeriDiFila, comboAttuale, 15)) achiSbloccati.Add(AchievementLogicController.Achies.CinqueNumeriDiFila);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.DieciNumeriDiFila, comboAttuale, 20)) achiSbloccati.Add(AchievementLogicController.Achies.DieciNumeriDiFila);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.QuindiciNumeriDiFila, comboAttuale, 25)) achiSbloccati.Add(AchievementLogicController.Achies.QuindiciNumeriDiFila);
					if(GlobalManager.instance.alc.updateAchievement(AchievementLogicController.Achies.TrentaNumeriDiFila, comboAttuale, 30)) achiSbloccati.Add(AchievementLogicController.Achies.TrentaNumeriDiFila);
					PallaManager.instance.FeedBackGreen();
					prd.punteggio += punti;
					prd.check = prd.punteggio * prd.giuste;
					// The points label accumulates by parsing its own text.
					puntiText.text = (int.Parse(puntiText.text) + punti) + "";
					puntiText.Commit();
					
					CambiaValoreDaTrovare();
					pitch = 1;
					if(comboAttuale < 5)
						SoundEffectManager.instance.Play(Audio.ChainCharge1, 1.0f);
					else if(comboAttuale < 7)
						SoundEffectManager.instance.Play(Audio.ChainCharge2, 1.0f);
					else
						SoundEffectManager.instance.Play(Audio.ChainCharge3, 1.0f);
					
					// Clears any hint tint from the grid.
					foreach(Casella co in matrice)
					{					
						co.mySprite.color = Color.white;
					}

					ResettaAiuti();
				}
				else
				{
					pitch = 1;
					SoundEffectManager.instance.Play(Audio.Wrong1, 1.0f);
					comboAttuale = 0;
					bcm.SetCombo(comboAttuale);
					// A wrong sum resets the combo and counts an error.
					prd.errate++;
					PallaManager.instance.FeedBackRed();
					undoUsato = false;
				}
				if(doppiPunti)
					SoundEffectManager.instance.Play(Audio.duePerRelease, 1.0f);
			}
								
			// After every release, the path and the bar are reset and the pending rounds are
			// saved.
			selezionati.Clear();
			
			
			sommaParziale = 0;
			gm.Reset();
		}		
		// Stops the looping sound started by a double-points touch.
		if(duePerLoopAudio != null)
			Destroy(duePerLoopAudio);
		gm.StopAllCoroutines();
		gm.SetPercentage(0.0f);		
		
		UpdatePrds();
		
		
		PlayerPrefsManager.SavePendingRounds(prds);	
		return true;
	}

	GameObject duePerLoopAudio;

	/// <summary>
	/// Pops the next target and raises the theoretical maximum from its solution length. An empty
	/// queue gives -1, and a target already shown is skipped by recursing.
	/// </summary>
	void CambiaValoreDaTrovare()
	{
		if(daTrovare.Count > 0)
		{
			daTrovareInt = daTrovare[0];
			daTrovare.RemoveAt(0);
			prd.maxLunghezzaTeorica = Mathf.Max(prd.maxLunghezzaTeorica, soluzioni[daTrovareInt + ""].Length);
		}
		else 
		{
			daTrovareInt = -1;
		}
		if(numeriTrovati.Contains(daTrovareInt))
			CambiaValoreDaTrovare();
		numeriTrovati.Add(daTrovareInt);
	}
	
	private int punteggioParzialeMassimo;

	
	void PlanciaOneFingerEvent (TouchSample[] touchSamples)
	{
		// Only the first touch is read. Began places the stars under the finger at depth 100 with
		// double points active; Ended or Canceled scores the path, resets the pitch and parks the
		// stars.
		switch (touchSamples[0].phase) {
			case TouchPhase.Began:	
				Vector3 pos;
				if(doppiPunti)
				{
					pos = Camera.main.ScreenToWorldPoint(new Vector3(touchSamples[0].position.x, touchSamples[0].position.y, 100));
					pos.z = 100;
					stelline.transform.position = pos;
					duePerLoopAudio = SoundEffectManager.instance.PlayWithLoop(Audio.duePerSustain, 1.0f);
				}
				
				composing = true;
				break;		
			case TouchPhase.Moved:
				if(doppiPunti)
				{
					pos = Camera.main.ScreenToWorldPoint(new Vector3(touchSamples[0].position.x, touchSamples[0].position.y, 100));
					pos.z = 100;
					stelline.transform.position = pos;
				}
				break;			
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				StopComposing();
				pitch = 1;
				stelline.transform.position = Vector3.up * 50000;
				break;
		}
	}
}
