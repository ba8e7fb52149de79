/*
 * Exposes a row's title, description and accessory text as strings over optional tk2d text meshes.
 * When a mesh is unassigned, its getter returns null and its setter does nothing.
 */
using UnityEngine;
public class GenericRowCellGraphic : MonoBehaviour {
	public tk2dTextMesh rowTitle;
	public tk2dTextMesh rowDescription;
	public tk2dTextMesh accessoryText;
	public tk2dSprite leftImage;
	public tk2dSprite rightImage;
	
	public string Title {
		get {
			if(rowTitle == null) return null;
			return rowTitle.text;
		}
		set {
			if(rowTitle == null) return;
			rowTitle.text = value;
			// Commit applies the changed text to the mesh.
			rowTitle.Commit ();
		}
	}
	
	public string Description {
		get {
			if(rowDescription == null) return null;
			return rowDescription.text;
		}
		set {
			if(rowDescription == null) return;
			rowDescription.text = value;
			rowDescription.Commit ();
		}
	}
	
	public string AccessoryText {
		get {
			if(accessoryText == null) return null;
			return accessoryText.text;
		}
		set {
			if(accessoryText == null) return;
			accessoryText.text = value;
			accessoryText.Commit ();
		}
	}
}
