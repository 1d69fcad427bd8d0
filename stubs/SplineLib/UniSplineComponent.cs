// Stands in for the spline library: a smooth curve through the given points (uniform Catmull-Rom,
// evaluated as bezier segments), kept on an object of the scene.
using UnityEngine;

public class UniSplineComponent : MonoBehaviour
{
    public Vector3[] points;
    private BaseSpline spline;

    public BaseSpline Spline
    {
        get
        {
            if (spline == null)
                spline = new BezierSpline(ToBezier(points ?? new Vector3[0]));
            return spline;
        }
    }

    private static Vector3[] ToBezier(Vector3[] p)
    {
        if (p.Length < 2)
            return new Vector3[0];
        Vector3[] b = new Vector3[(p.Length - 1) * 3 + 1];
        for (int i = 0; i < p.Length - 1; i++)
        {
            Vector3 before = p[Mathf.Max(i - 1, 0)], after = p[Mathf.Min(i + 2, p.Length - 1)];
            b[i * 3] = p[i];
            b[i * 3 + 1] = p[i] + (p[i + 1] - before) / 6f;
            b[i * 3 + 2] = p[i + 1] - (after - p[i]) / 6f;
        }
        b[b.Length - 1] = p[p.Length - 1];
        return b;
    }
}
