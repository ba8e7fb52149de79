/*
 * Groups inspector-set text meshes, buttons, sprites and one ListaSfideFromMMLib for other
 * scripts.
 */
using UnityEngine;

public class GenericLinker : MonoBehaviour
{
	public tk2dTextMesh[] textMeshes;
	public ButtonBehaviour[] buttons;
	public tk2dSprite[] sprites;
	public ListaSfideFromMMLib sfida;
}
