// Stands in for the spline library: cubic bezier segments, each from an anchor over two handles to
// the next anchor (points: anchor, handle, handle, anchor, handle, handle, anchor, ...).
using UnityEngine;

public class BezierSpline : BaseSpline
{
    private readonly Vector3[] points;

    public BezierSpline(Vector3[] points)
    {
        this.points = points ?? new Vector3[0];
    }

    public override int GetSegmentCount() { return points.Length < 4 ? 0 : (points.Length - 1) / 3; }

    protected override Vector3 Point(int segment, float t)
    {
        int i = segment * 3;
        float u = 1f - t;
        return points[i] * (u * u * u) + points[i + 1] * (3f * u * u * t) + points[i + 2] * (3f * u * t * t) + points[i + 3] * (t * t * t);
    }

    protected override Vector3 Derivative(int segment, float t)
    {
        int i = segment * 3;
        float u = 1f - t;
        return (points[i + 1] - points[i]) * (3f * u * u) + (points[i + 2] - points[i + 1]) * (6f * u * t) + (points[i + 3] - points[i + 2]) * (3f * t * t);
    }
}
