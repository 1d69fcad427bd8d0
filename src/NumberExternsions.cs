using UnityEngine;

/// <summary>
/// Number formatting for labels, and the protocol's encoding of heights.
/// </summary>
public static class NumberExternsions
{
	private static readonly System.Globalization.CultureInfo Invariant = System.Globalization.CultureInfo.InvariantCulture;

	/// <summary>
	/// Digits grouped by thousands, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string ToNumberString(this long value)
	{
		return value.ToString("#,0", Invariant);
	}

	public static string ToNumberString(this int value)
	{
		return ToNumberString((long)value);
	}

	public static string ToNumberString(this short value)
	{
		return ToNumberString((long)value);
	}

	/// <summary>
	/// Fractions keep up to two digits, e.g. 1234.5 gives "1,234.5".
	/// </summary>
	public static string ToNumberString(this double value)
	{
		return value.ToString("#,0.##", Invariant);
	}

	public static string ToNumberString(this float value)
	{
		return ToNumberString((double)value);
	}

	public static string ToNumberString(this float value, string format)
	{
		return value.ToString(format, Invariant);
	}

	/// <summary>
	/// Heights travel in hundredths of a unit: 1.25 is sent as 125.
	/// </summary>
	public static short ToHeightShort(this float height)
	{
		return (short)Mathf.RoundToInt(height * 100f);
	}

	public static float ToHeightFloat(this short height)
	{
		return height / 100f;
	}
}
