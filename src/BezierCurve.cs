using UnityEngine;

/// <summary>
/// Samples a Bezier curve of any degree, given by its control points.
/// </summary>
public static class BezierCurve
{
    /// <summary>
    /// Fills points with evenly spaced samples (by curve parameter) from the first control point
    /// to the last one.
    /// </summary>
    public static void Bezier2D(Vector2[] controls, Vector2[] points)
    {
        if (controls == null || controls.Length == 0 || points == null || points.Length == 0)
        {
            return;
        }

        Vector2[] work = new Vector2[controls.Length];
        int last = points.Length - 1;
        for (int i = 0; i < points.Length; ++i)
        {
            float t = last > 0 ? (float)i / last : 0f;
            // de Casteljau: repeated linear steps between neighbours until one point is left.
            for (int k = 0; k < controls.Length; ++k)
            {
                work[k] = controls[k];
            }
            for (int n = controls.Length - 1; n > 0; --n)
            {
                for (int k = 0; k < n; ++k)
                {
                    work[k] = work[k] + (work[k + 1] - work[k]) * t;
                }
            }
            points[i] = work[0];
        }
    }
}
