/*
 * Builds and runs a scrollable list of Facebook friends. InitializeListaAmici clears earlier rows,
 * drops blocked usernames and adds a header row plus at most 50 row objects, then sizes the
 * scroll's BoxCollider to the full list height. Rows sit 90 units apart below a 30-unit header.
 * The UpdateLista coroutine runs each frame and recycles those 50 rows as the scroll moves,
 * rewriting their friend, label and button state. The shared state is ffu, the filtered friend
 * array that every row's positionInList indexes into.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class ScrollAmiciFacebook : MonoBehaviour {

    /// <summary>
    /// Row prefab; its AmicoFacebook button color is also the color restored on recycled rows.
    /// </summary>
    public GameObject 				amicoFb;
    /// <summary>
    /// Header prefab, instantiated twice per init: once as an invisible anchor in the scroll and
    /// once as the visible copy under ltm.
    /// </summary>
    public GameObject 				sliceNero;
    public GameObject 				loading;
    public GameObject               scroll;
    public ListTitleManager         ltm;
    /// <summary>
    /// Friend array after blocked users are removed; every row's positionInList indexes into it.
    /// </summary>
    private FacebookFriendUser[]    ffu;
    public tk2dTextMesh             testoNoAmici;

    /// <summary>
    /// Every object created by an init, so ClearList can destroy them all.
    /// </summary>
    public List<GameObject>         istanziati = new List<GameObject>();
    public DateTime                 lastInitialization = new DateTime();

    public bool                     updateLoading = true;

    private GameObject              profile;
    private bool                    alreadyInitialized;
    /// <summary>
    /// Scroll y seen on the previous frame by UpdateLista, used to tell the scroll direction.
    /// </summary>
    private float                   scrollY;
    /// <summary>
    /// Maximum width for the username text; recomputed from the aspect ratio on each init.
    /// </summary>
    private float                   usernameMaxBounds = 420f;
    /// <summary>
    /// Pool of at most 50 rows that UpdateLista recycles; ClearList replaces it with an empty list.
    /// </summary>
    List<AmicoFacebook>             amiciGO = new List<AmicoFacebook>();

    /// <summary>
    /// Undoes an init: stops ltm, drops its anchored headers and destroys all created objects. It
    /// also resets the scroll collider to 768x720, centered 355 below, so a list can be rebuilt
    /// from scratch.
    /// </summary>
    public void ClearList() {
        ltm.stop = true;
        ltm.ancoratiInAlto = new List<FollowGameObject>();
        foreach (GameObject go in istanziati) {
            Destroy(go);
        }
        istanziati.Clear();

        BoxCollider box = scroll.GetComponent<BoxCollider>();
        box.size = new Vector3(768f, 720f, 1f);
        box.center = new Vector3(0f, -355f, 0f);
        box.transform.localPosition = new Vector3(0f, 280f, 880f);
        amiciGO = new List<AmicoFacebook>();
    }

    /// <summary>
    /// Fills the list with 99 placeholder friends to invite, which is more than the 51 needed for
    /// UpdateLista to recycle rows.
    /// </summary>
    public void Init() {
        List<FacebookFriendUser> ffus = new List<FacebookFriendUser>();

        for (int i = 0; i < 99; i++) {
            ffus.Add(new FacebookFriendUser("nome", "avatar", TipoAmicoFacebook.DaInvitare));
        }

        InitializeListaAmici(ffus.ToArray(), "LABEL");
    }

    /// <summary>
    /// A NullReferenceException anywhere below is caught and logged, which skips the remaining
    /// steps, including hiding loading.
    /// </summary>
    public void InitializeListaAmici(FacebookFriendUser[] ffu, string label = "") {
        try{
        // Width scales with the aspect ratio: 768x1024 (0.75) gives 420, and 640x1136 (about
        // 0.563) gives about 315.
        usernameMaxBounds = ((float)Screen.width / (float)Screen.height) * 420f / 0.75f;
        ClearList();
        this.ffu = ffu;

        GC.Collect(0);
        Resources.UnloadUnusedAssets();

        BoxCollider box = scroll.GetComponent<BoxCollider>();
        
        // The same defaults ClearList sets; size and center are copies that the loop below grows.
        Vector3 sizeValue = new Vector3(768f, 720f, 1f), size = sizeValue;
        box.size = sizeValue;
        
        Vector3 centerValue = new Vector3(0f, -355f, 0f), center = centerValue;
        box.center = centerValue;

		// dislocamento is the running list height: 30 for the header plus 90 per friend.
		float dislocamento = 0;
        int count 	= 0;
        int count2 	= 0;

        // Invisible header anchor: it sits in the scroll at y 0 with scale zero, so it moves with
        // the content without being drawn.
        GameObject go = Instantiate(sliceNero) as GameObject;
        istanziati.Add(go);
        go.name = "NOT_RESCALE";
        count++;

        go.transform.parent = scroll.transform;
        go.transform.localPosition = Vector3.down * dislocamento;
        go.GetComponentInChildren<tk2dTextMesh>().text = label;
        go.GetComponentInChildren<tk2dTextMesh>().Commit();
        go.transform.localScale = Vector3.zero;

        // The visible header lives under ltm and uses FollowGameObject to track the anchor; with
        // count 1 and count2 0 its name is "1_TRUE".
        GameObject go2 = Instantiate(sliceNero) as GameObject;
        istanziati.Add(go2);
        go2.name = (count + count2).ToString() + "_TRUE";
        go2.transform.parent = ltm.transform;
        go2.transform.localPosition = Vector3.down * dislocamento;
        // If translating the label throws a NullReferenceException, the raw label is shown
        // instead.
        try {
            go2.GetComponentInChildren<tk2dTextMesh>().text = label.t();
        } catch (NullReferenceException note) {
            go2.GetComponentInChildren<tk2dTextMesh>().text = label;
            Debug.Log(note.ToString());
        }
        go2.GetComponentInChildren<tk2dTextMesh>().Commit();

        FollowGameObject fgo			= go2.AddComponent(typeof(FollowGameObject)) as FollowGameObject;
        fgo.maxY    		            = go2.transform.position.y;
        fgo.toFollow					= go;
        fgo.ltm							= ltm;
        fgo.Follow();
        
        dislocamento += 30f;
        
        if (dislocamento > 720f) {
            size.y = dislocamento;
            center.y = -(dislocamento / 2f);
            box.size = size;
            box.center = center;
        }

        // Each blocked username removes only the first friend with that name, because the inner
        // loop breaks after one removal; duplicates stay.
        List<string> utBloccati = JsonConvert.DeserializeObject<string[]>(PlayerPrefsManager.utentiBloccati).ToList();
        List<FacebookFriendUser> fful = ffu.ToList();

        for (int i = 0; i < utBloccati.Count; i++) {
            for (int j = 0; j < fful.Count; j++) {
                if (utBloccati[i] == fful[j].Username) {
                    fful.RemoveAt(j);
                    break;
                }
            }
        }

        // Both the field and the parameter now hold the filtered array, so every later index
        // points into it.
        this.ffu = ffu = fful.ToArray();

        // Height and collider grow for every friend, but only the first 50 get a row object;
        // UpdateLista shows the rest by reusing rows.
        for (int i = 0; i < ffu.Length; i++) {
            GameObject temp = null;

            if (i < 50) {
                temp = Instantiate(amicoFb) as GameObject;
                istanziati.Add(temp);
                // Names follow count+count2, so row i is named i+1.
                temp.name 	= (count + count2).ToString();
            }

            dislocamento += 90f;

            // Example: 10 friends give 30+900=930, so the collider becomes 930 tall, centered at
            // -465. Seven friends give 660 and keep the default 720.
            if (dislocamento > 720f) {
                size.y = dislocamento;
                center.y = -(dislocamento / 2f);
                box.size = size;
                box.center = center;
            }

            if (i < 50) {
                temp.transform.parent = scroll.transform;

                AmicoFacebook amicoF = temp.GetComponent<AmicoFacebook>();
                amiciGO.Add(amicoF);
                // The row's button always goes to HandleClickButtonEvent, whatever the friend
                // type.
                amicoF.bb.ClickButtonEvent += HandleClickButtonEvent;
                switch (ffu[i].taf) {
                    case TipoAmicoFacebook.DaInvitare:
                        amicoF.bb.GetComponentInChildren<tk2dTextMesh>().text = "INVITA_CAPS".t();
                        amicoF.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                        break;
                    case TipoAmicoFacebook.DaSfidare:
                        amicoF.bb.GetComponentInChildren<tk2dTextMesh>().text = "GIOCA_CAPS".t();
                        amicoF.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                        // Only friends who can be challenged, or were already challenged, make a
                        // tap on the whole row open a profile.
                        amicoF.GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleApriProfilo;
                        break;
                    case TipoAmicoFacebook.GiaSfidato:
                        amicoF.bb.GetComponentInChildren<tk2dTextMesh>().text = "GIOCA_CAPS".t();
                        // An already-challenged friend keeps the GIOCA label but gets a dimmed
                        // color and a disabled button.
                        amicoF.bb.GetComponent<tk2dBaseSprite>().color = TavolaColori.GetColor(150, 190, 136, 50);
                        amicoF.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                        amicoF.bb.GetComponentInChildren<ButtonBehaviour>().enabled = false;
                        amicoF.GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleApriProfilo;
                        break;
                }
                
                amicoF.tk.TextWithMaxSize(ffu[i].Username, usernameMaxBounds);
                amicoF.positionInList = i;
                amicoF.fu = ffu[i];

                // Row i sits 30+90i below the top; for example, row 2 sits at 210.
                temp.transform.localPosition = (Vector3.down * (30 + 90 * i));
            }

            count2++;
        }

        lastInitialization = DateTime.Now;
        // OnEnable starts this coroutine again, because Unity stops an object's coroutines when
        // the object is deactivated.
        StartCoroutine(UpdateLista());
        
        ltm.Initialize();

        alreadyInitialized = true;

        // With no friends and a no-friends text set, the text is shown and vertical drag is turned
        // off; otherwise drag is on.
        if (ffu.Length == 0 && testoNoAmici != null) {
            testoNoAmici.gameObject.SetActive(true);
            scroll.GetComponent<DragBoxBehaviour>().mayMoveOnY = false;
        } else {
            scroll.GetComponent<DragBoxBehaviour>().mayMoveOnY = true;
        }

        loading.SetActive(false);
        } catch(NullReferenceException note) {
            Debug.Log(note.ToString());
        }
    }

    /// <summary>
    /// Opens the profile prefab for the tapped row's friend; arg1 is the row's own ButtonBehaviour,
    /// so the AmicoFacebook is on the same object.
    /// </summary>
    void HandleApriProfilo (ButtonBehaviour arg1, TouchSample arg2) {
        SoundEffectManager.instance.Play(Audio.Button, 1f);
        
        profile = Instantiate(Resources.Load("Prefab/Profilo")) as GameObject;
        StandaloneProfileManager spm = profile.GetComponent<StandaloneProfileManager>();
        AmicoFacebook af = arg1.GetComponent<AmicoFacebook>();
        spm.Init(af.fu.Username, gameObject, true, false);
    }

    void OnEnable() {
        if (alreadyInitialized) {
            StartCoroutine(UpdateLista());
            ltm.Initialize();
        }
    }

    /// <summary>
    /// arg1 is the row's inner button, so the AmicoFacebook is on its parent. Its positionInList,
    /// current after any recycling, picks the friend in ffu. fmp is disabled first and re-enabled
    /// only by the paths below.
    /// </summary>
    void HandleClickButtonEvent (ButtonBehaviour arg1, TouchSample arg2) {
        GlobalManager.instance.fmp.enabled = false;
        switch (ffu[arg1.transform.parent.GetComponent<AmicoFacebook>().positionInList].taf) {
            case TipoAmicoFacebook.DaInvitare:
                SoundEffectManager.instance.Play(Audio.Button, 1f);
                string fbi = ffu[arg1.transform.parent.GetComponent<AmicoFacebook>().positionInList].Facebook;
                fbi = fbi.Replace("https://graph.facebook.com/", string.Empty);
                fbi = fbi.Replace("/picture?width=156&height=156", string.Empty);

                Dictionary<string, string> parameters = new Dictionary<string, string> {
                    {"link", "LINK_TO_FUNBERS_PAGE".t()},
                    {"name", "INVITO_POST_NAME".t()},
                    {"picture", "LINK_TO_IMAGE_MATCH".t()},
                    {"caption", "INVITO_POST_CAPTION".t()},
                    {"description", "INVITO_POST_DESCRIPTION".t()},
                    {"to", fbi}
                };

                FacebookCombo.showDialog("feed", parameters);

                // The per-user invite counter goes up when the dialog is shown, whatever the user
                // then does in it.
                int utentiInvitatiDaFacebook = PlayerPrefs.GetInt(GlobalManager.instance.username + "INVITATI_A_FUNBERS_DA_FACEBOOK", 0);
                utentiInvitatiDaFacebook++;
                PlayerPrefs.SetInt(GlobalManager.instance.username + "INVITATI_A_FUNBERS_DA_FACEBOOK", utentiInvitatiDaFacebook);
                GlobalManager.instance.fmp.enabled = true;
                break;
            case TipoAmicoFacebook.DaSfidare:
                SoundEffectManager.instance.Play(Audio.Button, 1f);

                // A confirm popup asks first: No closes it and re-enables fmp, while Si sends the
                // challenge.
                GameObject popup	 			= Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
                PopupConferma pc 				= popup.GetComponent<PopupConferma>();

                StartCoroutine(pc.corpo.transform.Bounce());
                
                pc.text.text 					= String.Format("DOMANDA_INVITO_SFIDA".t(), ffu[arg1.transform.parent.GetComponent<AmicoFacebook>().positionInList].Username);
                pc.text.Commit();

                pc.no.ClickButtonEvent 			+= (arg11, arg22) => {
                    SoundEffectManager.instance.Play(Audio.Button, 1f);
                    Destroy(popup);

                    GlobalManager.instance.fmp.enabled 	    = true;
                };

                pc.si.ClickButtonEvent			+= (arg11, arg22) => {
                    SoundEffectManager.instance.Play(Audio.Button, 1f);
                    Destroy(popup);
                    FullScreenWaitPopupFactory.ShowFullScreenWaitPopup("LOADING_BASE".t());
                    // The wait popup stays until the success navigation ends or the error callback
                    // hides it.
                    IxdeVik.MMLib.instance.numbersService.SendChallenge(GlobalManager.instance.sessionId, 
                                                                                ffu[arg1.transform.parent.GetComponent<AmicoFacebook>().positionInList].Username, InvioSfidaSuccess, (errorCode, errorDesc) =>{
                        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
					    GlobalManager.instance.fmp.enabled 	= true;
				    });
                };

            break;
        }
    }

    

    void InvioSfidaSuccess(Newtonsoft.Json.Linq.JObject json) {
        StartCoroutine(InvioSfidaSuccessIterator());
    }

    /// <summary>
    /// Reloads the challenge list, then returns to page 1 by way of page 2. Page four at x 0
    /// selects that counter and the return from page 4; otherwise the counter and return from page
    /// 6 are used. The wait popup is hidden only after both transitions finish.
    /// </summary>
    IEnumerator InvioSfidaSuccessIterator() {
        MenuPrincipaleManager.instance.CaricaListaSfide(true);
            
        if (MenuPrincipaleManager.instance.paginaQuattro.transform.localPosition.x == 0f) {
            int utentiInvitatiDaFacebook = PlayerPrefs.GetInt(GlobalManager.instance.username + "INVITATI_VIA_FB", 0);
            utentiInvitatiDaFacebook++;
            PlayerPrefs.SetInt(GlobalManager.instance.username + "INVITATI_VIA_FB", utentiInvitatiDaFacebook);

            yield return StartCoroutine(MenuPrincipaleManager.instance.BackToPagina2From4Iterator());
        } else {
            int utentiInvitatiDaFacebook = PlayerPrefs.GetInt(GlobalManager.instance.username + "SFIDA_AMICO_FUNBERS", 0);
            utentiInvitatiDaFacebook++;
            PlayerPrefs.SetInt(GlobalManager.instance.username + "SFIDA_AMICO_FUNBERS", utentiInvitatiDaFacebook);
            
            yield return StartCoroutine(MenuPrincipaleManager.instance.BackToPagina2From6Iterator());
        }

        yield return StartCoroutine(MenuPrincipaleManager.instance.BackToPagina1From2Iterator());
        
        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
    }

    void InvioSfidaFailure(int errorCode, string errorDesc) {
        StartCoroutine(InvioSfidaFailureIterator());
    }

    /// <summary>
    /// Same reload and return to page 1 as on success, always through page 4, without touching a
    /// counter.
    /// </summary>
    IEnumerator InvioSfidaFailureIterator() {
        MenuPrincipaleManager.instance.CaricaListaSfide(true);

        yield return StartCoroutine(MenuPrincipaleManager.instance.BackToPagina2From4Iterator());
        yield return StartCoroutine(MenuPrincipaleManager.instance.BackToPagina1From2Iterator());

        FullScreenWaitPopupFactory.HideFullScreenWaitPopup();
    }

    /// <summary>
    /// Runs every frame, keeping the 50 rows as one window of contiguous indexes around the visible
    /// area.
    /// </summary>
    IEnumerator UpdateLista() {
        scrollY = scroll.transform.localPosition.y;
        while (true) {
            // Positive delta means y fell since the last frame; negative means it rose, which
            // shows rows further down.
            float delta = scrollY - scroll.transform.localPosition.y;
            scrollY = scroll.transform.localPosition.y;

            float toCompare = scrollY - 445f;
            // The cast applies to toCompare before dividing, so this is integer division. For
            // example, scrollY 2245 gives 1800/90-5 = 15, a margin of five rows above the top.
            int firstVisible = Mathf.Max(0, (int)toCompare / 90 - 5);

            // With 51 or fewer friends this never holds, so rows are never recycled; the upper
            // bound keeps new indexes inside ffu.
            if (firstVisible > 0 && firstVisible < ffu.Length - 50) {
                if (delta < 0f) {
                    List<AmicoFacebook> daSpostare = new List<AmicoFacebook>();

                    // After the loop, cima is the highest index in the window, computed before any
                    // row moves.
                    int cima = 0;

                    foreach (AmicoFacebook amic in amiciGO) {
                        cima = Mathf.Max(cima, amic.positionInList);
                        if (amic.positionInList < firstVisible) {
                            daSpostare.Add(amic);
                        }
                    }
                        
                    // Rows above firstVisible move past the end: window 0..49 with firstVisible 3
                    // moves rows 0, 1 and 2 to 50, 51 and 52. The highest new index is
                    // firstVisible+49, which the check above keeps inside ffu.
                    foreach (AmicoFacebook amic in daSpostare) {
                        amic.positionInList = ++cima;
                        amic.fu = ffu[amic.positionInList];
                        amic.tk.TextWithMaxSize(ffu[amic.positionInList].Username, usernameMaxBounds);
                        amic.transform.localPosition = (Vector3.down * (30 + 90 * amic.positionInList));
                        
                        // The button and the row's tap are set again for the new friend: what
                        // the row's earlier friend left (label, hidden or dimmed button, profile
                        // tap) does not carry over.
                        amic.bb.transform.localScale = Vector3.one;
                        amic.bb.GetComponent<tk2dBaseSprite>().color = amicoFb.GetComponent<AmicoFacebook>().bb.GetComponent<tk2dBaseSprite>().color;
                        amic.bb.GetComponentInChildren<ButtonBehaviour>().enabled = true;
                        // Removing a handler that isn't subscribed does nothing, so this
                        // unconditional removal prevents double subscriptions.
                        amic.GetComponent<ButtonBehaviour>().ClickButtonEvent -= HandleApriProfilo;
                        switch (ffu[amic.positionInList].taf) {
                            case TipoAmicoFacebook.DaInvitare:
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().text = "INVITA_CAPS".t();
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                                break;
                            case TipoAmicoFacebook.DaSfidare:
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().text = "GIOCA_CAPS".t();
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                                amic.GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleApriProfilo;
                                break;
                            case TipoAmicoFacebook.GiaSfidato:
                                // A recycled already-challenged row hides its button by scaling it
                                // to zero.
                                amic.bb.transform.localScale = Vector3.zero;
                                amic.GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleApriProfilo;
                                break;
                        }
                    }
                } else if (delta > 0f) {
                    List<AmicoFacebook> daSpostare = new List<AmicoFacebook>();

                    int cima = 0;

                    foreach (AmicoFacebook amic in amiciGO) {
                        cima = Mathf.Max(cima, amic.positionInList);
                        // Rows past firstVisible+48 go back 50 places: window 10..59 with
                        // firstVisible 8 moves 57, 58 and 59 to 7, 8 and 9. Since firstVisible is
                        // above 0, each moved index is at least 50, so the result is never
                        // negative.
                        if (amic.positionInList > firstVisible + 48) {
                            daSpostare.Add(amic);
                        }
                    }
                        
                    foreach (AmicoFacebook amic in daSpostare) {
                        amic.positionInList -= 50;
                        amic.fu = ffu[amic.positionInList];
                        amic.tk.TextWithMaxSize(ffu[amic.positionInList].Username, usernameMaxBounds);
                        amic.transform.localPosition = (Vector3.down * (30 + 90 * amic.positionInList));
                            
                        // Same reset and relabel as in the branch above.
                        amic.bb.transform.localScale = Vector3.one;
                        amic.bb.GetComponent<tk2dBaseSprite>().color = amicoFb.GetComponent<AmicoFacebook>().bb.GetComponent<tk2dBaseSprite>().color;
                        amic.bb.GetComponentInChildren<ButtonBehaviour>().enabled = true;
                        amic.GetComponent<ButtonBehaviour>().ClickButtonEvent -= HandleApriProfilo;
                        switch (ffu[amic.positionInList].taf) {
                            case TipoAmicoFacebook.DaInvitare:
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().text = "INVITA_CAPS".t();
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                                break;
                            case TipoAmicoFacebook.DaSfidare:
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().text = "GIOCA_CAPS".t();
                                amic.bb.GetComponentInChildren<tk2dTextMesh>().Commit();
                                amic.GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleApriProfilo;
                                break;
                            case TipoAmicoFacebook.GiaSfidato:
                                amic.bb.transform.localScale = Vector3.zero;
                                amic.GetComponent<ButtonBehaviour>().ClickButtonEvent += HandleApriProfilo;
                                break;
                        }
                    }
                }

            }

            // Waits one frame before checking the scroll position again.
            yield return null;
        }
    }
}
