using System;
using UnityEngine;

/// <summary>
/// An action on a demo button bar: the bar's button shows effectInfo, and pressing the button (or
/// its number key) calls Launch.
/// </summary>
public abstract class DemoActionALRITRA : MonoBehaviour
{
	[Serializable]
	public class EffectInfo
	{
		public string title;
		public Texture iconTexture;
		public TextAsset description;
	}

	public EffectInfo effectInfo;

	public abstract void Launch();
}
