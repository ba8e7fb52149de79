/*
 * Shows a training-match summary across two pages plus an upper panel that slides vertically.
 * Initialize must be called after instantiation. It keeps the three round records and the key,
 * shows the played rounds' scores and the total, copies the board cells and marks the pressed
 * ones, fills the stat labels from infos, and animates two bars sized from those stats. Next match
 * builds a training object for the following round. Menu restores the main menu, and both buttons
 * destroy this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RiassuntoMatchManager : MonoBehaviour {
	
	public List<Casella> caselle;
	public List<tk2dTextMesh> testiInfo;
	
	public ButtonBehaviour page2button;
	
	public GameObject pagina1;
	public GameObject pagina2;
	
	public tk2dTextMesh punteggio1, punteggio2, punteggio3, totale;
	
	public ButtonBehaviour prossimoMatch, menu;
	
	public PunteggioManager pm;

    public GameObject paginaSopra;
    public ButtonBehaviour apriPaginaSopra, backDaPaginaSopra;

    public AiutiInRiassunto air;
	
	/// <summary>
	/// One record per round, and the code indexes 0, 1 and 2 directly.
	/// </summary>
	AllenamentoData[] ads;
	string key;

    public tk2dSlicedSprite[] parziale;
    public tk2dSlicedSprite totaleSlice;
	
	public GameObject fuochiArtificiali;

    public tk2dSlicedSprite slice1, slice2;

    public tk2dTextMesh numeroCombinazioni, migliorCombinazione, combinazioniCorretteDiFila,
                        numeriTrovati, combinazionePiuLunga, maxLunghezza;

    public string allenamentoPrefabPath;

    /// <summary>
    /// fmp is switched off for the slide and switched back on when MuoviPagina finishes.
    /// </summary>
    void GoToPaginaSopra(ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
        StartCoroutine(MuoviPagina(1100f));
    }

    void GoToPaginaSotto(ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
        StartCoroutine(MuoviPagina(-1100f)); 
    }

    /// <summary>
    /// The panel moves down by valore over 0.25 seconds: 1100 lowers it, and -1100 raises it back.
    /// </summary>
    IEnumerator MuoviPagina(float valore) {
        yield return StartCoroutine(paginaSopra.transform.MoveToLocalPosition(
        paginaSopra.transform.localPosition + Vector3.down * valore, .25f, Interpolate.Linear, 0f));

        GlobalManager.instance.fmp.enabled = true;
    }
    void Start() {
		page2button.ClickButtonEvent += HandlePage2buttonClickButtonEvent;

        apriPaginaSopra.ClickButtonEvent += GoToPaginaSopra;
        backDaPaginaSopra.ClickButtonEvent += GoToPaginaSotto;
	}

    void HandlePage2buttonClickButtonEvent(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        // The handler is removed first, so repeated taps start the page change only once.
        page2button.ClickButtonEvent -= HandlePage2buttonClickButtonEvent;
        StartCoroutine(HandlePage2buttonClickButtonEventIterator());
    }

    IEnumerator HandlePage2buttonClickButtonEventIterator() {

        // Fireworks appear only when the third round was played.
        if (ads[2].played)
        {
            fuochiArtificiali.SetActive(true);
        }

        StartCoroutine(pagina1.transform.MoveToLocalPosition(new Vector3(-1000, 0,
                       500), 0.5f, Interpolate.Linear, 0f));
        yield return StartCoroutine(pagina2.transform.MoveToLocalPosition(new Vector3(0,
                       0, 500), 0.5f, Interpolate.Linear, 0f));
    }
	
	public void Initialize(List<Casella> grafo, 
	List<int> daPremere, string punteggio, List<string> infos,
	AllenamentoData[] ads, string key) {

        this.ads = ads;
        this.key = key;
		
        menu.ClickButtonEvent += TornaAlMenu;
        prossimoMatch.ClickButtonEvent += ProssimoMatch;

        // After the third round there is no next match, so that button is scaled to zero and the
        // menu button is centred at x = 0.
        if (ads[2].played) {
            prossimoMatch.transform.localScale = Vector3.zero;
            Vector3 pos = menu.transform.localPosition;
            pos.x = 0;
            menu.transform.localPosition = pos;
        }

        // Rounds not played keep their default label text and colour.
        if (ads[0].played) {
            punteggio1.text = ads[0].punteggio + string.Empty;
            punteggio1.color = Color.white;
        } if (ads[1].played) {
            punteggio2.text = ads[1].punteggio + string.Empty;
            punteggio2.color = Color.white;
        } if (ads[2].played) {
            punteggio3.text = ads[2].punteggio + string.Empty;
            punteggio3.color = Color.white;
        } 

        for (int i = 0; i < 3; ++i) {
            if (ads[i].played)
                parziale[i].color = new Color(232f/255f, 160f/255f, 219f/255f, 1f);
        }

        if (ads[2].played) {
            totaleSlice.color = new Color(232f/255f, 160f/255f, 219f/255f, 1f);
            totale.color = Color.white;
        }

        // The total sums all three punteggio values whether or not each round was played.
        int tot = ads[0].punteggio + ads[1].punteggio + ads[2].punteggio;
        totale.text = tot + string.Empty;

        punteggio1.Commit();
        punteggio2.Commit();
        punteggio3.Commit();
        totale.Commit();
		
		// punteggio must be an integer string, or int.Parse throws.
		pm.Initialize(int.Parse(punteggio));
		
		// caselle needs at least grafo.Count entries. Any extra cells keep their old values.
		for(int i = 0; i < grafo.Count; ++i) {
			caselle[i].numero = grafo[i].numero;
			caselle[i].indice = grafo[i].indice;
			caselle[i].tb = grafo[i].tb;
			// A cell is marked clicked when its copied indice appears in daPremere.
			if(daPremere.Contains(caselle[i].indice)) caselle[i].SetCasellaClicked(true);
		}

        numeroCombinazioni.text = infos[1];
        numeroCombinazioni.Commit();

        migliorCombinazione.text = infos[2];
        migliorCombinazione.Commit();

        combinazioniCorretteDiFila.text = infos[3];
        combinazioniCorretteDiFila.Commit();

        numeriTrovati.text = infos[4];

        // The found-numbers label becomes fully transparent when it equals the correct-in-a-row
        // count, for example 5 and 5.
        if (int.Parse(combinazioniCorretteDiFila.text) == int.Parse(numeriTrovati.text))
            numeriTrovati.color = new Color(0f, 0f, 0f, 0f);

        numeriTrovati.Commit();

        combinazionePiuLunga.text = infos[5];
        combinazionePiuLunga.Commit();

        // The label is hidden when the longest combination equals the maximum length, infos[6].
        if (int.Parse(infos[6]) == int.Parse(infos[5]))
            maxLunghezza.color = new Color(0f, 0f, 0f, 0f);

        maxLunghezza.text = infos[6];
        maxLunghezza.Commit();

        // Both bars start at zero width and 90 high, then grow over one second.
        Vector2 start = new Vector2(0, 90f);

        float end =0f;

        // The full width is the screen aspect times 768 divided by 0.75; for a 4:3 screen that is
        // 1.333 × 768 / 0.75 ≈ 1365. A full ratio fills it, and any other ratio is capped at 80%,
        // about 1092. If infos[4] is zero it is divided as 1, so nothing found leaves the bar empty.
        if (int.Parse(infos[3]) == int.Parse(infos[4])) {
            end = Interpolate.Linear(0f, Screen.width / (float)Screen.height * 768f / .75f,
            float.Parse(infos[3]) / Mathf.Max(1f, float.Parse(infos[4])));
        }
        else {
            end = Mathf.Min(Screen.width / (float)Screen.height * 768 / 0.75f * 0.8f, 
            Interpolate.Linear(0f, Screen.width / (float)Screen.height * 768f / .75f,
            float.Parse(infos[3]) / float.Parse(infos[4])));
        }


        Vector2 endForSlicedSprite = new Vector2(end, 90f);

        StartCoroutine(slice1.LerpDimension(1f, start, endForSlicedSprite, Interpolate.Linear, 0f));
        
        float secondEnd = 0f;

        // The second bar uses the same width rule with infos[5] over infos[6]. For example, 6 of 8
        // on a 4:3 screen gives 0.75 × 1365 ≈ 1024, which is below the cap.
        if (int.Parse(infos[5]) == int.Parse(infos[6]))
        {
            secondEnd = Interpolate.Linear(0f, Screen.width / (float)Screen.height * 768f / .75f,
            float.Parse(infos[5]) / float.Parse(infos[6]));
        }
        else
        {
            secondEnd = Mathf.Min(Screen.width / (float)Screen.height * 768 / 0.75f * 0.8f,
            Interpolate.Linear(0f, Screen.width / (float)Screen.height * 768f / .75f,
            float.Parse(infos[5]) / float.Parse(infos[6])));
        }

        Vector2 secondStart = new Vector2(0, 90f);
        Vector2 secondEndForSlicedSprite = new Vector2(secondEnd, 90f);

        // air receives the same three round records.
        air.Initialize(ads);
        
        StartCoroutine(slice2.LerpDimension(1f, secondStart, secondEndForSlicedSprite, Interpolate.Linear, 0f));
	}

    void ProssimoMatch(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        // The object is moved out of view at once because Destroy takes effect only after the
        // current frame.
        gameObject.transform.localPosition = Vector3.up * 10000;
        AllenamentoManager al =  (Instantiate(Resources.Load(allenamentoPrefabPath)) 
                                as GameObject).GetComponent<AllenamentoManager>();

        // The next round is the one after the last played: round 2 after round 1, and round 1
        // after round 0. With none played, the new object gets no Initialize call.
        if (ads[1].played) {
            al.Initialize(ads, 2, key);
            Destroy(gameObject);
        }
        else if (ads[0].played) {
            al.Initialize(ads, 1, key);
            Destroy(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }

   /// <summary>
   /// Reloads the challenge list, puts the main menu back at the origin, and re-enables its
   /// vertical scroll and drag boxes before removing this summary.
   /// </summary>
   void TornaAlMenu(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        MenuPrincipaleManager.instance.CaricaListaSfide(true);

        gameObject.transform.localPosition = Vector3.up * 10000;
        GameObject.FindGameObjectWithTag("MenuPrincipale").transform.localPosition = Vector3.zero;
        MenuPrincipaleManager.instance.scroll.mayMoveOnY = true;
        MenuPrincipaleManager.instance.UnLockAllDragBoxes();
        Destroy(gameObject);
   }
}
