/*
 * Drives the summary screen shown after a round of a two-player challenge. Initialize fills a
 * 16-cell board, the round statistics, two animated bars, avatars, names and action buttons from
 * the challenge data, and wires every button. Tapping goToPaginaDue steps through the queued
 * unlocked achievements, one slide-in page per tap, and then slides to the score page. The score
 * page totals the rounds for each player and, when the challenge is completed, adds crowns,
 * particles and rating changes. The back, statistics, rematch, quit and next-round paths either
 * slide pages or call the numbers service and then destroy this object. GlobalManager.instance.fmp
 * is disabled while an animation or popup is active and re-enabled when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeVik;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class RiassuntoMatchMultiManager : MonoBehaviour
{
    /// <summary>
    /// Win effects: when the local player wins a completed challenge, one of the first two entries
    /// is activated at random.
    /// </summary>
    public GameObject[] particellare;

    //RIASSUNTO POSIZIONE
    public tk2dTextMesh numeroCombinazioniTk;
    public tk2dTextMesh corretteDiFilaTk;
    public tk2dTextMesh maxCorretteDiFilaTk;
    public tk2dTextMesh piuLungaTk;
    public tk2dTextMesh maxPiuLungaTk;

    /// <summary>
    /// Bars whose widths animate from 0 up to the values computed in Initialize; the height stays
    /// at 90.
    /// </summary>
    public tk2dSlicedSprite corretteSlice;
    public tk2dSlicedSprite piuLungaSlice;

    public ButtonBehaviour[] profiloButton;

    public PunteggioManager pm;

    public Casella[] grafo;

    public ButtonBehaviour goToPaginaDue;
    public GameObject[] pagina;

    /// <summary>
    /// One row per round, indexed like s.Rounds, plus index 3, which shows the two players' totals.
    /// </summary>
    public PaPRiassuntoRoundManager[] paprrm;

    public GameObject avatar1parent, avatar2parent;

    public CreatePlaneMeshClass avatar1mesh, avatar2mesh;
    public Renderer avatar1renderer, avatar2renderer;
    public tk2dTextMesh username1, username2;

    Vector2 baseDimensions1, baseDimensions2, newDimensions1, newDimensions2;

    public GameObject corona1, corona2;

    /// <summary>
    /// The challenge being summarised. Initialize sets it, and every later handler reads players,
    /// rounds and the Id from it.
    /// </summary>
    ListaSfideFromMMLib s;
    public GameObject paginaAchiPrefab;
    /// <summary>
    /// Queue of achievements still to show. NewAchiEventIterator consumes it from the front, one
    /// entry per tap.
    /// </summary>
    List<AchievementLogicController.Achies> achiSbloccati;

    public ButtonBehaviour abbandonaSfidaBB, statisticheBB;
    public FacebookPostManager fpm, fpmSfidaFinita;

    public AiutiInRiassunto air;

    public ButtonBehaviour nextMatch, rivincita;

    public tk2dTextMesh dataConclusione;

    public GameObject paginaSopra;
    public ButtonBehaviour  goSopra, goSotto;

    public GameObject giocaDimmed, rivincitaDimmed;

    private PaginaAchiPopup pap;
    /// <summary>
    /// Tap prompt taken from the first achievement page and detached from it, so it survives when
    /// that page is destroyed. The score page transition destroys it.
    /// </summary>
    private GameObject toccaPerContinuare;
    /// <summary>
    /// Page currently on screen. It slides out, and is destroyed, when the next achievement or
    /// score page slides in.
    /// </summary>
    private GameObject currentPage;

    public GameObject pallaRiassunto;

    public MatchStatistic ms;

    public ButtonBehaviour back;
    public GameObject pagina2, pagina3;

    /// <summary>
    /// Profile popup created by the profile buttons.
    /// </summary>
    GameObject profile;
  
    
    /// <summary>
    /// Hands the escape role from back to goSotto, so a hardware back press returns to the lower
    /// page instead of leaving the screen.
    /// </summary>
    private void GoToPaginaSopra(ButtonBehaviour arg1, TouchSample arg2) {
        back.GetComponent<TouchableBehavior>().isEscapeKey = false;
        goSotto.GetComponent<TouchableBehavior>().isEscapeKey = true;
        GlobalManager.instance.fmp.enabled = false;
        StartCoroutine(MuoviPagina(1100f));
    }

    private void GoToPaginaSotto(ButtonBehaviour arg1, TouchSample arg2) {
        goSotto.GetComponent<TouchableBehavior>().isEscapeKey = false;
        back.GetComponent<TouchableBehavior>().isEscapeKey = true;
        GlobalManager.instance.fmp.enabled = false;
        StartCoroutine(MuoviPagina(-1100f));
    }

    /// <summary>
    /// Moves paginaSopra relative to where it is now: +1100 moves it down by 1100 and -1100 moves
    /// it up by 1100. fmp comes back on only after the 0.25 s move finishes.
    /// </summary>
    private IEnumerator MuoviPagina(float valore) {
        yield return StartCoroutine(paginaSopra.transform.MoveToLocalPosition(paginaSopra.transform.localPosition + Vector3.down * valore, 0.25f, Interpolate.Linear, 0f));
        GlobalManager.instance.fmp.enabled = true;
    }
    
    /// <summary>
    /// Builds the whole first page from already formatted statistic strings, the round score, the
    /// cells to highlight (daPremere), the challenge and the achievements unlocked in this round.
    /// </summary>
    public void Initialize(string numeroCombinazioni, string corretteDiFila, string maxCorretteDiFila, string piuLunga, string maxPiuLunga, int punteggio, List<int> daPremere, ListaSfideFromMMLib sfida, int indiceRound, List<AchievementLogicController.Achies> achi) {

        profiloButton[0].ClickButtonEvent += HandleApriProfilo0;
        profiloButton[1].ClickButtonEvent += HandleApriProfilo1;

        // Clamps the round index to at most 2, so a value of 5 reads round 2. On round 2, air is
        // hidden by scaling it to zero.
        indiceRound = Mathf.Min(indiceRound, 2);
        if(indiceRound == 2) {
            air.transform.localScale = Vector3.zero;
        }
        
        // The displayed date is the local time when the screen opens, such as "03/04/2021 18:07"
        // in dd/MM/yyyy HH:mm.
        dataConclusione.text = string.Format(StringExtensions.t("MESSAGGIO_SFIDA_CONCLUSA_IL"), System.DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
        dataConclusione.Commit();
        currentPage = pagina[0];
        s = sfida;
        bool iAmP0 = sfida.P0 == GlobalManager.instance.username;

        // The round post uses this round's punteggio. The challenge post below uses the sum of the
        // local player's scores over every round.
        fpm.Initialize(string.Format(StringExtensions.t("MATCH_POST_DESCRIPTION"), (s.P0 == GlobalManager.instance.username ? s.P1 : s.P0), punteggio + ""), StringExtensions.t("LINK_TO_FUNBERS_PAGE"), StringExtensions.t("MATCH_POST_NAME"), StringExtensions.t("LINK_TO_IMAGE_MATCH"), string.Format(StringExtensions.t("MATCH_POST_CAPTION"), punteggio + ""));

        int totalePartita = 0;
        for(int i = 0; i < s.Rounds.Length; i++) {
            totalePartita += s.P0 == GlobalManager.instance.username ? s.Rounds[i].P0Data.punteggio : s.Rounds[i].P1Data.punteggio;
        }

        fpmSfidaFinita.Initialize(string.Format(StringExtensions.t("PARTITA_POST_DESCRIPTION"), (s.P0 == GlobalManager.instance.username ? s.P1 : s.P0), totalePartita + ""), StringExtensions.t("LINK_TO_FUNBERS_PAGE"), StringExtensions.t("PARTITA_POST_NAME"), StringExtensions.t("LINK_TO_IMAGE_PARTITA"), string.Format(StringExtensions.t("PARTITA_POST_CAPTION"), totalePartita + ""));

        achiSbloccati = achi;


        if(!string.IsNullOrEmpty(sfida.P0Avatar)) {
            avatar1mesh.Initialize();
            avatar1mesh.GoDownloadAvatar(sfida.P0);
        }

        if(!string.IsNullOrEmpty(sfida.P1Avatar)) {
            avatar2mesh.Initialize();
            avatar2mesh.GoDownloadAvatar(sfida.P1);
        }

        

        //CREAZIONE GRAFO
        for(int i = 0; i < 16; i++) {
            grafo[i].numero = s.Rounds[indiceRound].Matrix.G[i].N;
            grafo[i].indice = s.Rounds[indiceRound].Matrix.G[i].I;
            switch(s.Rounds[indiceRound].Matrix.G[i].P) {
                case 1:
                    grafo[i].tb = TipoBonus.None;
                    break;
                case 2:
                    grafo[i].tb = TipoBonus.DoppiaCasella;
                    break;
                case 3:
                    grafo[i].tb = TipoBonus.TriplaCasella;
                    break;
                case 0:
                    grafo[i].tb = TipoBonus.DoppiaEspressione;
                    break;
            }
            // A cell is shown as pressed when its indice, not its position in the array, appears
            // in daPremere.
            if(daPremere.Contains(grafo[i].indice)) {
                grafo[i].SetCasellaClicked(true);
            }
        }

        goToPaginaDue.ClickButtonEvent += HandleClickButtonEvent;

        // Uses this round's score when the local player has played it, and otherwise the previous
        // round's score.
        int punteggioTmp = 0;
        if(iAmP0) {
            if(s.Rounds[indiceRound].P0Data.Status == "Played") {
                punteggioTmp = s.Rounds[indiceRound].P0Data.punteggio;
            } else {
                punteggioTmp = s.Rounds[indiceRound - 1].P0Data.punteggio;
            }
        } else {
            if(s.Rounds[indiceRound].P1Data.Status == "Played") {
                punteggioTmp = s.Rounds[indiceRound].P1Data.punteggio;
            } else {
                punteggioTmp = s.Rounds[indiceRound - 1].P1Data.punteggio;
            }
        }

        pm.Initialize(punteggioTmp);
        numeroCombinazioniTk.text = numeroCombinazioni;
        numeroCombinazioniTk.Commit();

        corretteDiFilaTk.text = corretteDiFila;
        corretteDiFilaTk.Commit();

        maxCorretteDiFilaTk.text = maxCorretteDiFila;

        // The strings are compared as text. When the streak equals the record and is not zero, the
        // record label is made fully transparent, since the bar then reaches full width.
        if(corretteDiFila == maxCorretteDiFila && int.Parse(corretteDiFila) != 0) {
            maxCorretteDiFilaTk.color = new Color(0f, 0f, 0f, 0f);
        }

        maxCorretteDiFilaTk.Commit();
		
        piuLungaTk.text = piuLunga;
        piuLungaTk.Commit();

        maxPiuLungaTk.text = maxPiuLunga;

        // Unlike the streak check above, this one has no nonzero test, so "0" and "0" also hide
        // the record label.
        if(piuLunga == maxPiuLunga) {
            maxPiuLungaTk.color = new Color(0f, 0f, 0f, 0f);
        }

        maxPiuLungaTk.Commit();

        // Full bar width is Screen.width / Screen.height * 768 / 0.75. On a 16:9 screen that is
        // 1.7778 * 768 / 0.75 ≈ 1820, so a streak of 5 with a record of 5 gets the whole 1820.
        baseDimensions1 = new Vector2(0f, 90f);
        float x1 = 0f;

        if(corretteDiFila == maxCorretteDiFila && int.Parse(corretteDiFila) != 0) {
            x1 = Interpolate.Linear(0f, ((float)Screen.width / (float)Screen.height * 768f / 0.75f), float.Parse(corretteDiFila) / float.Parse(maxCorretteDiFila));
        } else {
            // If the streak is below the record, the bar is capped at 80% of the full width. With
            // a 1820-unit full width, a ratio of 3/4 gives 1365, which the cap clips to 1456 only
            // when the ratio exceeds 0.8. A record of "0" divides by 1, so a zero streak gives an
            // empty bar; int.Parse/float.Parse throw on non-numeric text.
            x1 = Mathf.Min(((float)Screen.width / (float)Screen.height * 768f / 0.75f) * 0.8f, Interpolate.Linear(0f, ((float)Screen.width / (float)Screen.height * 768f / 0.75f), float.Parse(corretteDiFila) / Mathf.Max(1f, float.Parse(maxCorretteDiFila))));
        }

        newDimensions1 = new Vector2(x1, 90f);

        baseDimensions2 = new Vector2(0f, 90f);
        float x2 = 0f;

        if(piuLunga == maxPiuLunga) {
            // No nonzero guard here, unlike the streak bar: a record of "0" is divided as 1, so
            // piuLunga and maxPiuLunga both "0" give an empty bar.
            x2 = Interpolate.Linear(0f, ((float)Screen.width / (float)Screen.height * 768f / 0.75f), float.Parse(piuLunga) / Mathf.Max(1f, float.Parse(maxPiuLunga)));
        } else {
            // When below the record, the width is the ratio times the full width, capped at 80%.
            // For example, 2 of 5 gives 0.4 * 1820 = 728.
            x2 = Mathf.Min(((float)Screen.width / (float)Screen.height * 768f / 0.75f) * 0.8f, Interpolate.Linear(0f, ((float)Screen.width / (float)Screen.height * 768f / 0.75f), float.Parse(piuLunga) / float.Parse(maxPiuLunga)));
        }

        newDimensions2 = new Vector2(x2, 90f);

        List<IEnumerator> enums = new List<IEnumerator>();
        enums.Add(corretteSlice.LerpDimension(1f, baseDimensions1, newDimensions1, Interpolate.Linear, 0f));
        enums.Add(piuLungaSlice.LerpDimension(1f, baseDimensions2, newDimensions2, Interpolate.Linear, 0f));

        // Both bars grow at the same time over 1 s.
        StartCoroutine(CoroutineUtils.RunParallel(this, enums));
		
        username1.text = sfida.P0;
        username1.Commit();

        username2.text = sfida.P1;
        username2.Commit();

        Debug.Log("status:" + sfida.Status);
        // Chooses the buttons from the local player's status in the last round. If that round is
        // played and the challenge is completed, only rematch works and the date is shown. If it
        // is played but the challenge is still open, a dimmed play button is shown. If it is not
        // played, next match starts TryGioca.
        if((((iAmP0 && sfida.Rounds[sfida.Rounds.Length - 1].P0Data.Status == "Played") ||
            (!iAmP0 && sfida.Rounds[sfida.Rounds.Length - 1].P1Data.Status == "Played")))
            ) {
            if(sfida.Status == "Completed") {
                nextMatch.transform.localScale = Vector3.zero;
                rivincita.ClickButtonEvent += HandleRivincita;
                dataConclusione.renderer.enabled = true;
            } else {
                rivincita.transform.localScale = Vector3.zero;
                nextMatch.transform.localScale = Vector3.zero;
                giocaDimmed.transform.localScale = Vector3.one;
            }
        } else {
            rivincita.transform.localScale = Vector3.zero;
            nextMatch.ClickButtonEvent += (arg1, arg2) => {
                SoundEffectManager.instance.Play(Audio.Button);
                FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("LOADING_BASE"));
                GlobalManager.instance.fmp.enabled = false;
                TryGioca();
            };
        }

        // TornaAlMenu stays on back until VaiAStatisticheIterator swaps it for TornaDaStatistiche.
        back.ClickButtonEvent += TornaAlMenu;
        GlobalManager.instance.fmp.enabled = true;

        air.Initialize(sfida);
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();

        goSopra.ClickButtonEvent += GoToPaginaSopra;

        goSotto.ClickButtonEvent += GoToPaginaSotto;
    }

    /// <summary>
    /// Asks for confirmation before challenging the same opponent again. Both the success and the
    /// failure of SendChallenge reload the challenge list and destroy this screen.
    /// </summary>
    private void HandleRivincita(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button);
        GlobalManager.instance.fmp.enabled = false;
        GameObject popup = Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
        PopupConferma pc = popup.GetComponent<PopupConferma>();
        StartCoroutine(pc.corpo.transform.Bounce());
        pc.text.text = string.Format(StringExtensions.t("DOMANDA_INVITO_SFIDA"), (GlobalManager.instance.username == s.P0 ? s.P1 : s.P0));
        pc.text.Commit();
        pc.no.ClickButtonEvent += (ButtonBehaviour arg11, TouchSample arg22) => {
                // The handler removes its own click events before the popup is destroyed.
                pc.no.DeleteClickEvents();
                SoundEffectManager.instance.Play(Audio.Button);
                Destroy(popup);
                GlobalManager.instance.fmp.enabled = true;
            };

        pc.si.ClickButtonEvent += (ButtonBehaviour arg11, TouchSample arg22) => {
                pc.si.DeleteClickEvents();
                SoundEffectManager.instance.Play(Audio.Button);
                Destroy(popup);
               
                FullScreenWaitPopupFactory.ShowFullScreenWaitPopup(StringExtensions.t("LOADING_BASE"));
                IxdeVik.MMLib.instance.numbersService.SendChallenge(GlobalManager.instance.sessionId,
                GlobalManager.instance.username == s.P0 ? s.P1 : s.P0,
                               (JObject json) => {
                                   // Only the success path resets the main menu's position.
                                   MenuPrincipaleManager.instance.CaricaListaSfide(true);

                                   MenuPrincipaleManager.instance.transform.localPosition = Vector3.zero;
                                   FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
                                   Destroy(this.gameObject);
                               },
                               (int errorCode, string errorDesc) => {
                                   MenuPrincipaleManager.instance.CaricaListaSfide(true);
                                   FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
                                   Destroy(popup);
                                   Destroy(this.gameObject);
                               }
                );
            };
    }

    /// <summary>
    /// Requests the next round for this challenge. A failure retries through RiprovaGioca, and a
    /// success builds the game screen.
    /// </summary>
    private void TryGioca() {
        IxdeVik.MMLib.instance.numbersService.PlayRound(GlobalManager.instance.sessionId, s.Id, PlayRoundSuccess, PlayRoundFailure);
    }

    /// <summary>
    /// Builds the multiplayer game from the server's reply, not from the local copy of the
    /// challenge.
    /// </summary>
    private void PlayRoundSuccess(JObject json) {
        GameObject g = Instantiate(Resources.Load("Prefab/Multiplayer")) as GameObject;
        SfidaFromMMLibContainer container = JsonConvert.DeserializeObject<SfidaFromMMLibContainer>(json.ToString());


        MatrixData tmpMatrix = null;
        int tmpIndice = 0;
        // Keeps the last round whose matrix has a first cell. With rounds 0 and 1 filled and round
        // 2 empty, this gives index 1. If no round has one, tmpMatrix stays null and the index
        // stays 0.
        for(int i = 0; i < container.Success.Rounds.Length; i++) {
            if(container.Success.Rounds[i].Matrix.G[0] != null) {
                tmpMatrix = container.Success.Rounds[i].Matrix;
                tmpIndice = i;
            }
        }
        g.GetComponent<MultiplayerManager>().Initialize(tmpMatrix, s, tmpIndice);

        // Moves the main menu 100000 units up to take it off screen. TornaAlMenu and the rematch
        // path put it back at zero.
        GameObject.FindGameObjectWithTag("MenuPrincipale").transform.localPosition += Vector3.up * 100000f;
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
        Destroy(this.gameObject);
    }

    private void PlayRoundFailure(int errorCode, string errorDesc) {
        // Retries after a two-second pause on any failure, so the wait popup stays up until a
        // call succeeds.
        StartCoroutine(RiprovaGioca());
    }

    private IEnumerator RiprovaGioca() {
        yield return new WaitForSeconds(2f);
        TryGioca();
    }

    /// <summary>
    /// Restores the main menu to the origin, reloads its challenge list, and removes this screen.
    /// </summary>
    private void TornaAlMenu(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button);
        GameObject.FindGameObjectWithTag("MenuPrincipale").transform.localPosition = Vector3.zero;
        MenuPrincipaleManager.instance.CaricaListaSfide(true);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Unsubscribes from both the goToPaginaDue button and the current achievement page's button,
    /// so a second tap during the slide can't start another transition. NewAchiEventIterator
    /// subscribes the new page's button again once its slide ends.
    /// </summary>
    private void HandleClickButtonEvent(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button);
        goToPaginaDue.ClickButtonEvent -= HandleClickButtonEvent;
        if(pap != null) {
            pap.button.ClickButtonEvent -= HandleClickButtonEvent;
        }
        if(achiSbloccati.Count == 0) {
            StartCoroutine(HandleClickButtonEventIterator());
        } else {
            StartCoroutine(NewAchiEventIterator());
        }
    }

    /// <summary>
    /// Builds one achievement page for the front of the queue. It places the page at x = 1000,
    /// slides it to the origin while the current page slides to x = -1000, and then drops that
    /// entry from the queue.
    /// </summary>
    private IEnumerator NewAchiEventIterator() {
        GameObject paginaAchi = Instantiate(paginaAchiPrefab) as GameObject;
        paginaAchi.transform.localPosition = new Vector3(1000f, 0f, 500f);
        pap = paginaAchi.GetComponent<PaginaAchiPopup>();
        // Text keys use the numeric value of the achievement. A value of 7 reads "NOME_ACHI_7" and
        // "DESC_ACHI_7_UNLOCKED".
        pap.facebook.Initialize(StringExtensions.t("DESC_ACHI_" + (int)achiSbloccati[0] + "_UNLOCKED"), StringExtensions.t("LINK_TO_FUNBERS_PAGE"), StringExtensions.t("ACHI_POST_NAME"), "http://cdn.shephertz.com/repository/files/752d5a412f6911ed19862878ee31654578dba27fe5464249e666c4bb79cc4ce8/1eaf1fecbd920e662a603e1e21760cdc901234b5/icona_achi_sbloccato.png", string.Format(StringExtensions.t("ACHI_POST_CAPTION"), StringExtensions.t("NOME_ACHI_" + (int)achiSbloccati[0])));
        //Achievement
        pap.titoloAchi.text = StringExtensions.t("NOME_ACHI_" + (int)achiSbloccati[0]);
        pap.titoloAchi.Commit();
        pap.descrizioneAchi.text = StringExtensions.t("DESC_ACHI_" + (int)achiSbloccati[0] + "_UNLOCKED");
        pap.descrizioneAchi.Commit();

        // Waits one frame after the page is created and before the slide starts.
        yield return null;
        List<IEnumerator> enums = new List<IEnumerator>();

        // Once a prompt has been kept from the first page, each later page's own copy is
        // destroyed, so only one prompt stays on screen.
        if(toccaPerContinuare != null) {
            Destroy(pap.toccaPerContinuare);
        }

        enums.Add(currentPage.transform.MoveToLocalPosition(Vector3.left * 1000f, 0.5f, Interpolate.Linear, 0f));
        enums.Add(paginaAchi.transform.MoveToLocalPosition(Vector3.zero, 0.5f, Interpolate.Linear, 0f));
        yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
        SoundEffectManager.instance.Play(Audio.AwardAchievement);

        if(toccaPerContinuare == null) {
            toccaPerContinuare = pap.toccaPerContinuare;
            // Detaching the prompt keeps it alive when its page is destroyed as currentPage on the
            // next tap.
            toccaPerContinuare.transform.parent = null;
        }
        achiSbloccati.RemoveAt(0);
        Destroy(currentPage);
        currentPage = paginaAchi;
        pap.button.ClickButtonEvent += HandleClickButtonEvent;
    }

    /// <summary>
    /// Slides to the score page and fills the round rows. totaleRosa sums P0's scores and totaleBlu
    /// sums P1's scores.
    /// </summary>
    private IEnumerator HandleClickButtonEventIterator() {
        if(toccaPerContinuare != null) {
            Destroy(toccaPerContinuare);
        }
        SoundEffectManager.instance.Play(Audio.Button);
        List<IEnumerator> enums = new List<IEnumerator>();
        enums.Add(currentPage.transform.MoveToLocalPosition(Vector3.left * 1000f, 0.5f, Interpolate.Linear, 0f));
        enums.Add(pagina[1].transform.MoveToLocalPosition(Vector3.zero, 0.5f, Interpolate.Linear, 0f));
        // Back grows into view after a 0.15 s delay. These animations only start at the
        // RunParallel at the end of this method.
        enums.Add(back.transform.LocalScaleTo(Vector3.one, 0.25f, Interpolate.Linear, 0.15f));

        bool iAmP0 = s.P0 == GlobalManager.instance.username;
        int totaleRosa = 0;
        int totaleBlu = 0;
        for(int i = 0; i < s.Rounds.Length; i++) {
            PlayerRoundData myRound = iAmP0 ? s.Rounds[i].P0Data : s.Rounds[i].P1Data;
            // A closed round shows both scores and adds both to the totals.
            if(s.Rounds[i].Status == "Closed") {
                PlayerRoundData r0 = s.Rounds[i].P0Data;
                PlayerRoundData r1 = s.Rounds[i].P1Data;
                paprrm[i].SetPunteggio(r0.punteggio, r1.punteggio, 0f, true);
                totaleRosa += r0.punteggio;
                totaleBlu += r1.punteggio;
            } else {
                if(s.Rounds[i].P0Data.Status == "NOT_PLAYED" && s.Rounds[i].P1Data.Status == "NOT_PLAYED") {
                    paprrm[i].SetPunteggiString(StringExtensions.t("DA_GIOCARE_INFO"), StringExtensions.t("DA_GIOCARE_INFO"));
                } else {
                    // A round that only the local player has played shows that player's score and
                    // adds only that score. The opponent's side shows the "to play" text.
                    if((iAmP0 && s.Rounds[i].P0Data.Status == "Played") || (!iAmP0 && s.Rounds[i].P1Data.Status == "Played")) {
                        if(iAmP0) {
                            paprrm[i].SetPunteggiString(myRound.punteggio + "", StringExtensions.t("DA_GIOCARE_INFO"));
                            totaleRosa += myRound.punteggio;
                        } else {
                            paprrm[i].SetPunteggiString(StringExtensions.t("DA_GIOCARE_INFO"), myRound.punteggio + "");
                            totaleBlu += myRound.punteggio;
                        }
                    } else {
                        // If only the opponent has played, their score stays hidden and is shown
                        // as "played" text. Nothing is added to the totals.
                        if((iAmP0 && s.Rounds[i].P1Data.Status == "Played") || (!iAmP0 && s.Rounds[i].P0Data.Status == "Played")) {
                            if(iAmP0) {
                                paprrm[i].SetPunteggiString(StringExtensions.t("DA_GIOCARE_INFO"), StringExtensions.t("GIOCATA_INFO"));
                            } else {
                                paprrm[i].SetPunteggiString(StringExtensions.t("GIOCATA_INFO"), StringExtensions.t("DA_GIOCARE_INFO"));
                            }
                        }
                    }
                }
            }
        }

        if(s.Status == "Completed") {
            // Particles play only for a local win. Random.Range(0, 2) with integers returns 0 or
            // 1. A draw shows neither crown.
            if((iAmP0 && totaleRosa > totaleBlu) || (!iAmP0 && totaleRosa < totaleBlu)) {
                particellare[Random.Range(0, 2)].SetActive(true);
            }

            paprrm[3].SetPunteggio(totaleRosa, totaleBlu, 0f, true);
            if(totaleRosa > totaleBlu) {
                StartCoroutine(corona1.transform.LocalScaleTo(Vector3.one, 0.5f, Interpolate.EaseOutBounce, 1f));
            }
            if(totaleBlu > totaleRosa) {
                StartCoroutine(corona2.transform.LocalScaleTo(Vector3.one, 0.5f, Interpolate.EaseOutBounce, 1f));
            }
            statisticheBB.ClickButtonEvent += VaiAStatistiche;
            abbandonaSfidaBB.transform.localScale = Vector3.zero;
            ms.Initialize(s.ChallengeClosedInformations, iAmP0);

            if(iAmP0) {
                // The winner's credits and rating get a "+" prefix. The delta is floored, so 12.7
                // shows as "+12" and a loser's -8.3 shows as -9. A draw shows both values without
                // a prefix.
                pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().text = string.Format(StringExtensions.t("CREDITS_RATING"), (totaleRosa > totaleBlu ? "+" + s.ChallengeClosedInformations.P0Messaggi : s.ChallengeClosedInformations.P0Messaggi + ""), (totaleRosa > totaleBlu ? "+" + Mathf.FloorToInt(s.ChallengeClosedInformations.P0RatingDelta) : Mathf.FloorToInt(s.ChallengeClosedInformations.P0RatingDelta) + ""));
            } else {
                pallaRiassunto.GetComponentInChildren<tk2dTextMesh>().text = string.Format(StringExtensions.t("CREDITS_RATING"), (totaleBlu > totaleRosa ? "+" + s.ChallengeClosedInformations.P1Messaggi : s.ChallengeClosedInformations.P1Messaggi + ""), (totaleBlu > totaleRosa ? "+" + Mathf.FloorToInt(s.ChallengeClosedInformations.P1RatingDelta) : Mathf.FloorToInt(s.ChallengeClosedInformations.P1RatingDelta) + ""));
            }

            pallaRiassunto.transform.localPosition = new Vector3(0f, 0f, 500f);
            // In a completed challenge, the page slide below starts only after this bounce
            // finishes.
            yield return StartCoroutine(pallaRiassunto.transform.Bounce());

        } else {
            // An open challenge shows the partial totals as text, offers quit, and hides
            // statistics.
            paprrm[3].SetPunteggiString(totaleRosa + "", totaleBlu + "");
            abbandonaSfidaBB.ClickButtonEvent += AbbandonaSfida;
            statisticheBB.transform.localScale = Vector3.zero;
        }


        yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
        back.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
    }

    /// <summary>
    /// Removes its own handler so repeated taps can't open more popups. "No" subscribes it again.
    /// </summary>
    private void AbbandonaSfida(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button);
        abbandonaSfidaBB.ClickButtonEvent -= AbbandonaSfida;
        GlobalManager.instance.fmp.enabled = false;
        GameObject popup = Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
        PopupConferma pc = popup.GetComponent<PopupConferma>();
        StartCoroutine(pc.corpo.transform.Bounce());

        pc.text.text = StringExtensions.t("DOMANDA_ABBANDONA_SFIDA_NO_NAME");
        pc.text.Commit();
        pc.no.ClickButtonEvent += (ButtonBehaviour arg11, TouchSample arg22) => {
                SoundEffectManager.instance.Play(Audio.Button);
                Destroy(popup);
                GlobalManager.instance.fmp.enabled = true;
                abbandonaSfidaBB.ClickButtonEvent += AbbandonaSfida;
            };

        pc.si.ClickButtonEvent += (ButtonBehaviour arg11, TouchSample arg22) => {
                Destroy(popup);
                GetComponentInChildren<Camera>().enabled = false;
                MenuPrincipaleManager.instance.RimuoviListaSfide();
                MenuPrincipaleManager.instance.transform.localPosition = Vector3.zero;
                SoundEffectManager.instance.Play(Audio.Button);
                // The ignore list is a JSON set in PlayerPrefs under the username plus
                // "IGNORE_LIST". A missing key starts from an empty set, and a repeated Id is not
                // stored twice.
                HashSet<string> ignoreList = JsonConvert.DeserializeObject<HashSet<string>>(PlayerPrefs.GetString(GlobalManager.instance.username + "IGNORE_LIST", JsonConvert.SerializeObject(new HashSet<string>())));
                ignoreList.Add(s.Id);
                PlayerPrefs.SetString(GlobalManager.instance.username + "IGNORE_LIST", JsonConvert.SerializeObject(ignoreList));
                // The challenge is added to the ignore list before the quit request, so it stays
                // recorded even if QuitChallenge fails. Both outcomes reload the list and destroy
                // this screen.
                IxdeVik.MMLib.instance.numbersService.QuitChallenge(GlobalManager.instance.sessionId, s.Id,
                                (JObject json) => {
                                    MenuPrincipaleManager.instance.CaricaListaSfide(true);
                                    GlobalManager.instance.fmp.enabled = true;
                                    Destroy(popup);
                                    Destroy(this.gameObject);
                                },
                                (int errorCode, string errorDesc) => {
                                    MenuPrincipaleManager.instance.CaricaListaSfide(true);
                                    GlobalManager.instance.fmp.enabled = true;
                                    Destroy(this.gameObject);
                                }
                            );
            };
    }

    /// <summary>
    /// Shows the statistics page: pagina2 and pagina3 move 1000 to the left together, and back is
    /// then rebound to return here.
    /// </summary>
    private void VaiAStatistiche(ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
        StartCoroutine(VaiAStatisticheIterator());
    }

    private IEnumerator VaiAStatisticheIterator() {
        List<IEnumerator> enums = new List<IEnumerator>();
        enums.Add(pagina2.transform.MoveToLocalPosition(pagina2.transform.localPosition + (Vector3.left * 1000f), 0.35f, Interpolate.Linear, 0f));
        enums.Add(pagina3.transform.MoveToLocalPosition(pagina3.transform.localPosition + (Vector3.left * 1000f), 0.35f, Interpolate.Linear, 0f));
        yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
        // Swapping the back handler only after the slide ends means back returns to the menu if
        // pressed during the slide.
        back.ClickButtonEvent -= TornaAlMenu;
        back.ClickButtonEvent += TornaDaStatistiche;
        GlobalManager.instance.fmp.enabled = true;
    }

    private void TornaDaStatistiche(ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
        StartCoroutine(TornaDaStatisticheIterator());
    }

    /// <summary>
    /// Rebinds back to the menu before sliding pagina2 and pagina3 back 1000 to the right.
    /// </summary>
    private IEnumerator TornaDaStatisticheIterator() {
        back.ClickButtonEvent -= TornaDaStatistiche;
        back.ClickButtonEvent += TornaAlMenu;
        List<IEnumerator> enums = new List<IEnumerator>();
        enums.Add(pagina3.transform.MoveToLocalPosition(pagina3.transform.localPosition + (Vector3.right * 1000f), 0.35f, Interpolate.Linear, 0f));
        enums.Add(pagina2.transform.MoveToLocalPosition(pagina2.transform.localPosition + (Vector3.right * 1000f), 0.35f, Interpolate.Linear, 0f));
        yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
        GlobalManager.instance.fmp.enabled = true;
    }

    /// <summary>
    /// Available from the Inspector context menu to preview one of the win effects.
    /// </summary>
    [ContextMenu("Test Particella")]
    public void TestParticellare() {
        particellare[Random.Range(0, 2)].SetActive(true);
    }

    /// <summary>
    /// A URL containing "https" is downloaded and, if no error occurs, set as the texture. Any
    /// other value is split on '$' into folder and name, so "a$b" loads the resource
    /// "Avatars/a/b_".
    /// </summary>
    private IEnumerator DownloadAvatar(string avatarUrl, Renderer r) {
        if(avatarUrl.Contains("https")) {
            r.GetComponent<CreatePlaneMeshClass>().Initialize();

            using(WWW www = new WWW(avatarUrl)) {
                while(!www.isDone) {
                    yield return null;
                }
                if(string.IsNullOrEmpty(www.error)) {
                    r.material.mainTexture = www.texture;
                }
            }
        } else {
            string[] split = avatarUrl.Split(new char[] { '$' });
                Texture2D tex = Resources.Load("Avatars/" + split[0] + "/" + split[1] + "_") as Texture2D;
                r.material.mainTexture = tex;
        }
    }

    #region PROFILO SETUP
    /// <summary>
    /// Opens player 0's profile if the statistics item is bought or if that player is the local
    /// user. Otherwise it shows an alert naming the player. HandleApriProfilo1 does the same for
    /// player 1.
    /// </summary>
    private void HandleApriProfilo0(ButtonBehaviour arg1, TouchSample arg2) {
        if(PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche") || s.P0 == GlobalManager.instance.username) {
            SoundEffectManager.instance.Play(Audio.Button);
            GlobalManager.instance.fmp.enabled = false;
            profile = Instantiate(Resources.Load("Prefab/Profilo")) as GameObject;
            StandaloneProfileManager spm = profile.GetComponent<StandaloneProfileManager>();
            spm.Init(s.P0, gameObject, true);
        } else {
            PopupConferma.initAcknowledgeAlert(transform, true, string.Format(StringExtensions.t("POPUP_STATISTICHE"), s.P0), -20f);
        }
    }

    private void HandleApriProfilo1(ButtonBehaviour arg1, TouchSample arg2) {
        if(PlayerPrefsManager.IsItemBought("com.welvotia.funb3rs.statistiche") || s.P1 == GlobalManager.instance.username) {
            SoundEffectManager.instance.Play(Audio.Button);
            GlobalManager.instance.fmp.enabled = false;
            profile = Instantiate(Resources.Load("Prefab/Profilo")) as GameObject;
            StandaloneProfileManager spm = profile.GetComponent<StandaloneProfileManager>();
            spm.Init(s.P1, gameObject, true);
        } else {
            PopupConferma.initAcknowledgeAlert(transform, true, string.Format(StringExtensions.t("POPUP_STATISTICHE"), s.P1), -20f);
        }
    }
    #endregion
}
