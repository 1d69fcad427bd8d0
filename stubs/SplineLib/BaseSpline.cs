// Stands in for the spline library: a curve of segments walked by arc length through an iterator.
using UnityEngine;

public abstract class BaseSpline
{
    private const int Samples = 16;
    private float[][] table;   // per segment: the arc length from the curve's start at each of Samples + 1 points

    public abstract int GetSegmentCount();
    protected abstract Vector3 Point(int segment, float t);
    protected abstract Vector3 Derivative(int segment, float t);

    public float Length
    {
        get
        {
            float[][] lengths = Table();
            return lengths.Length == 0 ? 0f : lengths[lengths.Length - 1][Samples];
        }
    }

    public SplineIterator GetIterator() { return new SplineIterator(this, false); }
    public SplineIterator GetReverseIterator() { return new SplineIterator(this, true); }

    private float[][] Table()
    {
        if (table != null)
            return table;
        table = new float[GetSegmentCount()][];
        float total = 0f;
        for (int s = 0; s < table.Length; s++)
        {
            table[s] = new float[Samples + 1];
            table[s][0] = total;
            Vector3 last = Point(s, 0f);
            for (int i = 1; i <= Samples; i++)
            {
                Vector3 p = Point(s, (float)i / Samples);
                total += (p - last).magnitude;
                table[s][i] = total;
                last = p;
            }
        }
        return table;
    }

    // The segment and its parameter at a distance along the curve (which has a segment).
    private void Locate(float distance, out int segment, out float t)
    {
        float[][] lengths = Table();
        segment = 0;
        while (segment < lengths.Length - 1 && distance > lengths[segment][Samples])
            segment++;
        float[] seg = lengths[segment];
        int i = 1;
        while (i < Samples && distance > seg[i])
            i++;
        float span = seg[i] - seg[i - 1];
        t = (i - 1 + (span > 0f ? Mathf.Clamp01((distance - seg[i - 1]) / span) : 0f)) / Samples;
    }

    private float SegmentStart(int segment)
    {
        float[][] lengths = Table();
        return segment < lengths.Length ? lengths[Mathf.Max(segment, 0)][0] : Length;
    }

    public class SplineIterator
    {
        private readonly BaseSpline spline;
        private readonly bool reverse;
        private Transform transform;
        private float offset;
        private bool onceOut;

        internal SplineIterator(BaseSpline spline, bool reverse)
        {
            this.spline = spline;
            this.reverse = reverse;
        }

        // Positions and tangents are given in the space of that transform's parent.
        public void SetTransform(Transform transform) { this.transform = transform; }

        // Moves on by a distance; at the end of the curve it stays there, once out.
        public void Iterate(float distance)
        {
            offset += distance;
            if (offset >= spline.Length)
            {
                offset = spline.Length;
                onceOut = true;
            }
        }

        public bool IsOnceOut() { return onceOut; }

        public float GetOffsetPercent() { return spline.Length > 0f ? offset / spline.Length : 1f; }

        public void SetSegmentIndex(int index)
        {
            float at = spline.SegmentStart(index);
            offset = reverse ? spline.Length - at : at;
        }

        public Vector3 GetPosition()
        {
            if (spline.GetSegmentCount() == 0)
                return Place(Vector3.zero, true);
            int segment;
            float t;
            spline.Locate(reverse ? spline.Length - offset : offset, out segment, out t);
            return Place(spline.Point(segment, t), true);
        }

        public Vector3 GetTangent()
        {
            if (spline.GetSegmentCount() == 0)
                return Vector3.zero;
            int segment;
            float t;
            spline.Locate(reverse ? spline.Length - offset : offset, out segment, out t);
            Vector3 d = spline.Derivative(segment, t);
            return Place(reverse ? -d : d, false);
        }

        private Vector3 Place(Vector3 v, bool point)
        {
            if (transform == null)
                return v;
            v = transform.localRotation * Vector3.Scale(transform.localScale, v);
            return point ? v + transform.localPosition : v;
        }
    }
}
