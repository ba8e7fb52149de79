/*
 * Drives a two-page profile view of StatisticAltriUtentiList.selectedUsername. InitializeSection
 * parses the profile JSON, draws the rating graph, fills the statistics scroll (ending with the
 * matchHistory button) and the win/loss scroll of the second page, and sets up the block,
 * challenge and friend buttons. Tapping matchHistory slides both page roots 768 units left and
 * BackToPaginaUno slides them back, rewiring whichever back button is in use so it returns to page
 * one. Block and unblock swap handlers on the same button and save the list in
 * PlayerPrefsManager.utentiBloccati.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PageUnoAltriLink : MonoBehaviour {
    public GameObject loading;
    public List<GameObject> instantiated = new List<GameObject>();
    int[] statisticsValues;
    int[] rawGraphValues;
    Dictionary<string, string>[] matchHistoryValues;
    int[] statsList; 
    public List<StatisticRowCell> statsTemp = new List<StatisticRowCell>();
    public ButtonBehaviour matchHistory;
    public ButtonBehaviour closeSectionButton;
    public ButtonBehaviour backToStatisticButton;
    public DiagramLinearBehaviour graph;
    public tk2dSprite graphBackground;
    public StatisticRowCell cell;
    public GameObject sliceNero;
    public int cellPoolSize = 30;
    public VerticalScrollBehaviour scroll;
    public OneColumnScrollBehaviour otherPageScroll;
    public Transform[] pagesRoots;
    Vector3 mainScrollBackupPosition, otherPageScrollBackupPosition;
    public int stato;

    //altri utenti
    public ButtonBehaviour bloccaButton;
    public ButtonBehaviour sfidaButton;
    public ButtonBehaviour amiciButton;
    public float zForward;

    public tk2dTextMesh username;
    public CreatePlaneMeshClass plane;

    /// <summary>
    /// Raised at the start of GoToPaginaDue, before the slide animation begins.
    /// </summary>
    internal event Action GoToPaginaDueEvent;
    void GoToPaginaDue(ButtonBehaviour arg1, TouchSample arg2) {
        if(GoToPaginaDueEvent != null) GoToPaginaDueEvent(); 
        StartCoroutine(GoToPaginaDueIterator());
    }
    IEnumerator GoToPaginaDueIterator(){
        SoundEffectManager.instance.Play(Audio.Button);
        List<IEnumerator> enums = new List<IEnumerator> ();
        // Both roots move by the same 768 units in 0.5 seconds, so their spacing is kept;
        // BackToPaginaUnoIterator moves them back by the same amount.
        enums.Add(pagesRoots[0].MoveToLocalPosition(pagesRoots[0].transform.localPosition+Vector3.left*768, 0.5f, Interpolate.Linear));
        enums.Add(pagesRoots[1].MoveToLocalPosition(pagesRoots[1].transform.localPosition+Vector3.left*768, 0.5f, Interpolate.Linear));

        // Inside the statistics section its shared back button is switched from the list's handler
        // to this one, so the next back tap returns to page one; BackToPaginaUnoIterator restores
        // the list's handler.
        if(StatisticsSectionFSM.instance != null){
            StatisticsSectionFSM.instance.backToMainPageButton.ClickButtonEvent -= StatisticAltriUtentiList.instance.BackToPaginaUno;
            StatisticsSectionFSM.instance.backToMainPageButton.ClickButtonEvent += BackToPaginaUno;
        }else{
            // Standalone case: closeSectionButton shrinks while backToStatisticButton grows after
            // a 0.25 second delay, and a StandaloneProfileManager on this object is required for
            // the back wiring.
            if(closeSectionButton!=null)
                enums.Add(closeSectionButton.transform.LocalScaleTo(Vector3.zero, 0.25f, Interpolate.Linear));
            if(backToStatisticButton!=null)
                enums.Add(backToStatisticButton.transform.LocalScaleTo(Vector3.one, 0.25f, Interpolate.Linear, 0.25f));
            if(GetComponent<StandaloneProfileManager>().backButton != null){
                GetComponent<StandaloneProfileManager>().backButton.ClickButtonEvent += BackToPaginaUno;
            }
        }

        // RunParallel is awaited so the code below runs only after every animation has finished.
        yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
        // Setup is given Vector3.one only after the grow animation, when the button has reached
        // that scale.
        if(backToStatisticButton!=null)
            backToStatisticButton.GetComponent<ButtonTransformEffects>().Setup(Vector3.one);
    }
    /// <summary>
    /// Also attached as a click handler to the StatisticsSectionFSM or StandaloneProfileManager
    /// back button by GoToPaginaDueIterator.
    /// </summary>
    public void BackToPaginaUno(ButtonBehaviour arg1, TouchSample arg2) {
        if(BackFromPaginaDueEvent != null) BackFromPaginaDueEvent(); 
        
        StartCoroutine(BackToPaginaUnoIterator());
    }
    IEnumerator BackToPaginaUnoIterator(){
        SoundEffectManager.instance.Play(Audio.Button);
        List<IEnumerator> enums = new List<IEnumerator> ();
        enums.Add(pagesRoots[0].MoveToLocalPosition(pagesRoots[0].transform.localPosition+Vector3.right*768, 0.5f, Interpolate.Linear));
        enums.Add(pagesRoots[1].MoveToLocalPosition(pagesRoots[1].transform.localPosition+Vector3.right*768, 0.5f, Interpolate.Linear));

        if(StatisticsSectionFSM.instance != null){
            StatisticsSectionFSM.instance.backToMainPageButton.ClickButtonEvent += StatisticAltriUtentiList.instance.BackToPaginaUno;
            StatisticsSectionFSM.instance.backToMainPageButton.ClickButtonEvent -= BackToPaginaUno;
        }else{
            // Mirrors the forward case: the close button grows back after a 0.25 second delay
            // while the back-to-statistics button shrinks, and this handler is removed from the
            // standalone back button.
            if(closeSectionButton!=null)
                enums.Add(closeSectionButton.transform.LocalScaleTo(Vector3.one, 0.25f, Interpolate.Linear, 0.25f));
            if(backToStatisticButton!=null) 
                enums.Add(backToStatisticButton.transform.LocalScaleTo(Vector3.zero, 0.25f, Interpolate.Linear));
                if(GetComponent<StandaloneProfileManager>().backButton != null){
                    GetComponent<StandaloneProfileManager>().backButton.ClickButtonEvent -= BackToPaginaUno;
                }
        }

        yield return StartCoroutine(CoroutineUtils.RunParallel(this, enums));
    }

    internal event Action BackFromPaginaDueEvent;
    

    /// <summary>
    /// Expects jsonResponse to hold a ProfileContainer with Success.Statistics and
    /// Success.CalnezaFriends; abilitaFMP is written to GlobalManager.instance.fmp.enabled at the
    /// end.
    /// </summary>
    public void InitializeSection (Newtonsoft.Json.Linq.JObject jsonResponse, bool abilitaFMP = true) {
        ProfileManager.ProfileContainer pContainer = Newtonsoft.Json.JsonConvert.DeserializeObject<ProfileManager.ProfileContainer>(jsonResponse.ToString());
        statisticsValues = pContainer.Success.Statistics.BasicStatisticValues;
        rawGraphValues = pContainer.Success.Statistics.RatingValues;
        matchHistoryValues = pContainer.Success.Statistics.WinLoss;
        // The loading object is removed and earlier instances are cleared, followed by a
        // generation 0 collection and an unload of unreferenced assets before new cells are built.
        Destroy(loading);
        ClearList();
        System.GC.Collect(0);
        Resources.UnloadUnusedAssets();
        Vector2[] points = new Vector2[rawGraphValues.Length];
        for (int v = 0; v < points.Length; v++) {
            // Each rating becomes a point with its index as x, e.g. ratings [1200, 1250] give
            // (0,1200) and (1,1250).
            points[v] = new Vector2(v,rawGraphValues[v]);
        }
        // orthographicSize is half the visible height, so width = 2 * size * aspect; e.g. size 512
        // on a 768x1024 screen gives 768, and the graph box gets 728 after the 40-unit margin.
        float visibleWidth =  Camera.main.orthographicSize * 2.0f * ((float)Screen.width / Screen.height);

        graph.boxSize = new Vector3(visibleWidth-40, graph.boxSize.y, graph.boxSize.z);        
        
        this.graph.SetPointsValues(points);
        this.graph.Build();
        matchHistory.ClickButtonEvent += GoToPaginaDue;
        List<OneColumnScrollRowCell> cells = new List<OneColumnScrollRowCell>();
        // One row per basic statistic, titled by the localized keys STAT_0, STAT_1 and so on; the
        // last row is 10 units taller.
        for (int i = 0; i < statisticsValues.Length; i++) {
            StatisticRowCell cell = Instantiate(this.cell) as StatisticRowCell;
            cells.Add(cell);     
            //aggiorniamo titolo
            cell.Title = ("STAT_"+i).t();
            cell.StatisticValue = ""+statisticsValues[i];
            cell.positionInList = i;
            if(i==statisticsValues.Length-1){
                cell.cellHeight+=10;
            }
        }
        //aggiungiamo il pulsante di match 

        OneColumnScrollRowCell matchHistoryCell = matchHistory.GetComponent<OneColumnScrollRowCell>();
        // The matchHistory button itself becomes the final row, 90 high, indexed right after the
        // statistics rows.
        matchHistoryCell.cellHeight = 90;
        matchHistoryCell.positionInList = cells.Count;
        
        cells.Add(matchHistoryCell);
        scroll.AutocorrectLimits = true;
        scroll.InitializeScrollContent(cells.ToArray(), false);

        //inizializziamo scroll match history
        List<OneColumnScrollRowCell> cellsWinLoss = new List<OneColumnScrollRowCell>();
        // Each win/loss entry must have keys U, W and L, otherwise the dictionary indexer throws;
        // e.g. W "3" and L "1" show as "3 - 1" next to the U value.
        for (int i = 0; i < matchHistoryValues.Length; i++) {
            StatisticRowCell winLossCell = Instantiate(this.cell) as StatisticRowCell;
            //aggiorniamo titolo
            winLossCell.Title = matchHistoryValues[i]["U"];
            winLossCell.StatisticValue = matchHistoryValues[i]["W"]+" - "+matchHistoryValues[i]["L"];
            cellsWinLoss.Add(winLossCell);
        }
        otherPageScroll.InitializeScrollContent(cellsWinLoss.ToArray(), 30, false);

        

        //altri utenti
        plane.GoDownloadAvatar(StatisticAltriUtentiList.selectedUsername);
        username.text = StatisticAltriUtentiList.selectedUsername;
        username.Commit();

        // On one's own profile the block and challenge buttons are hidden by zero scale; their
        // click handlers are still attached below.
        if(StatisticAltriUtentiList.selectedUsername == GlobalManager.instance.username){
            bloccaButton.transform.localScale = Vector3.zero;
            sfidaButton.transform.localScale = Vector3.zero;
        }
        
        // A player already blocked gets the unblock button, as ProfileManager does.
        if(Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).Contains(StatisticAltriUtentiList.selectedUsername)){
            bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "SBLOCCA_UTENTE_CAPS".t();
            bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();
            bloccaButton.ClickButtonEvent += SbloccaUtente;
        }else
            bloccaButton.ClickButtonEvent += BloccaUtente;
        sfidaButton.ClickButtonEvent += SfidaUtente;

        // No friend request to myself or to a player who has me among his friends already.
        if(amiciButton != null){
            if(StatisticAltriUtentiList.selectedUsername == GlobalManager.instance.username || pContainer.Success.CalnezaFriends.Any(f => f.Username == GlobalManager.instance.username))
                amiciButton.transform.localScale = Vector3.zero;
            amiciButton.ClickButtonEvent += RichiediAmicizia;
        }

        // disabilitiamo pulsante se l'utente è già stato sfidato
        if(MenuPrincipaleManager.instance.idUtentiInSfida.Contains(StatisticAltriUtentiList.selectedUsername)){
            sfidaButton.GetComponent<BoxCollider>().enabled = false;
            sfidaButton.GetComponent<tk2dBaseSprite>().color = new Color(sfidaButton.GetComponent<tk2dBaseSprite>().color.r,
                sfidaButton.GetComponent<tk2dBaseSprite>().color.g,
                sfidaButton.GetComponent<tk2dBaseSprite>().color.b,
                0.4f);
        }

        GlobalManager.instance.fmp.enabled = abilitaFMP;
    }

    /// <summary>
    /// Opens a confirm popup naming the displayed player; No closes it, Yes sends the challenge
    /// with the session id and username.text.
    /// </summary>
    private void SfidaUtente(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button);
        var pc = PopupConferma.initAlertPopup(transform, PopupConferma.PopupType.CONFIRM_ALERT, zForward);
        StartCoroutine(pc.corpo.transform.Bounce());

        pc.text.text = string.Format("DOMANDA_INVITO_SFIDA".t(), username.text);
        pc.text.Commit();

        // Each popup handler calls DeleteClickEvents on its own button first, so further taps on
        // that button do nothing while the popup closes or the request is pending.
        pc.no.ClickButtonEvent += (ButtonBehaviour arg11, TouchSample arg22) => {
            pc.no.DeleteClickEvents();
            SoundEffectManager.instance.Play(Audio.Button);
            Destroy(pc.gameObject);
        };
        pc.si.ClickButtonEvent += (arg11,arg22)=>{
            pc.si.DeleteClickEvents();
            SoundEffectManager.instance.Play(Audio.Button);

            FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
            IxdeVik.MMLib.instance.numbersService.SendChallenge(GlobalManager.instance.sessionId, username.text, 
                (json) => {
                    MenuPrincipaleManager.instance.CaricaListaSfide(GlobalManager.instance.fmp.enabled);
                MenuPrincipaleManager.instance.transform.localPosition = Vector3.zero;
                Destroy(pc.gameObject);

                // disabilitiamo pulsante se l'utente è già stato sfidato
                if(MenuPrincipaleManager.instance.idUtentiInSfida.Contains(StatisticAltriUtentiList.selectedUsername)){
                    sfidaButton.GetComponent<BoxCollider>().enabled = false;
                    sfidaButton.GetComponent<tk2dBaseSprite>().color = new Color(sfidaButton.GetComponent<tk2dBaseSprite>().color.r,
                        sfidaButton.GetComponent<tk2dBaseSprite>().color.g,
                        sfidaButton.GetComponent<tk2dBaseSprite>().color.b,
                        0.4f);
                }
            }, 
                (errorCode, errorDesc) => {
                // On failure the wait popup is hidden and the confirm popup destroyed, leaving the
                // challenge button active.
                FullScreenWaitPopupFactory.HideFullScreenWaitPopup();

                Destroy(pc.gameObject);
            });
        };
    }

    /// <summary>
    /// Sends the displayed player a friend request; the button goes once it is sent.
    /// </summary>
    private void RichiediAmicizia(ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button);
        // The handler is detached before the request so repeated taps send nothing more; the error
        // callback reattaches it so the request can be retried.
        amiciButton.ClickButtonEvent -= RichiediAmicizia;
        IxdeVik.MMLib.instance.friendsService.SendFriendRequest(GlobalManager.instance.sessionId, StatisticAltriUtentiList.selectedUsername, "FRIEND_REQUEST".t(),
            (json) => amiciButton.transform.localScale = Vector3.zero,
            (errorCode, errorDesc) => amiciButton.ClickButtonEvent += RichiediAmicizia);
    }

    private void SbloccaUtente(ButtonBehaviour arg1, TouchSample arg2) {
        // Unblock and block each detach themselves and attach the other, so one button toggles
        // between the two states.
        bloccaButton.ClickButtonEvent -= SbloccaUtente;
        var lista = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).ToList();
        // List.Remove drops only the first match of the name.
        lista.Remove(StatisticAltriUtentiList.selectedUsername);
        PlayerPrefsManager.utentiBloccati = Newtonsoft.Json.JsonConvert.SerializeObject(lista.ToArray());

        bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "BLOCCA_UTENTE_CAPS".t();
        bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();

        bloccaButton.ClickButtonEvent += BloccaUtente;
        // The challenge list is rebuilt from the last fetched data, so the change shows at once.
        StartCoroutine(MenuPrincipaleManager.instance.CaricaListaSfideIterator(MenuPrincipaleManager.instance.lastSfide, GlobalManager.instance.fmp.enabled));
    }

    private void BloccaUtente(ButtonBehaviour arg1, TouchSample arg2) {
        bloccaButton.ClickButtonEvent -= BloccaUtente;
        var lista = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).ToList();
        // The name is appended and the whole array reserialized to JSON before the label and
        // handler switch to unblocking.
        lista.Add(StatisticAltriUtentiList.selectedUsername);
        PlayerPrefsManager.utentiBloccati = Newtonsoft.Json.JsonConvert.SerializeObject(lista.ToArray());

        bloccaButton.GetComponentInChildren<tk2dTextMesh>().text = "SBLOCCA_UTENTE_CAPS".t();
        bloccaButton.GetComponentInChildren<tk2dTextMesh>().Commit();

        bloccaButton.ClickButtonEvent += SbloccaUtente;
        // The challenge list is rebuilt from the last fetched data, so the change shows at once.
        StartCoroutine(MenuPrincipaleManager.instance.CaricaListaSfideIterator(MenuPrincipaleManager.instance.lastSfide, GlobalManager.instance.fmp.enabled));
    }

    /// <summary>
    /// Destroys every object in instantiated and empties it; statsTemp is only cleared, its entries
    /// are not destroyed.
    /// </summary>
    public void ClearList(){
        foreach (var item in instantiated)
        {
            Destroy(item);
        }
        instantiated.Clear();
        statsTemp.Clear();
    }
}
