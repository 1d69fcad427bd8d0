/*
 * Stores a color as hue, saturation, lightness and alpha, and converts to and from Unity's Color,
 * also implicitly. FromRGBA takes l as the midpoint of the largest and smallest channel, s from
 * their spread, and h in degrees from whichever channel is largest. ToRGBA rebuilds each channel
 * from two bounds with the private Value ramp, shifting the hue by 120 degrees for red and blue.
 * Alpha passes through unchanged.
 */
using UnityEngine;

public struct HSLColor
{
    public float h;
    public float s;
    public float l;
    public float a;

    public HSLColor(float h, float s, float l, float a)
    {
        this.h = h;
        this.s = s;
        this.l = l;
        this.a = a;
    }

    public HSLColor(float h, float s, float l)
    {
        this.h = h;
        this.s = s;
        this.l = l;
        this.a = 1f;
    }

    public HSLColor(Color c)
    {
        this = HSLColor.FromRGBA(c);
    }

    public static HSLColor FromRGBA(Color c)
    {
        float h;
        float s;
        float a = c.a;
        float min = Mathf.Min(Mathf.Min(c.r, c.g), c.b);
        float max = Mathf.Max(Mathf.Max(c.r, c.g), c.b);
        float l = (min + max) / 2f;
        // Equal channels mean a gray, so hue and saturation are zero; this also avoids dividing by
        // a zero range.
        if (min == max)
        {
            s = 0f;
            h = 0f;
        }
        else
        {
            float range = max - min;
            s = (l <= 0.5f) ? (range / (max + min)) : (range / (2f - (max + min)));
            h = 0f;
            if (c.r == max)
            {
                h = (c.g - c.b) / range;
            }
            else if (c.g == max)
            {
                h = 2f + (c.b - c.r) / range;
            }
            else if (c.b == max)
            {
                h = 4f + (c.r - c.g) / range;
            }
            // Example: pure green (0,1,0) has range 1 and its max in g, so h = 2 + 0 = 2, and
            // times 60 gives 120 degrees. Repeat folds negative red-sector values into 0 to 360.
            h = Mathf.Repeat(h * 60f, 360f);
        }
        return new HSLColor(h, s, l, a);
    }

    public Color ToRGBA()
    {
        float r;
        float g;
        float b;
        float a = this.a;
        float upper = (this.l <= 0.5f) ? (this.l * (1f + this.s)) : (this.l + this.s - this.l * this.s);
        float lower = 2f * this.l - upper;
        if (this.s == 0f)
        {
            float gray = this.l;
            b = gray;
            g = gray;
            r = gray;
        }
        else
        {
            r = HSLColor.Value(lower, upper, this.h + 120f);
            g = HSLColor.Value(lower, upper, this.h);
            b = HSLColor.Value(lower, upper, this.h - 120f);
        }
        return new Color(r, g, b, a);
    }

    private static float Value(float n1, float n2, float hue)
    {
        // Example for red with h 0, s 1 and l 0.5: upper is 1 and lower is 0. Red reads hue 120
        // and gets 1, green reads 0 and gets 0, and blue reads -120, which wraps to 240 and gets
        // 0.
        hue = Mathf.Repeat(hue, 360f);
        if (hue < 60f)
        {
            return n1 + (n2 - n1) * hue / 60f;
        }
        if (hue < 180f)
        {
            return n2;
        }
        if (hue < 240f)
        {
            return n1 + (n2 - n1) * (240f - hue) / 60f;
        }
        return n1;
    }

    public static implicit operator HSLColor(Color src)
    {
        return HSLColor.FromRGBA(src);
    }

    public static implicit operator Color(HSLColor src)
    {
        return src.ToRGBA();
    }
}
