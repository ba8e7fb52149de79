/*
 * Toggles a help button between dimmed and usable states, hiding sprites by scaling them to zero
 * rather than deactivating them.
 */
using UnityEngine;

public class GestoreBottoneAiuto : MonoBehaviour
{
	public  tk2dSprite normal;
	public  tk2dSprite press;
	public  tk2dSprite dimmed; 

	public  BoxCollider box;

	public void  SetDimmed ( bool b  )
	{
		if ( b )
		{
			// With the collider off, the button cannot be hit while dimmed.
			box.enabled = false;
			normal.transform.localScale = Vector3.zero;
			press.transform.localScale = Vector3.zero;
			dimmed.transform.localScale = Vector3.one;

		}else{
			box.enabled = true;
			normal.transform.localScale = Vector3.one;
			press.transform.localScale = Vector3.one;
			dimmed.transform.localScale = Vector3.zero;
		}
	}

}
