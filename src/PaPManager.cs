/*
 * Runs a pass-and-play challenge of three rounds between two players on one device, as a single
 * coroutine. Before each round it shows a PassAndPlayRiassuntoManager summary with both players'
 * scores per round. It then plays two PaPMatchManager matches in turn, pink for GIOCATORE1 and
 * blue for GIOCATORE2, both on that round's target numbers and bonus layout. The public stato flag
 * serves every wait: it is reset to 0, a button or the match's Procedi event sets it to 1, and the
 * loop polls it once per frame. After the sixth match a final summary leads back to the main menu,
 * while AbbandonaSfida lets the players quit from an intermediate summary after confirming.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calneza.Extensions.Zallanor;

public class PaPManager : MonoBehaviour
{
    public string riassuntoPrefabPath;
    GameObject riassuntoRound;
    GameObject riassuntoMatch;
    GameObject partita;
    public GameObject riassuntoRoundPrefab;
    public GameObject riassuntoMatchPrefab;
    public GameObject partitaPrefab;
    public int roundGiocati;
    public int[] puntiRosa = new int[3];
    public int[] puntiBlu = new int[3];
    public int stato = 0;
    PassAndPlayRiassuntoManager pprm;

	// Use this for initialization
    IEnumerator Start()
    {
		// The challenge list is removed here and reloaded when the menu shows again.
		MenuPrincipaleManager.instance.RimuoviListaSfide();
        // The three seeds start from empty lists. ads1 (pink player) and ads2 (blue player) each
        // get their own three new objects built from them, one per round, so the two players'
        // results are kept apart.
        AllenamentoData ad1 = new AllenamentoData(new List<int>());
        AllenamentoData ad2 = new AllenamentoData(new List<int>());
        AllenamentoData ad3 = new AllenamentoData(new List<int>());
        List<AllenamentoData> ads1 = new List<AllenamentoData>() { new AllenamentoData(ad1), new AllenamentoData(ad2), new AllenamentoData(ad3) };
        List<AllenamentoData> ads2 = new List<AllenamentoData>() { new AllenamentoData(ad1), new AllenamentoData(ad2), new AllenamentoData(ad3) };
        // One list of targets per round, shared by both players of that round. Each match later
        // receives a fresh List copy, so the targets one player consumes leave the other player's
        // sequence untouched.
        List<List<int>> daTrovare = new List<List<int>>();
        daTrovare.Add(GeneraNumeriDaTrovare());
        daTrovare.Add(GeneraNumeriDaTrovare());
        daTrovare.Add(GeneraNumeriDaTrovare());
        // Bonus layouts for rounds 0, 1 and 2. GeneraBonus(0) places no bonuses, and both players
        // of a round get the same layout.
        List<List<TipoBonus>> tbs = new List<List<TipoBonus>>{GeneraBonus(0), GeneraBonus(1), GeneraBonus(2)};
        // Six matches alternate the players: round = i / 2 and player = i % 2, so i = 3 is the
        // blue player's turn in round 1.
        for (int i = 0; i < 6; i++)
        {
            //Instanzio riassunto
            if (i % 2 == 0)
            {
                // A summary of the scores so far appears only before each round, that is on even
                // i. On odd i no summary is created and the blue player's match follows directly.
                riassuntoRound = GameObject.Instantiate(riassuntoRoundPrefab) as GameObject;
                pprm = riassuntoRound.GetComponent<PassAndPlayRiassuntoManager>();
                // Scores are passed per round, index 0 to 2, together with the number of completed
                // rounds. The loop waits until the summary's Initialize coroutine has finished.
                yield return StartCoroutine(pprm.Initialize(new int[] { ads1[0].punteggio, ads1[1].punteggio, ads1[2].punteggio }, new int[] { ads2[0].punteggio, ads2[1].punteggio, ads2[2].punteggio }, roundGiocati));
                // Reset before subscribing, so only a tap on continua from this point on ends the
                // wait below.
                stato = 0;
                pprm.continua.ClickButtonEvent += (arg1, arg2) =>
                {
                    stato = 1;
                };
                // Abandoning is offered only from these intermediate summaries; the final summary
                // destroys the button.
                pprm.abbandona.ClickButtonEvent += AbbandonaSfida;
                while (stato == 0)
                {
                    yield return null;
                }
            }
            // Removes the summary before the match appears.
            Destroy(riassuntoRound);

            //Instanzio match
            partita = GameObject.Instantiate(partitaPrefab) as GameObject;
            switch (i)
            {
                case 0:
                    partita.GetComponent<PaPMatchManager>().Initialize(ads1.ToArray(), 0, new List<int>(daTrovare[0]), tbs[0], PlayerPrefs.GetString("GIOCATORE1", "Giocatore 1"), TavolaColori.rosa);
                    break;
                case 1:
                    partita.GetComponent<PaPMatchManager>().Initialize(ads2.ToArray(), 0, new List<int>(daTrovare[0]), tbs[0], PlayerPrefs.GetString("GIOCATORE2", "Giocatore 2"), TavolaColori.blu);
                    // roundGiocati rises after the blue player's match is set up. For example, the
                    // summary before round 1 (i = 2) reports 1 completed round.
                    roundGiocati++;
                    break;
                case 2:
                    partita.GetComponent<PaPMatchManager>().Initialize(ads1.ToArray(), 1, new List<int>(daTrovare[1]), tbs[1], PlayerPrefs.GetString("GIOCATORE1", "Giocatore 1"), TavolaColori.rosa);
                    break;
                case 3:
                    partita.GetComponent<PaPMatchManager>().Initialize(ads2.ToArray(), 1, new List<int>(daTrovare[1]), tbs[1], PlayerPrefs.GetString("GIOCATORE2", "Giocatore 2"), TavolaColori.blu);
                    roundGiocati++;
                    break;
                case 4:
                    partita.GetComponent<PaPMatchManager>().Initialize(ads1.ToArray(), 2, new List<int>(daTrovare[2]), tbs[2], PlayerPrefs.GetString("GIOCATORE1", "Giocatore 1"), TavolaColori.rosa);
                    break;
                case 5:
                    partita.GetComponent<PaPMatchManager>().Initialize(ads2.ToArray(), 2, new List<int>(daTrovare[2]), tbs[2], PlayerPrefs.GetString("GIOCATORE2", "Giocatore 2"), TavolaColori.blu);
                    roundGiocati++;
                    break;
            }
            // The match raises Procedi once its timer has run out and its closing animation has
            // ended. That ends this wait and moves the loop on to the next match.
            stato = 0;
            partita.GetComponent<PaPMatchManager>().Procedi += () => { 
                stato = 1; 
            };
            while (stato == 0)
            {
                yield return null;
            }
            Destroy(partita);
            stato = 0;
        }
        // The final summary uses the same layout and shows all six scores.
        riassuntoRound = GameObject.Instantiate(riassuntoRoundPrefab) as GameObject;
        pprm = riassuntoRound.GetComponent<PassAndPlayRiassuntoManager>();
        yield return StartCoroutine(pprm.Initialize(new int[] { ads1[0].punteggio, ads1[1].punteggio, ads1[2].punteggio }, new int[] { ads2[0].punteggio, ads2[1].punteggio, ads2[2].punteggio }, roundGiocati));
        stato = 0;
        pprm.continua.ClickButtonEvent += (arg1, arg2) =>
        {
            stato = 1;
        };

        // The continua button is centred, relabelled Menu and left as the only choice, since
        // abbandona is destroyed.
        Vector3 temp2 = pprm.continua.transform.localPosition;
        temp2.x = 0;
        pprm.continua.transform.localPosition = temp2;
        pprm.continua.GetComponentInChildren<tk2dTextMesh>().text = "Menu";
        pprm.continua.GetComponentInChildren<tk2dTextMesh>().Commit();
        Destroy(pprm.abbandona.gameObject);

        while (stato == 0)
        {
            yield return null;
        }
        Destroy(riassuntoRound);

        // Shows the main menu again by moving it back to the origin, and reloads the challenge
        // list that was removed at the start.
        GameObject.FindGameObjectWithTag("MenuPrincipale").transform.localPosition = Vector3.zero;
        MenuPrincipaleManager.instance.CaricaListaSfide(true);

        Destroy(gameObject);
    }

    /// <summary>
    /// Confirmation flow for quitting from an intermediate summary. The handler first removes
    /// itself, so further taps cannot open more popups while one is showing. Choosing No closes the
    /// popup, re-enables fmp and re-adds the handler.
    /// </summary>
    private void AbbandonaSfida(ButtonBehaviour arg1, TouchSample arg2)
    {
        SoundEffectManager.instance.Play(Audio.Button);
        pprm.abbandona.ClickButtonEvent -= AbbandonaSfida;
        GlobalManager.instance.fmp.enabled = false;
        //Poup di conferma
        GameObject popup = GameObject.Instantiate(Resources.Load("Prefab/PopupConferma")) as GameObject;
        PopupConferma pconf = popup.GetComponent<PopupConferma>();
        StartCoroutine(pconf.corpo.transform.Bounce());
        pconf.text.text = "DOMANDA_ABBANDONA_SFIDA_NO_NAME".t();
        pconf.text.Commit();
        pconf.no.ClickButtonEvent += (arg, args) =>
        {
            SoundEffectManager.instance.Play(Audio.Button);
            Destroy(popup);
            GlobalManager.instance.fmp.enabled = true;
            pprm.abbandona.ClickButtonEvent += AbbandonaSfida;
        };
        // Yes tears down the summary and this manager and returns to the menu with the challenge
        // list reloaded. DestroyImmediate removes this object at once, which also stops the Start
        // coroutine that is waiting on stato.
        pconf.si.ClickButtonEvent += (arg, args) =>
        {
            Destroy(popup);
            Destroy(pprm.gameObject);
            MenuPrincipaleManager.instance.CaricaListaSfide(true);
            SoundEffectManager.instance.Play(Audio.Button);
            GameObject.FindGameObjectWithTag("MenuPrincipale").transform.localPosition = Vector3.zero;
            DestroyImmediate(gameObject);
        };
    }

    /// <summary>
    /// Builds one round's target sequence. The numbers 10 to 40 are listed, and the first 24 of
    /// them (10 to 33) are passed through ShuffleInt, whose result replaces the list. Five calls to
    /// AggiungiNove then each append ten more numbers above the list's current maximum.
    /// </summary>
    List<int> GeneraNumeriDaTrovare()
    {
        //Genero numeri
        List<int> lista = new List<int>();
		for (int i = 10; i < 41; i++)
		{
			lista.Add(i);
		}
		List<int> toReturn = lista.GetRange(0,24);
		toReturn = toReturn.ShuffleInt();
		for (int i=0;i<5;i++) //Aggiungo 5 serie di numeri
		{
			AggiungiNove(toReturn);
		}

        return toReturn;
    }

    /// <summary>
    /// Appends ten consecutive numbers just above the list's current maximum, in the order
    /// ShuffleInt returns them; with a maximum of 33 it adds 34 to 43. The maximum starts from 0,
    /// so an empty list receives 1 to 10.
    /// </summary>
    void AggiungiNove(List<int> toEdit)
    {
        List<int> daEditare = new List<int>();
        int max = 0;
        foreach(int tempInt in toEdit)
        {
            max = tempInt > max ? tempInt : max;
        }

        for (int k = max + 1; k < max + 11; k++)
        {
            daEditare.Add(k);
        }

        daEditare = daEditare.ShuffleInt();
        toEdit.AddRange(daEditare);
    }

    /// <summary>
    /// Builds the 16-slot bonus layout for round index. Round 0 keeps every slot None. Round 1 gets
    /// a double, a triple, or one of each. Round 2 gets a double, a triple and a double expression,
    /// plus, by a draw from 0 to 2, another double, another triple or nothing. Random.Range with
    /// ints excludes its upper bound, so Range(0, 16) picks slots 0 to 15.
    /// </summary>
    List<TipoBonus> GeneraBonus(int index) {
        List<TipoBonus> tbs = new List<TipoBonus>();
        for(int i = 0; i < 16; i++){
            tbs.Add(TipoBonus.None);
        }
        int indice;
        int random;
        switch(index){
            case 1:
                random = Random.Range(0, 3);
                switch (random) {
                    case 0: //Doppia casella
                        indice = Random.Range(0, 16);
                        tbs[indice] = TipoBonus.DoppiaCasella;
                        break;
                    case 1: //Tripla casella
                        indice = Random.Range(0, 16);
                        tbs[indice] = TipoBonus.TriplaCasella;
                        break;
                    case 2:
                        indice = Random.Range(0, 16);
                        tbs[indice] = TipoBonus.DoppiaCasella;
                        // Retries random slots until it finds a free one. At most four of the 16
                        // slots are ever filled, so a free slot is always there to be found.
                        while (true) {
                            indice = Random.Range(0, 16);
                            if (tbs[indice] == TipoBonus.None) {
                                tbs[indice] = TipoBonus.TriplaCasella;
                                break;
                            }
                        }
                        break;
                }
                break;
            case 2: //Bonus
                // The first placement needs no check because every slot is still None.
                indice = Random.Range(0, 16);
                tbs[indice] = TipoBonus.DoppiaCasella;
                while (true) {
                    indice = Random.Range(0, 16);
                    if (tbs[indice] == TipoBonus.None) {
                        tbs[indice] = TipoBonus.TriplaCasella;
                        break;
                    }
                }
                while (true) {
                    indice = Random.Range(0, 16);
                    if (tbs[indice] == TipoBonus.None) {
                        tbs[indice] = TipoBonus.DoppiaEspressione;
                        break;
                    }
                }
                random = Random.Range(0, 3);
                switch (random) {
                    case 0: //Doppio
                        while (true) {
                            indice = Random.Range(0, 16);
                            if (tbs[indice] == TipoBonus.None) {
                                tbs[indice] = TipoBonus.DoppiaCasella;
                                break;
                            }
                        }
                        break;
                    case 1: //Triplo
                        while (true) {
                            indice = Random.Range(0, 16);
                            if (tbs[indice] == TipoBonus.None) {
                                tbs[indice] = TipoBonus.TriplaCasella;
                                break;
                            }
                        }
                        break;
                    case 2: //Nessun quarto bonus
                        break;
                }
                break;
        }
        return tbs;
    }
}
