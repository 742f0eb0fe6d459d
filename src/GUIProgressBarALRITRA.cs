using UnityEngine;

/// <summary>
/// A screen bar at the bottom centre that fills over the active phase (elapsed time over
/// duration), unless the GUI graphics are hidden.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/GUI Progress Bar")]
public class GUIProgressBarALRITRA : TechEffectALRITRA
{
	const float BAR_WIDTH = 200f;

	protected DurationTimingALRITRA liveTiming;

	bool showing;

	protected override void Awake()
	{
		liveTiming = GetComponent<DurationTimingALRITRA>();
		base.Awake();
	}

	public override void OnActivate()
	{
		showing = true;
	}

	public override void OnDeactivate()
	{
		showing = false;
	}

	void OnGUI()
	{
		if (!showing || ALRITRACore.GUIGraphicsAreHidden())
		{
			return;
		}
		float progress = (liveTiming.duration > 0f) ? Mathf.Clamp01(liveTiming.elapsedTime / liveTiming.duration) : 1f;
		GUILayout.BeginArea(new Rect((Screen.width - BAR_WIDTH) / 2f, Screen.height - 60f, BAR_WIDTH, 40f));
		// The box's width is the filled part of the bar.
		GUILayout.Label("Casting " + Mathf.FloorToInt(progress * 100f) + "%", GUI.skin.GetStyle("Box"), GUILayout.Width(BAR_WIDTH * progress));
		GUILayout.EndArea();
	}
}
