// Stands in for NGUI's NGUIText: text alignment and the removal of colour/style symbols.
using System.Text.RegularExpressions;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	/// <summary>
	/// Drops the [rrggbb], [-], [b], [i], [u], [s], [sub], [sup], [url=..] and [/..] symbols.
	/// </summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text ?? "";
		return Regex.Replace(text, @"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[biusBIUS]|/?sub|/?sup|/?url(?:=[^\]]*)?|c|/c)\]", "");
	}
}
