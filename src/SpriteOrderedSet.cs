/*
 * Holds a tk2d sprite array for other code to use; it has no behaviour of its own.
 */
using UnityEngine;

public class SpriteOrderedSet : MonoBehaviour {

  public tk2dSprite[] set;   

}
