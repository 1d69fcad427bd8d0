// Stands in for the spline library: a bezier spline kept on an object of the scene.
using UnityEngine;

public class BezierSplineComponent : MonoBehaviour
{
    // anchor, handle, handle, anchor, ... in the order the curve runs
    public Vector3[] points;
    private BezierSpline spline;

    public BezierSpline Spline
    {
        get
        {
            if (spline == null)
                spline = new BezierSpline(points);
            return spline;
        }
    }
}
