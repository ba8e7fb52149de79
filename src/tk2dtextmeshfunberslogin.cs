/*
 * On Start, shows the text row that matches the current login mode, with one row each for
 * Facebook, Calneza and Offline set in the inspector. The row's column for the current language is
 * read, each # becomes a line break, and the mesh gets enough capacity before it is committed.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dtextmeshfunberslogin : MonoBehaviour
{
    public GoogleFu.Testi.rowIds rowIdFb;
    public GoogleFu.Testi.rowIds rowIdCalneza;
    public GoogleFu.Testi.rowIds rowIdOff;

    public void Start()
    {
        // Use this for initialization
        if (GlobalManager.instance.loginModality == LoginModality.Facebook)
        {
            string testoBody = GoogleFu.Testi.Instance.GetRow(rowIdFb).GetStringData(GlobalManager.instance.languageCode).Replace("#", "\n");
            // Two spare characters beyond the text length give the mesh room for the whole string.
            GetComponent<tk2dTextMesh>().maxChars = testoBody.Length + 2;
            GetComponent<tk2dTextMesh>().text = testoBody;
            GetComponent<tk2dTextMesh>().Commit();
        }

        if (GlobalManager.instance.loginModality == LoginModality.Calneza)
        {
            string testoBody = GoogleFu.Testi.Instance.GetRow(rowIdCalneza).GetStringData(GlobalManager.instance.languageCode).Replace("#", "\n");
            GetComponent<tk2dTextMesh>().maxChars = testoBody.Length + 2;
            GetComponent<tk2dTextMesh>().text = testoBody;
            GetComponent<tk2dTextMesh>().Commit();
        }

        if (GlobalManager.instance.loginModality == LoginModality.Offline)
        {
            string testoBody = GoogleFu.Testi.Instance.GetRow(rowIdOff).GetStringData(GlobalManager.instance.languageCode).Replace("#", "\n");
            GetComponent<tk2dTextMesh>().maxChars = testoBody.Length + 2;
            GetComponent<tk2dTextMesh>().text = testoBody;
            GetComponent<tk2dTextMesh>().Commit();
        }

    }
}
