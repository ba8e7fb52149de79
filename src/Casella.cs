/*
 * A Unity grid cell component that shows a number in a text mesh, marks a bonus type by restyling
 * an overlay sprite and its child label, keeps a list of neighbouring cells, and toggles its tile
 * between a pressed and a normal sprite. Setting tb repaints the bonus at once, and numero reads
 * its value back by parsing the displayed text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Casella : MonoBehaviour {
	public tk2dSprite bonusSprite;
	public tk2dSprite mySprite;
	
	public tk2dTextMesh testo;
	
	public int indice;
		
	private TipoBonus _tb;
	
	/// <summary>
	/// For None, the overlay and label are hidden by making them fully transparent, not by
	/// disabling them.
	/// </summary>
	public TipoBonus tb {
		get { return _tb; }
		set { 
			_tb = value; 
			// The bonus label is optional, so each branch checks it for null before styling it.
			tk2dTextMesh textBonus = bonusSprite.GetComponentInChildren<tk2dTextMesh>();
			
			switch(value) {
				case TipoBonus.None:
					//none -> no extra text
					bonusSprite.color = new Color(0,0,0,0);
					if(textBonus != null) {
						textBonus.color = new Color(0,0,0,0);
						textBonus.Commit();
					}
					break;
				
				case TipoBonus.DoppiaCasella:
					bonusSprite.color = Color.white;
					bonusSprite.spriteId = bonusSprite.GetSpriteIdByName("bonus_giallo");
					if(textBonus != null) {
						textBonus.color = Color.white;
						textBonus.text = "DN_BONUS".t();
						textBonus.Commit();
					}
					break;	
				
				case TipoBonus.DoppiaEspressione:
					bonusSprite.color = Color.white;
					bonusSprite.spriteId = bonusSprite.GetSpriteIdByName("bonus_rosa");
					if(textBonus != null) {
						textBonus.color = Color.white;
						textBonus.text = "DE_BONUS".t();
						textBonus.Commit();
					}
					break;
				
				case TipoBonus.TriplaCasella:
					bonusSprite.color = Color.white;
					bonusSprite.spriteId = bonusSprite.GetSpriteIdByName("bonus_blu");
					if(textBonus != null) {
						textBonus.color = Color.white;
						textBonus.text = "TN_BONUS".t();
						textBonus.Commit();
					}
					break;		
				
			}
		}
	}
	
	public int numero {
		// The number is stored only as the displayed text, and text that is not an integer reads
		// back as 0.
		get {
			int num = -1;
			int.TryParse(testo.text, out num);
			return num;
		}
		set {
			// Commit is needed for the mesh to show the new text.
			testo.text = value + string.Empty;
			testo.Commit();
		} 
	}
	
	/// <summary>
	/// This replaces any inspector-assigned mySprite with the sprite on this object, which
	/// SetCasellaClicked then uses.
	/// </summary>
	void Start(){
		mySprite = GetComponent<tk2dSprite>();
	}
	
	public List<Casella> adiacenti;	
	
	public void SetCasellaClicked(bool on){
		if(on){
		mySprite.spriteId = mySprite.GetSpriteIdByName("tabella_tasselloON");
		}else{
		mySprite.spriteId = mySprite.GetSpriteIdByName("tabella_tassello");
			}
	}
}
