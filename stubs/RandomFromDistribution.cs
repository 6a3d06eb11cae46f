// Small working replacement for the RandomFromDistribution helper (not its code): a float drawn in
// [min, max) whose density is linear with the given slope, -1 to 1 (uniform at 0).
using System;

public static class RandomFromDistribution
{
    public static float RandomRangeLinear(float min, float max, float slope)
    {
        float k = Math.Clamp(slope, -1f, 1f);
        float u = UnityEngine.Random.Range(0f, 1f);
        // Inverts the distribution function t + k (t^2 - t) of the density 1 + k (2t - 1).
        float t = k == 0f ? u : (float)((-(1 - k) + Math.Sqrt((1 - k) * (1 - k) + 4 * k * u)) / (2 * k));
        return Math.Min(min + t * (max - min), max - (max - min) * 1e-6f);
    }
}
