using UnityEngine;

/// <summary>
/// Fades a material's tint colour: FadeColor(1) gives the alpha it had when the fader was made,
/// FadeColor(0) none.
/// </summary>
public class ColorFaderALRITRA
{
	const string TINT_COLOR = "_TintColor";

	Material material;
	Color fullColor;

	public ColorFaderALRITRA(Material material)
	{
		this.material = material;
		fullColor = material.GetColor(TINT_COLOR);
	}

	public void FadeColor(float fadeLevel)
	{
		Color color = fullColor;
		color.a = fullColor.a * fadeLevel;
		material.SetColor(TINT_COLOR, color);
	}
}
