// Stand-in for the Mathfx easing helpers that CreditsController, CameraFade and CreditCamera call,
// written from their names: each eases from start to end as value goes from 0 to 1.
using UnityEngine;

public static class Mathfx {
    public static float Lerp(float start, float end, float value) { return Mathf.Lerp(start, end, value); }

    /// <summary>Slow at both ends.</summary>
    public static float Hermite(float start, float end, float value) {
        value = Mathf.Clamp01(value);
        return Mathf.Lerp(start, end, value * value * (3 - 2 * value));
    }

    /// <summary>Slower still at both ends than Hermite.</summary>
    public static float SmoothStep(float start, float end, float value) {
        value = Mathf.Clamp01(value);
        return Mathf.Lerp(start, end, value * value * value * (value * (value * 6 - 15) + 10));
    }

    /// <summary>Fast at the start, slow at the end.</summary>
    public static float Sinerp(float start, float end, float value) {
        return Mathf.Lerp(start, end, Mathf.Sin(Mathf.Clamp01(value) * Mathf.PI / 2));
    }

    /// <summary>Slow at the start, fast at the end.</summary>
    public static float Coserp(float start, float end, float value) {
        return Mathf.Lerp(start, end, 1 - Mathf.Cos(Mathf.Clamp01(value) * Mathf.PI / 2));
    }

    /// <summary>Overshoots the end and springs back to it.</summary>
    public static float Berp(float start, float end, float value) {
        value = Mathf.Clamp01(value);
        float t = value + Mathf.Sin(value * Mathf.PI) * (1 - value) * 0.8f;
        return start + (end - start) * t;
    }

    /// <summary>From 0 to 1 in bounces that shrink toward the end.</summary>
    public static float Bounce(float value) {
        value = Mathf.Clamp01(value);
        return 1 - Mathf.Abs(Mathf.Cos(value * Mathf.PI * 2.5f)) * (1 - value) * (1 - value);
    }

    /// <summary>Between two angles in degrees, the short way round 360.</summary>
    public static float Clerp(float start, float end, float value) {
        float diff = Mathf.Repeat(end - start + 180, 360) - 180;
        return start + diff * Mathf.Clamp01(value);
    }
}
