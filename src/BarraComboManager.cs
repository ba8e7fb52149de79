using UnityEngine;

/// <summary>
/// The combo bar: the current combo and the bonus tiers reached. Combos over 3, 5 and 7 give 1,
/// 3 and 5 extra points.
/// </summary>
public class BarraComboManager : MonoBehaviour {

	public tk2dTextMesh comboText;
	// One object per tier, shown by scale like the other badges.
	public GameObject[] livelli = new GameObject[0];

	private static readonly int[] soglie = new int[] { 3, 5, 7 };

	public void SetCombo (int combo) {
		if (comboText != null) {
			comboText.text = combo > 0 ? "x" + combo : string.Empty;
			comboText.Commit();
		}
		for (int i = 0; i < livelli.Length && i < soglie.Length; i++) {
			if (livelli[i] != null)
				livelli[i].transform.localScale = combo > soglie[i] ? Vector3.one : Vector3.zero;
		}
	}
}
