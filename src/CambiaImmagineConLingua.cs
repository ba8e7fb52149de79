/*
 * At start, shows the sprite frame named by italiano when the system language is Italian, and the
 * frame named by inglese for any other language.
 */
using UnityEngine;

public class CambiaImmagineConLingua: MonoBehaviour
{
	public  string italiano;
	public  string inglese;

	public  tk2dSprite sprite;

	// Use this for initialization
	void Start ()
	{
		SystemLanguage lingua = Application.systemLanguage;
		switch (lingua)
		{
			case SystemLanguage.Italian:
				sprite.spriteId = sprite.GetSpriteIdByName(italiano);
				break;

			default:
				// Unknown language sets to English
				sprite.spriteId = sprite.GetSpriteIdByName(inglese);
				break;
		}
	}
}
