/*
 * Pads a string to a display width inside composite formatting, counting wide letters as two
 * columns via StringUtil.GetFixedWidth.
 */
using System;
using UnityEngine;

public struct PaddedString : IFormattable
{
	/// <summary>
	/// Supported format:
	/// "20"
	/// "-20"
	/// "L20"
	/// "L-20"
	/// </summary>
	public string ToString(string format, IFormatProvider formatProvider)
	{
		if (string.IsNullOrEmpty(format))
		{
			return value;
		}

		int index = 0;
		char padding = ' ';
		char prefix = format[index];
		if (prefix == 'L')
		{
			padding = '-';
			index++;
		}

		bool back = false;
		if (format[index] == '-')
		{
			back = true;
			index++;
		}

		// An optional L pads with '-' instead of spaces, and a '-' puts the padding after the
		// value: "ab한" (width 4) with "L-6" gives "ab한--". A width that is not larger returns the
		// value unchanged.
		int width = int.Parse(format.Substring(index));
		int valueWidth = StringUtil.GetFixedWidth(value);
		if (width <= valueWidth)
		{
			return value;
		} 
		string paddedString = new string(padding, width - valueWidth);
	 	return (back) ? value + paddedString : paddedString + value;
	}

	public static explicit operator PaddedString(string value)
	{
		return new PaddedString(value);
	}

	public PaddedString(string value)
	{
		this.value = value;
	}

	private string value;
}
