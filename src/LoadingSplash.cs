/*
 * Loading screen that publishes itself in the static instance. Every 3 seconds it shows a random
 * entry of keys passed through t(), and SetPercentage resizes the bar sprite.
 */
using UnityEngine;
using System.Collections;
public class LoadingSplash : MonoBehaviour {
	
	public tk2dSlicedSprite sprite;
	public static LoadingSplash instance;
	public tk2dTextMesh text;
	public string[] keys;
	// Use this for initialization
	void Start () {
		instance = this;
		StartCoroutine(HandleTesti());
	}
	
	public void SetPercentage(float p)
	{
		sprite.transform.localScale = Vector3.one;
		float width = Interpolate.Linear(3,300,p);
		Vector2 size = sprite.dimensions;
		size.x = width;
		sprite.dimensions = size;
	}
	
	IEnumerator HandleTesti()
	{
		while (true) {
			// keys needs at least one entry.
			text.text = keys[UnityEngine.Random.Range(0,keys.Length)].t();
			text.Commit();
			yield return new WaitForSeconds(3F);
		}
	}
	
	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
