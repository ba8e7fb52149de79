/*
 * Unity component holding a key string, two text meshes and other inspector references, with no
 * behaviour of its own.
 */
using UnityEngine;
using Calneza.Extensions.Zallanor;

public class AllenamentoButton : MonoBehaviour {
	public AllenamentoData[] ad;
	public string key;
	public tk2dTextMesh text;
	public tk2dTextMesh text1;
	public ButtonBehaviour x;
}
