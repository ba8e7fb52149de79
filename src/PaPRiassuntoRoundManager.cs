/*
 * Shows the two players' scores as numbers and as a pink and a blue bar that split the screen
 * width in proportion to those scores.
 */
using UnityEngine;

public class PaPRiassuntoRoundManager : MonoBehaviour
{
    public tk2dSlicedSprite grigio;
    public tk2dSlicedSprite rosa;
    public tk2dSlicedSprite blu;
    public tk2dTextMesh grigioTxt;
    public tk2dTextMesh rosaTxt;
    public tk2dTextMesh bluTxt;

    /// <summary>
    /// Fills the display with random scores from 10 to 299; the int form of Random.Range excludes
    /// 300.
    /// </summary>
    public void TestPunteggio(float delay)
    {
        int puntiRosa = Random.Range(10, 300);
        int puntiBlu = Random.Range(10, 300);
        SetPunteggio(puntiRosa, puntiBlu, delay);
    }

    /// <summary>
    /// Shows score text that is already formatted and blanks the grey label; the bars are left as
    /// they are.
    /// </summary>
    public void SetPunteggiString(string puntiRosa, string puntiBlu)
    {
        this.grigioTxt.text = string.Empty;
        this.grigioTxt.Commit();
        this.rosaTxt.text = puntiRosa;
        this.rosaTxt.Commit();
        this.bluTxt.text = puntiBlu;
        this.bluTxt.Commit();
    }

    /// <summary>
    /// The full bar width is (Screen.width / Screen.height) × 768 / 0.75, about 1820 on a 16:9
    /// screen. Both bars start at half of it. With scores 100 and 300, pink moves towards a quarter
    /// of the width (about 455) and blue takes the rest (about 1365), over one second after delay.
    /// With animateSlice false only the numbers change.
    /// </summary>
    public void SetPunteggio(float puntiRosa, float puntiBlu, float delay, bool animateSlice = true)
    {
        float punteggioTot = puntiRosa + puntiBlu;
        if (animateSlice)
        {
            this.grigioTxt.color=new Color(0,0,0,0);
            this.rosaTxt.color = Color.white;
            this.bluTxt.color = Color.white;
        }
        this.grigioTxt.Commit();
        this.rosaTxt.text = puntiRosa.ToString("0");
        this.rosaTxt.Commit();
        this.bluTxt.text = puntiBlu.ToString("0");
        this.bluTxt.Commit();
        if(!animateSlice)
            return;
        this.grigio.color = new Color(0.655f, 0.642f, .925f, 1f);
        Vector2 metaRosa = new Vector2(Interpolate.Linear(0, ((float)Screen.width / (float)Screen.height) * 768 / 0.75f, 0.5f), 90);
        Vector2 metaBlu = new Vector2(Interpolate.Linear(0, ((float)Screen.width / (float)Screen.height) * 768 / 0.75f, 0.5f), 90);
        this.rosa.dimensions = metaRosa;
        this.blu.dimensions = metaBlu;

        // When both scores are 0 the bars stay at half each, and no division by the zero total
        // takes place.
        if (punteggioTot == 0)
            return;
        Vector2 fineRosa = new Vector2(Interpolate.Linear(0, ((float)Screen.width / (float)Screen.height) * 768 / 0.75f, puntiRosa / punteggioTot), 90);
        Vector2 fineBlu = new Vector2((((float)Screen.width / (float)Screen.height) * 768 / 0.75f) - fineRosa.x, 90);
        this.StartCoroutine(this.rosa.LerpDimension(1f , metaRosa, fineRosa, new Interpolation(Interpolate.Linear), delay));
        this.StartCoroutine(this.blu.LerpDimension(1f, metaBlu, fineBlu, new Interpolation(Interpolate.Linear), delay));
    }
}
