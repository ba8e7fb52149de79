using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Word-wraps a text mesh so that no line is wider than maxWidth (world units, as its renderer
/// bounds).
/// </summary>
public class FitTextMeshToWidth : MonoBehaviour {

	public tk2dTextMesh text;
	public float maxWidth = 400f;

	private string lastFitted;

	/// <summary>
	/// Wraps the current text and rebuilds the mesh at once, so its bounds can be read right after.
	/// Without force, a text already fitted is left as it is. A single word wider than maxWidth
	/// stays on its own line.
	/// </summary>
	public void Refresh(bool force)
	{
		if (text == null)
			return;
		string original = text.text ?? string.Empty;
		if (!force && original == lastFitted)
			return;

		List<string> lines = new List<string>();
		foreach (string paragraph in original.Split('\n')) {
			string line = string.Empty;
			foreach (string word in paragraph.Split(' ')) {
				string candidate = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && Width(candidate) > maxWidth) {
					lines.Add(line);
					line = word;
				} else {
					line = candidate;
				}
			}
			lines.Add(line);
		}

		text.text = string.Join("\n", lines.ToArray());
		text.Commit();
		text.ForceBuild();
		lastFitted = text.text;
	}

	float Width(string line)
	{
		text.text = line;
		text.Commit();
		text.ForceBuild();
		return text.renderer.bounds.size.x;
	}
}
