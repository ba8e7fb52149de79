/*
 * Runs one timed training round on the number grid. Initialize gives each cell its number and
 * bonus, builds the list of target sums and starts a 3-2-1 countdown. Only after that countdown
 * are cell presses and the board touch hooked up and the 120-second timer started, beginning with
 * a 10-second freeze. Pressing adjacent cells builds a chain whose sum is held in a text mesh, and
 * lifting the finger passes the chain to StopComposing, which scores it against the current
 * target. When time runs out, the results in ads[index] are saved and handed to a summary prefab,
 * and the manager destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Calneza.Extensions.Zallanor;

public class AllenamentoManager : MonoBehaviour {
	public List<Casella> matrice;
	public List<Casella> selezionati;
	public TouchableBehavior plancia;
	public tk2dTextMesh puntiText;
	public tk2dTextMesh tempoText;
	public tk2dTextMesh daTrovareText;
	public tk2dTextMesh sommaParzialeText;
	public ButtonBehaviour back;
	public ButtonBehaviour aiutoStriscia;
	public ButtonBehaviour aiutoDoppio;
	public ButtonBehaviour aiutoStop;
	public GreenManager gm;
	public string riassuntoMatchPath;
	public BarraComboManager bcm;
	/// <summary>
	/// While this is true, TimerIterator idles without counting. The back button sets it, and it is
	/// cleared if the player declines to leave.
	/// </summary>
	private bool StopTimer;
	public GameObject stelline;
	public tk2dBaseSprite freeze;
	public GameObject copriPartita;
	public tk2dTextMesh testoCountdown;
	int index;
	private AllenamentoData[] ads;
	private string key;
	private List<int> daTrovare = new List<int>();
	public Color startAiuto;
	public Color endAiuto;
	int indiceRound;
	/// <summary>
	/// Freeze time left. TimerIterator drains this before touching the main timer, so the clock
	/// stands still for those seconds.
	/// </summary>
	float secondaryTimer;
	bool doppiPunti;
	bool undoUsato;
	/// <summary>
	/// Last whole second that triggered a bounce in the final ten seconds; starting at 120 makes
	/// the first check differ.
	/// </summary>
	int oldSeconds = 120;
	float timer = 120f;
	int comboAttuale;
	int punteggioParzialeMassimo;
	bool composing = false;
	GameObject duePerLoopAudio;

	/// <summary>
	/// Doubling budgets: HandleAiutoDoppio spends from the three first, then from the six.
	/// InitializeIterator lowers the six by the uses that earlier rounds recorded in ads.
	/// </summary>
	int doppioSeiAPartita = 6;
	int doppioTreAMatch = 3;
	float pitch = 1f;

	void StampaNumeriDaTrovare() {
		string result = string.Empty;
		foreach(int i in daTrovare) {
			result += "-" + i;
		}
		Debug.Log(result);
	}
	/// <summary>
	/// Targets start as 10..33 in shuffled order (the first 24 of 10..40). Five calls then append
	/// shuffled blocks 34..43, 44..53 and so on up to 83, giving 74 targets. The blocks rise in
	/// value, while the order inside each block is random.
	/// </summary>
	void GeneraNumeriDaTrovare() {
		List<int> tempList = new List<int>();
		for (int i = 10; i < 41; i++) {
			tempList.Add(i);
		}
		daTrovare = tempList.GetRange(0, 24);
		daTrovare = daTrovare.ShuffleInt();
		for (int i = 0; i < 5; i++) {
			AggiungiNove(daTrovare);
		}
	}
	/// <summary>
	/// Appends max+1 through max+10 in shuffled order, where max is the largest value in the list,
	/// or 0 if none is larger; for example, max 33 adds 34..43.
	/// </summary>
	void AggiungiNove(List<int> toEdit) {
		List<int> tempList = new List<int>();
		int max = 0;
		foreach(int i in toEdit) {
			max = i > max ? i : max;
		}
		for (int i = max + 1; i < (max + 11); i++) {
			tempList.Add(i);
		}
		tempList = tempList.ShuffleInt();
		toEdit.AddRange(tempList);
	}
	/// <summary>
	/// The text mesh is the only storage: setting writes and commits the display, and reading
	/// parses it back.
	/// </summary>
	int sommaParziale {
		set {
			sommaParzialeText.text = value + string.Empty;
			sommaParzialeText.Commit();
		}
		get {
			return int.Parse(sommaParzialeText.text);
		}
	}
	/// <summary>
	/// Current target sum, stored the same way; CambiaValoreDaTrovare sets it to -1 once the
	/// targets run out.
	/// </summary>
	int daTrovareInt {
		set {
			daTrovareText.text = value + string.Empty;
			daTrovareText.Commit();
		}
		get {
			return int.Parse(daTrovareText.text);
		}
	}
	/// <summary>
	/// Waits 0.75 s. Each frame after that, it subtracts Time.deltaTime from the freeze time while
	/// that is positive, otherwise from the main timer, clamped at zero.
	/// </summary>
	IEnumerator TimerIterator() {
		yield return new WaitForSeconds(0.75f);
		while (timer > 0.0f) {
			while (StopTimer) {
				yield return null;
			}
			if (secondaryTimer > 0) {
				secondaryTimer -= Time.deltaTime;
			} else {
				timer -= Time.deltaTime;
			}
			if (timer < 0f) {
				timer = 0f;
			}
			// Below ten seconds the text turns red and bounces each time the whole-second value
			// changes.
			int seconds = (int)timer % 60;
			if (timer < 10f) {
				tempoText.color = new Color(0.75686276f, 0.35686275f, 0.3529412f, 1f);
				if (seconds != oldSeconds) {
					StartCoroutine(tempoText.transform.Bounce());
					oldSeconds = seconds;
				}
			}
			// Minutes come from timer / 60 and seconds from the remainder; for example, 75.4 s
			// gives 1 and 15.
			tempoText.text = string.Format("{0}:{1}", Mathf.FloorToInt(timer / 60f).ToString(), ((int)timer % 60).ToTime());
			tempoText.Commit();

			yield return null;
		}

		// Any chain still being drawn is scored before the tiles fall, and the view is moved out
		// of sight before the summary is built.
		GlobalManager.instance.fmp.enabled = false;
		StopComposing();
		yield return StartCoroutine(AnimazioneScomparsa());
		gameObject.transform.localPosition += Vector3.up * 10000f;

		GameObject go = Instantiate(Resources.Load(riassuntoMatchPath)) as GameObject;
		// Seven strings in this order: points text, correct count, length of the best-scoring
		// path, max combo, correct count again, length of the longest path, and 12.
		List<string> infoValues = new List<string>();
		infoValues.Add(puntiText.text);
		infoValues.Add(ads[index].giuste + string.Empty);
		infoValues.Add(ads[index].cammminoConPiuPunti.Length + string.Empty);
		infoValues.Add(ads[index].maxCombo + string.Empty);
		infoValues.Add(ads[index].giuste + string.Empty);
		infoValues.Add(ads[index].camminoMassimo.Length + string.Empty);
		infoValues.Add(12 + string.Empty);
		// Saved before the summary receives ads and key.
		MenuPrincipaleManager.instance.SalvaDizionarioAllenamenti();
		go.GetComponent<RiassuntoMatchManager>().Initialize(matrice, ads[index].camminoMassimo.ToList(), puntiText.text, infoValues, ads, key);
		GlobalManager.instance.fmp.enabled = true;
		Destroy(gameObject);
	}
	/// <summary>
	/// Each tile gets a random delay of 0.05 × r, with r in 0..19, so up to 0.95 s. Its sound, a
	/// random tilt and an 800-unit fall all start after that delay and last 1 s, and the routine
	/// ends only once every one has finished.
	/// </summary>
	public IEnumerator AnimazioneScomparsa() {
		List<IEnumerator> coroutineList = new List<IEnumerator>();
		foreach(Casella c in matrice) {
			int r = Random.Range(0, 20);
			coroutineList.Add(SoundEffectManager.instance.PlayDelayed(Audio.ButtonGame1, 0.1f, 0.05f * r));
			coroutineList.Add(c.transform.LocalRotateTo(new Vector3(0, 0, Random.Range(-90, 90)), 1f, new Interpolation(Interpolate.EaseInCirc), 0.05f * r));
			coroutineList.Add(c.transform.MoveToLocalPosition(c.transform.localPosition + Vector3.down * 800f, 1f, new Interpolation(Interpolate.EaseInCirc), 0.05f * r));
		}
		yield return StartCoroutine(CoroutineUtils.RunParallel(this, coroutineList));
	}
	void DimmaAiuto(ButtonBehaviour b) {
		b.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(true);
	}
	/// <summary>
	/// Shown dimmed only when both budgets are below one; any use left in either keeps it lit.
	/// </summary>
	void ImpostaAiutoDoppio() {
		if (doppioSeiAPartita < 1 && doppioTreAMatch < 1) {
			aiutoDoppio.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(true);
		} else {
			aiutoDoppio.GetComponentInChildren<GestoreBottoneAiuto>().SetDimmed(false);
		}
	}
	/// <summary>
	/// Bonus layout depends on index. Round 1 gets a double cell, a triple cell, or one of each.
	/// Round 2 gets a double, a triple and a double-expression cell, plus another double or triple
	/// two times in three. Other indices get none. Each loop keeps drawing slots until it finds one
	/// still None, so bonuses never overlap.
	/// </summary>
	public void Initialize(AllenamentoData[] ads, int index, string allenamentoKey) {
		MenuPrincipaleManager.instance.RimuoviListaSfide();
		StartCoroutine(MenuPrincipaleManager.instance.BackToPagina1From2Iterator());
		this.key = allenamentoKey;
		this.index = index;
		this.ads = ads;
		bcm.SetCombo(0);
		ads[index].played = true;
		indiceRound = index;
		List<TipoBonus> bonusList = new List<TipoBonus>();
		for (int i = 0; i < 16; i++) {
			bonusList.Add(TipoBonus.None);
		}
		switch (index) {
			case 1:
				int bonusIndex;
				int bonusType = Random.Range(0, 3);
				switch (bonusType) {
				case 0:
					bonusIndex = Random.Range(0, 16);
					bonusList[bonusIndex] = TipoBonus.DoppiaCasella;
					break;
				case 1:
					bonusIndex = Random.Range(0, 16);
					bonusList[bonusIndex] = TipoBonus.TriplaCasella;
					break;
				case 2:
					bonusIndex = Random.Range(0, 16);
					bonusList[bonusIndex] = TipoBonus.DoppiaCasella;
					while(true) {
						bonusIndex = Random.Range(0, 16);
						if (bonusList[bonusIndex] == TipoBonus.None) {
							bonusList[bonusIndex] = TipoBonus.TriplaCasella;
							break;
						}
					}
					break;
				}
				break;
			case 2:
				bonusIndex = Random.Range(0, 16);
				bonusList[bonusIndex] = TipoBonus.DoppiaCasella;
				while (true) {
					bonusIndex = Random.Range(0, 16);
					if (bonusList[bonusIndex] == TipoBonus.None) {
						bonusList[bonusIndex] = TipoBonus.TriplaCasella;
						break;
					}
				}
				while (true) { 
					bonusIndex = Random.Range(0, 16);
					if (bonusList[bonusIndex] == TipoBonus.None) {
						bonusList[bonusIndex] = TipoBonus.DoppiaEspressione;
						break;
					}
				}
				bonusType = Random.Range(0, 3);
				switch (bonusType) {
				case 0:
					while (true) {
						bonusIndex = Random.Range(0, 16);
						if (bonusList[bonusIndex] == TipoBonus.None) {
							bonusList[bonusIndex] = TipoBonus.DoppiaCasella;
							break;
						}
					}
					break;
				case 1:
					while (true) {
						bonusIndex = Random.Range(0, 16);
						if (bonusList[bonusIndex] == TipoBonus.None) {
							bonusList[bonusIndex] = TipoBonus.TriplaCasella;
							break;
						}
					}
					break;
				case 2:
					break;
				}
				break;
			default:
				break;
		}
		// Cells take numbers and bonuses in list order, so matrice must have no more entries than
		// numeriMatrice or bonusList (16).
		List<int> mixin = new List<int>(ads[index].numeriMatrice);
		int oc = 0;
		foreach (Casella c in matrice) {
			c.indice = oc;
			c.numero = mixin[0];
			c.tb = bonusList[oc];
			mixin.RemoveAt(0);
			c.GetComponent<BoxCollider>().size = new Vector3(100f, 100f, 0);
			oc++;
		}
		selezionati = new List<Casella>();
		sommaParziale = 0;
		// The first target is popped at once, so daTrovareInt has a value before play starts.
		GeneraNumeriDaTrovare();
		CambiaValoreDaTrovare();
		StartCoroutine(InitializeIterator());
		back.ClickButtonEvent += StopTimerButton;
		aiutoDoppio.ClickButtonEvent += HandleAiutoDoppio;
		aiutoDoppio.ClickButtonEvent += delegate {
			SoundEffectManager.instance.Play(Audio.duePerAttack); 
		};
		ImpostaAiutoDoppio();
		aiutoStop.ClickButtonEvent += HandleAiutoStop;
		aiutoStop.GetComponent<GreenManager>().SetPercentage(0f);
		// Parking the stars far off-screen hides them until doubled points are active.
		stelline.transform.position = Vector3.up * 50000f;
	}
	/// <summary>
	/// Five ticks 1.9 s apart, covering about 7.6 s of the 10-second freeze.
	/// </summary>
	IEnumerator FreezeAudio() {
		SoundEffectManager.instance.Play(Audio.freezeCount);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount);
		yield return new WaitForSeconds(1.9f);
		SoundEffectManager.instance.Play(Audio.freezeCount); //5 volte
	}
	/// <summary>
	/// After 10 seconds, matching the added freeze time, the overlay fades from 1 to 0 over 0.15 s
	/// and is then scaled to zero.
	/// </summary>
	IEnumerator RiabilitaInput() {
		yield return new WaitForSeconds(10f);
		yield return StartCoroutine(freeze.LerpAlpha(0.15f, 1f, 0f, new Interpolation(Interpolate.Linear)));
		freeze.transform.localScale = Vector3.zero;
	}
	/// <summary>
	/// Marks the round in ads so InitializeIterator dims this help in later rounds. It then adds 10
	/// s of freeze with the same overlay, sound and restore routine as the opening freeze.
	/// </summary>
	void HandleAiutoStop(ButtonBehaviour arg1, TouchSample arg2) {
		ads[indiceRound].timeoutUsato = true;
		secondaryTimer += 10f;
		freeze.transform.localScale = Vector3.one;
		StartCoroutine(freeze.LerpAlpha(0.15f, 0f, 1f, new Interpolation(Interpolate.Linear)));
		StartCoroutine(FreezeAudio());
		SoundEffectManager.instance.Play(Audio.freeze);
		DimmaAiuto(aiutoStop);
		StartCoroutine(aiutoStop.GetComponent<GreenManager>().UpdateGreen());
		StartCoroutine(RiabilitaInput());
	}
	/// <summary>
	/// Sets the flag that StopComposing spends on the next correct chain. Only uses taken from the
	/// six-per-game budget are recorded in ads.
	/// </summary>
	void HandleAiutoDoppio(ButtonBehaviour arg1, TouchSample arg2) {
		doppiPunti = true;
		DimmaAiuto(aiutoDoppio);
		if (doppioTreAMatch > 0) {
			doppioTreAMatch--;
		} else if (doppioSeiAPartita > 0) {
			ads[indiceRound].moltiplicatoriUsatiSuSei++;
			doppioSeiAPartita--;
		}
	}
	/// <summary>
	/// Pauses the timer behind a confirmation popup. Yes returns to the main menu and destroys this
	/// round; no closes the popup and resumes the timer.
	/// </summary>
	void StopTimerButton (ButtonBehaviour arg1, TouchSample arg2) {
		StopTimer = true;
		PopupConferma pConfirm = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT, 200f);
		pConfirm.transform.localPosition += Vector3.down * transform.localPosition.y;
		pConfirm.Text = "CONFERMA_ABBANDONA_ALLENAMENTO".t();
		pConfirm.si.ClickButtonEvent += delegate {
			GlobalManager.instance.fmp.enabled = false;
			MenuPrincipaleManager.instance.gameObject.transform.localPosition = Vector3.zero;
			MenuPrincipaleManager.instance.CaricaListaSfide(true);
			Destroy(pConfirm.gameObject);
			Destroy(gameObject);
		};
		pConfirm.no.ClickButtonEvent += delegate {
			Destroy(pConfirm.gameObject);
			StopTimer = false;
		};
	}
	/// <summary>
	/// Shows 3, 2, 1 about a second apart. Presses and touches made during the countdown are not
	/// hooked yet, so they do nothing.
	/// </summary>
	IEnumerator InitializeIterator() {
		for (int i = 3; i > 0; i--) {
			testoCountdown.text = i + string.Empty;
			testoCountdown.Commit();
			StartCoroutine(testoCountdown.transform.Bounce());
			yield return new WaitForSeconds(0.99f);
		}
		foreach (Casella c in matrice) {
			c.GetComponent<ButtonBehaviour>().PressButtonEvent += CasellaClick;
		}
		testoCountdown.color = new Color(0, 0, 0, 0);
		testoCountdown.Commit();
		copriPartita.transform.localPosition += Vector3.up * 1500f;
		StartCoroutine(TimerIterator());
		plancia.OneFingerEvent += PlanciaOneFingerEvent;
		// Play opens with the same 10-second freeze that the stop help gives.
		secondaryTimer += 10f;
		freeze.transform.localScale = Vector3.one;
		StartCoroutine(freeze.LerpAlpha(0.15f, 0f, 1f, new Interpolation(Interpolate.Linear)));
		StartCoroutine(FreezeAudio());
		SoundEffectManager.instance.Play(Audio.freeze);
		StartCoroutine(RiabilitaInput());

		GlobalManager.instance.fmp.enabled = true;
		// For example, in round 2, if rounds 0 and 1 used 2 and 1 of the six-budget, 3 remain.
		for (int i = 0; i <= indiceRound && i < ads.Length; i++) { //controllo delle volte che il giocatore decide di uscire ed entrare di nuovo
			if (ads[i] != null) {
				doppioSeiAPartita -= ads[i].moltiplicatoriUsatiSuSei;
			}
		}
		// Once any round up to this one has used the stop help, it stays dimmed.
		for (int i = 0; i <= indiceRound && i < ads.Length; i++) {
			if (ads[i] != null && ads[i].timeoutUsato) {
				DimmaAiuto(aiutoStop);	
			}
		}
	}
	/// <summary>
	/// A cell is added only if the chain is empty or the cell is adjacent to the last one. Pitch
	/// grows 10% per cell and is capped at 2.5 on playback, which is reached around the tenth cell.
	/// The fraction passed to gm is sum over target; for example, 12 of 20 gives 0.6.
	/// </summary>
	void CasellaClick(ButtonBehaviour arg1, TouchSample arg2) {
		Casella c = arg1.GetComponent<Casella>();
		if (!selezionati.Contains(c)) {
			if (selezionati.Count == 0 || selezionati[selezionati.Count - 1].adiacenti.Contains(c)) {
				undoUsato = false;
				pitch *= 1.1f;
				SoundEffectManager.instance.Play(Audio.ButtonGame1, Mathf.Min(2.5f, pitch));
				if (c.tb != TipoBonus.None) {
					SoundEffectManager.instance.Play(Audio.Bonus, 1f);
				}
				sommaParziale += c.numero;
				selezionati.Add(c);
				c.SetCasellaClicked(true);
				gm.StartCoroutine(gm.SetPercentageIterator((float)sommaParziale / (float)daTrovareInt));
			}
		} else {
			// Pressing the second-to-last cell again drops the last one. undoUsato then blocks a
			// second undo until a new cell is added, so with chain A, B, C, pressing B removes C
			// but pressing A next does nothing.
			if (selezionati.Count > 1 && !undoUsato) {
				if (selezionati[selezionati.Count - 2].indice == c.indice) {
					undoUsato = true;
					pitch /= 1.1f;
					SoundEffectManager.instance.Play(Audio.ButtonGame1, Mathf.Min(2.5f, pitch));
					sommaParziale -= selezionati[selezionati.Count - 1].numero;
					selezionati[selezionati.Count - 1].SetCasellaClicked(false);
					selezionati.RemoveAt(selezionati.Count - 1);
					gm.StartCoroutine(gm.SetPercentageIterator((float)sommaParziale / (float)daTrovareInt));
				}
			}
		}
	}
	/// <summary>
	/// Chains of one cell are cleared without score or penalty. A correct chain scores its cell
	/// count, plus 1 per double cell and 2 per triple cell. That is doubled if any
	/// double-expression cell is in the chain, and doubled again for the doubling help. Then +1 is
	/// added at combo 4–5, +3 at 6–7 and +5 from 8. Example: four cells with one triple, an
	/// expression cell, doubling on and combo 6 give (4+2)×2×2+3 = 27.
	/// </summary>
	bool StopComposing() {
		undoUsato = false;
		if (selezionati.Count > 0) {
			composing = !composing;
			foreach (Casella c in selezionati) {
				c.SetCasellaClicked(false);
			}
			int partialScore = 0;
			if (selezionati.Count > 1) {
				if (sommaParziale == daTrovareInt) {
					comboAttuale++;
					bcm.SetCombo(comboAttuale);
					ads[index].maxCombo = Mathf.Max(comboAttuale, ads[index].maxCombo);
					partialScore += selezionati.Count;
					List<int> lastPath = new List<int>();
					bool espressione = false;
					foreach (Casella c in selezionati) {
						if (c.tb == TipoBonus.DoppiaCasella) {
							partialScore += 1;
						}
						if (c.tb == TipoBonus.TriplaCasella) {
							partialScore += 2;
						}
						if (c.tb == TipoBonus.DoppiaEspressione) {
							espressione = true;
						}
						lastPath.Add(c.indice);
					}
					if (espressione) {
						partialScore *= 2;
					}
					if (doppiPunti) {
						partialScore *= 2;
					}
					if (comboAttuale > 7) {
						partialScore += 5;
					} else if (comboAttuale > 5) {
						partialScore += 3;
					} else if (comboAttuale > 3) {
						partialScore += 1;
					}
					// The best-scoring path is replaced only by a strictly higher score, and the
					// longest path only by a strictly longer one, so ties keep the earlier path.
					if (ads[index].cammminoConPiuPunti == null || punteggioParzialeMassimo < partialScore) {
						ads[index].cammminoConPiuPunti = lastPath.ToArray();
					}
					punteggioParzialeMassimo = Mathf.Max(punteggioParzialeMassimo, partialScore);
					if (ads[index].camminoMassimo == null || lastPath.Count > ads[index].camminoMassimo.Length) {
						ads[index].camminoMassimo = lastPath.ToArray();
					}
					ads[index].giuste++;
					PallaManager.instance.FeedBackGreen();
					ads[index].punteggio += partialScore;
					// The running total lives in puntiText and is parsed and rewritten on each
					// correct chain.
					puntiText.text = (int.Parse(puntiText.text) + partialScore) + string.Empty;
					puntiText.Commit();
					CambiaValoreDaTrovare();
					pitch = 1f;
					// Charge sound tiers: combo below 5, combo 5–6, then 7 and above.
					if (comboAttuale < 5) {
						SoundEffectManager.instance.Play(Audio.ChainCharge1);
					} else if (comboAttuale <7) {
						SoundEffectManager.instance.Play(Audio.ChainCharge2);
					} else {
						SoundEffectManager.instance.Play(Audio.ChainCharge3);
					}
					// The doubling is spent on this one chain.
					doppiPunti = false;
					ImpostaAiutoDoppio();
				} else {
					// A wrong sum breaks the combo and counts as an error.
					pitch = 1f;
					SoundEffectManager.instance.Play(Audio.Wrong1);
					comboAttuale = 0;
					bcm.SetCombo(comboAttuale);
					ads[index].errate++;
					PallaManager.instance.FeedBackRed();
				}
			}
			selezionati.Clear();
			sommaParziale = 0;
			gm.Reset();
		}
		// Runs even when nothing was selected, so the sustain loop is destroyed and gm reset on
		// every finger lift.
		if (duePerLoopAudio != null) {
			Destroy(duePerLoopAudio);
		}
		gm.StopAllCoroutines();
		gm.SetPercentage(0f);
		return true;
	}
	/// <summary>
	/// Pops the front of the target list; -1 marks that none remain.
	/// </summary>
	void CambiaValoreDaTrovare() {
		if (daTrovare.Count > 0) {
			daTrovareInt = daTrovare[0];
			daTrovare.RemoveAt(0);
		} else {
			daTrovareInt = -1;
		}
	}
	/// <summary>
	/// Only the first touch sample is read. While doubling is active, the stars follow the finger
	/// (placed at depth 100) and a sustain loop starts on touch-down. Lifting or cancelling hides
	/// the stars, resets pitch and scores the chain.
	/// </summary>
	void PlanciaOneFingerEvent(TouchSample[] touchSamples) {
		switch (touchSamples[0].phase) {
			case TouchPhase.Began:
				if (doppiPunti) {
					Vector3 stelleAttaccoPor = Camera.main.ScreenToWorldPoint(new Vector3(touchSamples[0].position.x, touchSamples[0].position.y, 100f));
					stelleAttaccoPor.z = 100f;
					stelline.transform.position = stelleAttaccoPor;
					duePerLoopAudio = SoundEffectManager.instance.PlayWithLoop(Audio.duePerSustain);
				}
				composing = true;
				break;
			case TouchPhase.Moved:
				if (doppiPunti) {
					Vector3 stelleAttaccoPor = Camera.main.ScreenToWorldPoint(new Vector3(touchSamples[0].position.x, touchSamples[0].position.y, 100f));
					stelleAttaccoPor.z = 100f;
					stelline.transform.position = stelleAttaccoPor;
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				stelline.transform.position = Vector3.up * 50000f;
				pitch = 1f;
				StopComposing();
				break;
			default:
				break;
		}
	}
	void CasellaBegan() {

	}
	void CasellaMoved() {

	}
	void CasellaEnded() {

	}
}
