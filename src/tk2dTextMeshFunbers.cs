/*
 * On Start, fills the required text mesh with the row picked in the inspector, read in the current
 * language's column, with each # turned into a line break.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dTextMeshFunbers : MonoBehaviour
{
    public GoogleFu.Testi.rowIds rowId;

    // Use this for initialization
    public void Start()
    {
        string testoBody = GoogleFu.Testi.Instance.GetRow(rowId).GetStringData(GlobalManager.instance.languageCode).Replace("#", "\n");

        // Two spare characters beyond the text length give the mesh room for the whole string
        // before Commit.
        GetComponent<tk2dTextMesh>().maxChars = testoBody.Length + 2;
        GetComponent<tk2dTextMesh>().text = testoBody;
        GetComponent<tk2dTextMesh>().Commit();
    }
}
