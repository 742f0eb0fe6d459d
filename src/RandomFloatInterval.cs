using System;

/// <summary>
/// A range to pick random values from, min to max.
/// </summary>
[Serializable]
public class RandomFloatInterval
{
	public float min;
	public float max;
}
