/// <summary>
/// Serializable set of easings for translation, rotation and scale.
/// </summary>
[System.Serializable]
public class TransformEasing
{
	public Easing3 translation;
	public Easing rotation;
	public Easing3 scale;
}
