/*
 * Shows a score one character per text mesh in cifre, so cifre needs at least as many meshes as
 * the number has characters, a minus sign included. Every mesh is cleared and the first ones are
 * filled left to right. Each mesh is then placed 5 units after the previous one's rendered width,
 * and this object moves left by half the span to centre the row.
 */
using UnityEngine;

public class PunteggioManager : MonoBehaviour {

	public tk2dTextMesh[] cifre;

	public Color[] colors;


	public void Initialize(int punti){

		string numberText = punti.ToString();

		foreach(tk2dTextMesh mesh in cifre) {mesh.text = string.Empty;mesh.Commit();}

		for (int i = numberText.Length - 1; i > -1; i--) {
			cifre[i].text = numberText[i] + string.Empty;
			cifre[i].Commit ();
			cifre[i].ForceBuild();
		}

		float offset = 0f;

		Vector3 position = cifre[0].transform.localPosition;

		for (int i = 0; i < cifre.Length-1; i++) {
			position.x += cifre[i].renderer.bounds.size.x + 5.0f;
			offset += cifre[i].renderer.bounds.size.x + 5.0f;
			cifre[i+1].transform.localPosition = position; 
		}

		transform.localPosition = new Vector3(-offset/2, transform.localPosition.y, transform.localPosition.z);
	}

}
