/*
 * Runs one player's timed turn in a pass-and-play match. The board is made of cells, each with a
 * number and a bonus, and the player traces paths of adjacent cells whose numbers must add up to
 * the current target. Initialize fills the cells and waits for a tap on velina; only then is the
 * first target shown and the 120-second countdown started. Each pressed cell extends the path
 * through CasellaClick. Lifting the finger from the board settles the path in StopComposing, which
 * scores it into ads[index] and moves on to the next target. When time runs out the cells fall
 * away and Procedi is raised.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaPMatchManager : MonoBehaviour
{
    public List<Casella> matrice;
    public List<Casella> selezionati;
    public TouchableBehavior plancia;
    public tk2dTextMesh puntiText;
    public tk2dTextMesh tempoText;
    public tk2dTextMesh daTrovareText;
    public tk2dTextMesh sommaParzialeText;
    public GreenManager gm;
    public string riassuntoMatchPath;
    public BarraComboManager bcm;
    int index;
    AllenamentoData[] ads;
    internal event Action Procedi;
    public ButtonBehaviour velina;
    int stato;
    public tk2dTextMesh username;
    public tk2dSprite sfondo;
    int comboAttuale = 0;
    int punteggioParzialeMassimo = 0;

    List<int> daTrovare = new List<int>();
    /// <summary>
    /// Countdown in seconds. oldSeconds starts at 120, a value the seconds reading (0 to 59) never
    /// takes, so the first second shown below 10 always bounces the text.
    /// </summary>
    float timer = 120;
    int oldSeconds = 120;

    /// <summary>
    /// Logs the remaining targets, each preceded by a dash; for example 12 and 30 give -12-30.
    /// </summary>
    private void StampaNumeriDaTrovare()
    {
        string temp = string.Empty;
        foreach (int i in daTrovare)
        {
            temp += "-" + i;
        }
        Debug.Log(temp);   
    }
	
	/// <summary>
	/// The partial sum lives only in the text mesh. The getter parses the shown text, so the text
	/// must always hold an integer, which the setter keeps true.
	/// </summary>
	int sommaParziale
	{
		get
		{
			return int.Parse(sommaParzialeText.text);
		}
		set
		{
			sommaParzialeText.text = value + string.Empty;
			sommaParzialeText.Commit();
		}
	}
	
	/// <summary>
	/// The current target, kept in its text mesh the same way; CambiaValoreDaTrovare writes -1 once
	/// the list of targets is empty.
	/// </summary>
	int daTrovareInt
	{
		get
		{
			return int.Parse(daTrovareText.text);
		}
		set
		{
			daTrovareText.text = value + string.Empty;
			daTrovareText.Commit();
		}
	}

    /// <summary>
    /// After a 0.75 s pause, runs once per frame and clamps the timer at 0, so no negative time is
    /// displayed. Below 10 s the text turns red and bounces each time the whole-second value
    /// changes.
    /// </summary>
    IEnumerator TimerIterator()
    {
        yield return new WaitForSeconds(.75f);
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
            }
            int seconds = ((int)timer % 60);
            if (timer < 10)
            {
                tempoText.color = new Color(0.75686276f, 0.35686275f, 0.3529412f, 1f);
                if (seconds != oldSeconds)
                {
                    oldSeconds = seconds;
                    StartCoroutine(tempoText.transform.Bounce());
                }
            }
            // Shows minutes and seconds: with the timer at 75.4 it shows 1, a colon, and the
            // ToTime form of 15.
            tempoText.text = string.Format("{0}:{1}", Mathf.FloorToInt(timer / 60f).ToString(), (((int)timer % 60).ToTime()));
            tempoText.Commit();
            yield return null;
        }
        // At zero, input is disabled and any path in progress is settled before the board animates
        // away. Only after that does Procedi hand control back to PaPManager.
        GlobalManager.instance.fmp.enabled = false;
        StopComposing();
        yield return StartCoroutine(AnimazioneScomparsa());
        Procedi();
    }
	
	/// <summary>
	/// Each cell gets a random delay of 0 to 0.95 s (0.05 times a draw from 0 to 19). The same
	/// delay applies to its sound, a random tilt and an 800-unit drop. All of these run in
	/// parallel, and the coroutine ends when the last one finishes.
	/// </summary>
	public IEnumerator AnimazioneScomparsa()
	{
		List<IEnumerator> al = new List<IEnumerator>();
		foreach (Casella c in matrice)
		{
            int rand = UnityEngine.Random.Range(0, 20);
			al.Add(SoundEffectManager.instance.PlayDelayed(Audio.ButtonGame1, 0.1f, 0.05f*rand));
			al.Add(c.transform.LocalRotateTo(new Vector3(0,0,UnityEngine.Random.Range(-90,90)),1f,new Interpolation(Interpolate.EaseInCirc),0.05f*rand));
			al.Add(c.transform.MoveToLocalPosition(c.transform.localPosition+Vector3.down*800,1f,new Interpolation(Interpolate.EaseInCirc),0.05f*rand));
		}
		yield return StartCoroutine(CoroutineUtils.RunParallel(this,al));
	}

    /// <summary>
    /// index selects the round inside ads, and that entry receives every score and statistic.
    /// daTrovare is consumed from its front as targets are reached. Cells take numbers from
    /// ads[index].numeriMatrice and bonuses from tbs in board order, so both lists need at least
    /// one entry per cell.
    /// </summary>
    public void Initialize(AllenamentoData[] ads, int index, List<int> daTrovare, List<TipoBonus> tbs, string user, Color coloreSfondo)
    {
        sfondo.color = coloreSfondo;
        this.index = index;
        this.ads = ads;
        this.daTrovare = daTrovare;
        username.text = string.Format("USER_TOCCA_A_TE".t(), user);
        username.Commit();
        bcm.SetCombo(0);
        List<int> numeri = new List<int>(ads[index].numeriMatrice);
        int i = 0;
        foreach(Casella tempC in this.matrice)
        {
            tempC.indice = i;
            tempC.numero = numeri[0];
            tempC.tb = tbs[i];
            numeri.RemoveAt(0);
            tempC.GetComponent<ButtonBehaviour>().PressButtonEvent += CasellaClick;
            tempC.GetComponent<BoxCollider>().size = new Vector3(100, 100, 0);
            i++;
        }

        this.plancia.OneFingerEvent += PlanciaOneFingerEvent;

        this.selezionati = new List<Casella>();
		this.sommaParziale = 0;
        velina.ClickButtonEvent += (arg1, arg2) =>
        {
            this.stato = 1;
			SoundEffectManager.instance.Play(Audio.Button);
        };
		GlobalManager.instance.fmp.enabled = true;
		// Until velina is tapped only the Default3 input group is active; WaitForVelina widens it
		// afterwards.
		Camera.main.GetComponent<FingerManagerEvolution>().ActiveGroups = new List<string>() {"Default3"};
        StartCoroutine(WaitForVelina());
    }

    /// <summary>
    /// Polls stato each frame until the velina tap sets it. Then the first target is loaded, the
    /// cover is removed and the countdown begins, so no time passes before the player is ready.
    /// </summary>
    IEnumerator WaitForVelina()
    {
        while (stato == 0)
        {
            yield return null;
        }
        CambiaValoreDaTrovare();
        Camera.main.GetComponent<FingerManagerEvolution>().ActiveGroups = new List<string>() { "Default", "Default2", "Default3", MenuPrincipaleManager.GruppoLista };
        Destroy(velina.gameObject);
        StartCoroutine(TimerIterator());
    }
	
	/// <summary>
	/// A pressed cell joins the path only if it is not already in it and the path is either empty
	/// or the last cell lists it as adjacent. Each accepted cell raises the pitch by 10%, played at
	/// no more than 2.5. The green bar shows the sum over the target; for example, 12 towards 30
	/// gives 0.4.
	/// </summary>
	void CasellaClick(ButtonBehaviour arg1, TouchSample arg2)
	{
		Casella tempC = arg1.GetComponent<Casella>();
		if (!selezionati.Contains(tempC))
		{
			if (selezionati.Count == 0 || selezionati[selezionati.Count-1].adiacenti.Contains(tempC))
			{
                pitch *= 1.1f;
                SoundEffectManager.instance.Play(Audio.ButtonGame1, Mathf.Min(2.5f, pitch));
				if (tempC.tb != TipoBonus.None)
					SoundEffectManager.instance.Play(Audio.Bonus);
				sommaParziale += tempC.numero;
				selezionati.Add(tempC);
				tempC.SetCasellaClicked(true);
				gm.StartCoroutine(gm.SetPercentageIterator((float)sommaParziale/(float)daTrovareInt));
			}
		}
	}
    float pitch = 1f;
    bool composing = false;
    /// <summary>
    /// Settles the current path. A single cell is just cleared and counts as neither right nor
    /// wrong. Two or more cells whose sum equals the target score one point per cell, plus 1 per
    /// double cell and 2 per triple cell. The total is doubled if any cell holds the expression
    /// bonus, then gets +1, +3 or +5 once the combo passes 3, 5 or 7. For example, three cells with
    /// a triple and an expression at combo 4 give (3 + 2) × 2 + 1 = 11.
    /// </summary>
    bool StopComposing()
    {
        if (selezionati.Count > 0)
        {
            this.composing = !this.composing;
            foreach (Casella c in selezionati)
            {
                c.SetCasellaClicked(false);
            }
            int puntiInt = 0;
            if (selezionati.Count > 1)
            {
                if (sommaParziale == daTrovareInt)
                {
                    //Aggiorno valori cumulativi
                    comboAttuale++;
                    bcm.SetCombo(comboAttuale);
                    ads[index].maxCombo = Mathf.Max(comboAttuale, ads[index].maxCombo); //Rimpiazzo solo se maggiore

                    //Calcolo punteggio solo della combo
                    puntiInt += selezionati.Count;
                    
                    //Bonus
                    List<int> camminoConPiuPunti = new List<int>();
                    bool espressione = false;
                    foreach (Casella c in selezionati)
                    {
                        if (c.tb == TipoBonus.DoppiaCasella)
                            puntiInt += 1;
                        if (c.tb == TipoBonus.TriplaCasella)
                            puntiInt += 2;
                        if (c.tb == TipoBonus.DoppiaEspressione)
                            espressione = true;
                        camminoConPiuPunti.Add(c.indice);
                    }
                    //Moltiplicazione espresisone
                    if (espressione)
                        puntiInt *= 2;

                    //Bonus combo
                    if (comboAttuale > 7)
                        puntiInt += 5;
                    else if (comboAttuale > 5)
                        puntiInt += 3;
                    else if (comboAttuale > 3)
                        puntiInt += 1;

                    // The check runs against the best score before this path updates it, so the
                    // stored path is replaced only by a strictly higher score.
                    if (ads[index].cammminoConPiuPunti == null || punteggioParzialeMassimo < puntiInt)
                    {
                        ads[index].cammminoConPiuPunti = camminoConPiuPunti.ToArray();
                    }

                    //Aggiorno punteggio cumulativo
                    punteggioParzialeMassimo = Mathf.Max(punteggioParzialeMassimo, puntiInt);
                    // Keeps the longest correct path by cell count; on a tie the earlier path
                    // stays.
                    if (ads[index].camminoMassimo == null || (selezionati.Count > ads[index].camminoMassimo.Length))
                    {
                        ads[index].camminoMassimo = camminoConPiuPunti.ToArray();
                    }
                    ads[index].giuste++;
                    PallaManager.instance.FeedBackGreen();

                    //aggiorno scritta a schermo
                    ads[index].punteggio += puntiInt;
                    // The shown total is parsed and then added to, so it must start as integer
                    // text.
                    puntiText.text = (int.Parse(puntiText.text) + puntiInt) + string.Empty;
                    puntiText.Commit();

                    CambiaValoreDaTrovare();
                    pitch = 1f;
                    // The sound tier follows the combo: below 5, 5 to 6, and 7 and up.
                    if (comboAttuale < 5)
                        SoundEffectManager.instance.Play(Audio.ChainCharge1, 1f);
                    else if (comboAttuale < 7)
                        SoundEffectManager.instance.Play(Audio.ChainCharge2, 1f);
                    else
                        SoundEffectManager.instance.Play(Audio.ChainCharge3, 1f);
                }
                else //Se sbaglia
                {
                    // A wrong sum breaks the combo and counts as an error.
                    pitch = 1f;
                    SoundEffectManager.instance.Play(Audio.Wrong1);
                    comboAttuale = 0;
                    bcm.SetCombo(comboAttuale);
                    ads[index].errate++;
                    PallaManager.instance.FeedBackRed();
                }
            }
            this.selezionati.Clear();
            this.sommaParziale = 0;
            gm.Reset();
        }
        // Runs even with an empty path, so the green bar always returns to zero.
        gm.StopAllCoroutines();
        gm.SetPercentage(0);
        return true;
    }

    void CambiaValoreDaTrovare()
    {
        if (this.daTrovare.Count > 0)
        {
            this.daTrovareInt = this.daTrovare[0];
            this.daTrovare.RemoveAt(0);
        }
        else
        {
            this.daTrovareInt = -1;
        }
    }

    /// <summary>
    /// Only the first touch's phase is read. A touch that begins on the board starts composing, and
    /// its end or cancel settles the path, so a path is scored when the finger lifts.
    /// </summary>
    void PlanciaOneFingerEvent(TouchSample[] touchSamples)
    {
        switch (touchSamples[0].phase)
        {
            case TouchPhase.Began:
                composing = true;
                break;
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                pitch = 1f;
                StopComposing();
                break;
        }
    }

    void CasellaBegan() 
    {
        Debug.Log("began");
    }

    void CasellaMoved()
    {

    }

    void CasellaEnded()
    {
        Debug.Log("ended");
    }

    void VelinaClick(ButtonBehaviour arg1, TouchSample arg2)
    {
		stato = 1;
		SoundEffectManager.instance.Play(Audio.Button);
    }
}
