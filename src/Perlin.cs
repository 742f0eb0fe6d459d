using System;

/// <summary>
/// Smooth noise in one dimension (gradient noise): Noise(x) is about -1 to 1, 0 at whole x, and
/// changes smoothly with x; it repeats every 256.
/// </summary>
public class Perlin
{
	const int SIZE = 256;

	readonly float[] gradients = new float[SIZE];

	public Perlin()
	{
		Random random = new Random(SIZE);
		for (int i = 0; i < SIZE; i++)
		{
			gradients[i] = (float)(random.NextDouble() * 2.0 - 1.0);
		}
	}

	public float Noise(float x)
	{
		int cell = (int)Math.Floor(x);
		float t = x - cell;
		float g0 = gradients[cell & (SIZE - 1)] * t;
		float g1 = gradients[(cell + 1) & (SIZE - 1)] * (t - 1f);
		// smoothstep between the two gradients; at most 0.5 either way, so doubled
		float s = t * t * (3f - 2f * t);
		return 2f * (g0 + (g1 - g0) * s);
	}
}
