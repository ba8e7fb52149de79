/*
 * Shows the end summary of a two-player pass-and-play match. Start fills both name labels from
 * preferences. Initialize slides both avatars into place and fills one row per round played. Once
 * three rounds are in, it fills the total row and crowns the higher total or shows a draw.
 * Vittoria lights the winner's particles and bounces in the winner text.
 */
using UnityEngine;
using System.Collections;

public class PassAndPlayRiassuntoManager : MonoBehaviour {
    public tk2dTextMesh testo;

    public PaPRiassuntoRoundManager[] pr;
    public PaPRiassuntoRoundManager prtotale;

    public GameObject[] particellare;
    public ParticleSystem[] ps;

    public GameObject avatar1, avatar2, corona1, corona2;

    public ButtonBehaviour continua, abbandona;

    public tk2dTextMesh gioc1, gioc2;

    void Start () {
        gioc1.text = PlayerPrefs.GetString("GIOCATORE1", "Giocatore 1");
        gioc1.Commit();
        gioc2.text = PlayerPrefs.GetString("GIOCATORE2", "Giocatore 2");
        gioc2.Commit();
	}

    /// <summary>
    /// When uno is true, player one wins. The name is read from the committed label text, so Start
    /// must have run.
    /// </summary>
    public void Vittoria(bool uno) {
        if (uno) {
            particellare[0].SetActive(true);
            testo.text = string.Format(StringExtensions.t("HA_VINTO_CAPS"), gioc1.text);
        }
        else {
            particellare[1].SetActive(true);
            testo.text = string.Format(StringExtensions.t("HA_VINTO_CAPS"), gioc2.text);
        }
        testo.Commit();

        StartCoroutine(testo.transform.LocalScaleTo(Vector3.one,
                            1.5f, Interpolate.EaseOutBounce, 1.75f));
    }
    public void VittoriaRosa() {
        // Fixed three-round scores: pink totals 93 against blue 74, so player one wins.
        // VittoriaBlu gives blue 154 against 93.
        StartCoroutine(Initialize(new int[] { 21, 31, 41 }, new int[] { 54, 7, 13 }, 3));
    }
    public void VittoriaBlu()
    {
        StartCoroutine(Initialize(new int[] { 21, 31, 41 }, new int[] { 54, 7, 93 }, 3));
    }

    public IEnumerator Initialize(int[] puntiRosa, int[] puntiBlu, int roundGiocati) {
        yield return new WaitForSeconds(.1f);
        StartCoroutine(avatar1.transform.MoveToLocalPosition(new Vector3(-140f, 526f, -240f),
                        .75f, Interpolate.Linear, 0f));
        // Only the second move is awaited, and both take 0.75 seconds.
        yield return StartCoroutine(avatar2.transform.MoveToLocalPosition(new Vector3(140f, 526f, -240f),
                        .75f, Interpolate.Linear, 0f));

        int totaleRosa = 0, totaleBlu = 0;

        // puntiRosa, puntiBlu and pr each need at least roundGiocati entries.
        for (int i = 0; i < roundGiocati; ++i) {
            totaleRosa += puntiRosa[i];
            totaleBlu += puntiBlu[i];
            pr[i].SetPunteggio(puntiRosa[i], puntiBlu[i], 1.6f);
        }

        // Exactly three rounds counts as a finished match. With one or two rounds, the total is
        // shown with no winner. With zero rounds, the total row is untouched.
        if (roundGiocati == 3) {
            prtotale.SetPunteggio(totaleRosa, totaleBlu, 1.6f, true);

            if (totaleRosa > totaleBlu) {
                StartCoroutine(corona1.transform.LocalScaleTo(Vector3.one,
                                         .5f, Interpolate.EaseOutBounce, 1f));
                Vittoria(true);
            }

            if (totaleBlu > totaleRosa) {
                StartCoroutine(corona2.transform.LocalScaleTo(Vector3.one,
                                        .5f, Interpolate.EaseOutBounce, 1f));
                Vittoria(false);
            }

            if (totaleBlu == totaleRosa) {
                testo.text = StringExtensions.t("PAREGGIO_CAPS");
                testo.Commit();
                StartCoroutine(testo.transform.LocalScaleTo(Vector3.one,
                            1.5f, Interpolate.EaseOutBounce, 1.7f));
            }
        }
        else if (roundGiocati > 0) {
            prtotale.SetPunteggio(totaleRosa, totaleBlu, 1.6f, false);
        }
    }
	
}
