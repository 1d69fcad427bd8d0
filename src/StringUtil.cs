/*
 * Collects string helpers: localized text lookups whose parameters are filled through the data
 * manager's blackboard, and Korean final-consonant detection. It also measures display width,
 * formats time spans and countdowns, and tokenizes CSV-like lines. The rest cover camel-case to
 * snake-case conversion, JSON string escaping and random hex strings. Most formatters build their
 * units from UI string keys, so their output depends on the loaded string tables. Countdowns
 * measure against NetworkManager's current time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

public static class StringUtil
{
	/// <summary>
	/// Shared cryptographic generator used by GetRandomHexNumber.
	/// </summary>
	private static RandomNumberGenerator random = RandomNumberGenerator.Create();

    public static string GetAppUIString(string stringID)
    {
        return AppBlueprintStorage.Instance.GetUIString(stringID);
    }

    /// <summary>
    /// The looked-up text is treated as an expression, and up to four parameters are filled in by
    /// the blackboard.
    /// </summary>
    public static string GetAppUIString(string stringID, string param1, string param2 = null, string param3 = null, string param4 = null)
    {
        string str = AppBlueprintStorage.Instance.GetUIString(stringID);
        return ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(str, param1, param2, param3, param4, null);
    }

    public static string GetUIString(string stringID)
	{
		return BlueprintStorage.Instance.GetUIString(stringID);
	}

	public static string GetUIString(string stringID, string param1, string param2 = null, string param3 = null, string param4 = null)
	{
		string str = BlueprintStorage.Instance.GetUIString(stringID);
		return ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(str, param1, param2, param3, param4, null);
	}

	/// <summary>
	/// Passes the level as the single parameter of the LevLock string.
	/// </summary>
	public static string GetLevel(this int level)
	{
		return StringUtil.GetUIString("LevLock", level.ToString());
	}

	public static string GetLevel(this short level)
	{
		return GetLevel((int)level);
	}

	/// <summary>
	/// "0.###" keeps at most three decimals and drops trailing zeros: 2.5 gives "2.5" and 3.0 gives
	/// "3".
	/// </summary>
	public static string GetWeight(float weightInKg)
	{
		return StringUtil.GetUIString("Unit_Kilogram", weightInKg.ToString("0.###"));
	}

	private const int HANGUL_UNICODE_START = 0xAC00; // 44032
	private const int HANGUL_UNICODE_END = 0xD7A3; // 55215
	/// <summary>
	/// The listed ASCII letters and digits are also treated as ending in a final consonant.
	/// </summary>
	private static char[] ascCharsHasFinal = new char[]{ 'l', 'm', 'n', 'r', 'L', 'M', 'N', 'R', '0', '1', '3', '6', '7',  '8', '9', '0' };

	public static bool HasFinalConsonant(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return false;
		}

		// Only the last character of the string decides the result.
		int lastOne = str[str.Length - 1];
		bool hasConsonant = false;

		// A precomposed Hangul syllable has a final consonant when its offset from U+AC00 is not a
		// multiple of 28: '가' (offset 0) has none, while '각' (offset 1) has one.
		if(lastOne >= HANGUL_UNICODE_START && lastOne <= HANGUL_UNICODE_END)
			hasConsonant = ((lastOne - HANGUL_UNICODE_START) % 28)!= 0;

		if(!hasConsonant)
		{
			foreach(char asc in ascCharsHasFinal)
			{
				if(lastOne == asc)
				{
					hasConsonant = true;
					break;
				}
			}
		}
		return hasConsonant;
	}

	public static string GetPureLetterString(string str)
	{
		// Text left after NGUIText.StripSymbols is filtered down to letters and digits.
		str = NGUIText.StripSymbols(str);

		StringBuilder sb = new StringBuilder();
		foreach (char c in str)
		{
			if (char.IsLetterOrDigit(c))
			{
				sb.Append(c);
			}
		}
		return sb.ToString();
	}

	public static int GetFixedWidth(string str)
	{
		int width = 0;
		foreach (char c in str)
		{
			// Characters in the OtherLetter category, such as Hangul syllables, count as two
			// columns, so "AB한" measures 4.
			if (char.GetUnicodeCategory(c) == UnicodeCategory.OtherLetter)
			{
				width += 2;
			}
			else
			{
				++width;
			}
		}
		return width;
	}

	public static string GetColonTimeSpanString(this TimeSpan ts)
	{
		// TotalHours lets the hours pass 24: 1 day 2 h 3 min 4 s gives "26:03:04".
		return string.Format("{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
	}

	/// <summary>
	/// 지난 시간을 문자열로 표시한다.
	/// </summary>
	public static string GetPastTimeSpanString(DateTime now, DateTime past)
	{
		// TimeSpan.MinValue as the lower bound means the just-ago branch is never chosen.
		return GetPastTimeSpanString(now, past, TimeSpan.MinValue);
	}

	/// <summary>
	/// 지난 시간을 문자열로 표시한다.
	/// </summary>
	public static string GetPastTimeSpanString(DateTime now, DateTime past, TimeSpan minTime)
	{
		// With the default bound, a negative span, where past is after now, falls under the
		// just-now branch.
		TimeSpan ts = now - past;
		if (ts < minTime)
		{
            // Each branch takes its text from the app string table in the FrontendMenu scene and
            // from the game table otherwise.
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_JustAgo") : GetUIString("Time_JustAgo");
		}
		else if (ts.TotalSeconds <= 60)
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_JustNow") : GetUIString("Time_JustNow");
		}
		else if (ts.TotalMinutes < 1)
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_SecondsAgo", ((int)ts.TotalSeconds).ToString()) : GetUIString("Time_SecondsAgo", ((int)ts.TotalSeconds).ToString());
		}
		else if (ts.TotalHours < 1)
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_MinutesAgo", ((int)ts.TotalMinutes).ToString()) : GetUIString("Time_MinutesAgo", ((int)ts.TotalMinutes).ToString());
		}
		else if (ts.TotalDays < 1)
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_HoursAgo", ((int)ts.TotalHours).ToString()) : GetUIString("Time_HoursAgo", ((int)ts.TotalHours).ToString());
		}
		else if (ts.TotalDays < 7)
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_DaysAgo", ((int)ts.TotalDays).ToString()) : GetUIString("Time_DaysAgo", ((int)ts.TotalDays).ToString());
		}
		else if (ts.TotalDays < 31)
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_WeeksAgo", ((int)(ts.TotalDays / 7)).ToString()) :GetUIString("Time_WeeksAgo", ((int)(ts.TotalDays / 7)).ToString());
		}
		else if (ts.TotalDays < 365)
		{
            // Months count as 31 days and years as 365: 10 days gives 1 week, 40 days gives 1
            // month and 400 days gives 1 year.
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_MonthsAgo", ((int)(ts.TotalDays / 31)).ToString()) : GetUIString("Time_MonthsAgo", ((int)(ts.TotalDays / 31)).ToString());
		}
		else
		{
            return (GameManager.CurrentScene == SceneType.FrontendMenu) ? GetAppUIString("Time_YearsAgo", ((int)(ts.TotalDays / 365)).ToString()) : GetUIString("Time_YearsAgo", ((int)(ts.TotalDays / 365)).ToString());
		}
	}

	/// <summary>
	/// 남은 시간을 문자열로 표시한다.
	/// </summary>
	public static string GetShortTimeSpanString(this TimeSpan ts, bool skipZero = false)
	{
		// Up to 60 s shows total seconds, so exactly 60 s still shows as 60 seconds. Under an hour
		// it shows minutes and seconds, under a day hours and minutes, and otherwise days and
		// hours. skipZero drops a zero second or minute part, and the days case always drops zero
		// hours. For example, 90 min gives 1 hour and 30 minutes.
		if (ts.TotalSeconds <= 60)
		{
			return string.Format("{0}{1}", (int)ts.TotalSeconds, StringUtil.GetUIString("Time_Sec"));
		}
		else if (ts.TotalHours < 1)
		{
			if (skipZero && ts.Seconds == 0)
			{
				return string.Format("{0}{1}", ts.Minutes, StringUtil.GetUIString("Time_Min"));
			}
			else
			{
				return string.Format("{0}{1} {2}{3}", ts.Minutes, StringUtil.GetUIString("Time_Min"), ts.Seconds, StringUtil.GetUIString("Time_Sec"));
			}
		}
		else if (ts.TotalDays < 1)
		{
			if (skipZero && ts.Minutes == 0)
			{
				return string.Format("{0}{1}", ts.Hours, StringUtil.GetUIString("Time_Hour"));
			}
			else
			{
				return string.Format("{0}{1} {2}{3}", ts.Hours, StringUtil.GetUIString("Time_Hour"), ts.Minutes, StringUtil.GetUIString("Time_Min"));
			}
		}
		else
		{
			if (ts.Hours == 0)
			{
				return string.Format("{0}{1}", ts.Days, StringUtil.GetUIString("Time_Day"));
			}
			else
			{
				return string.Format("{0}{1} {2}{3}", ts.Days, StringUtil.GetUIString("Time_Day"), ts.Hours, StringUtil.GetUIString("Time_Hour"));
			}
		}
	}

	// 시간에 Day 를 허용하는 버전.
	public static string GetShortTimeSpanHourString(TimeSpan ts)
	{
		// Days are always shown, even when zero: 5 hours gives 0 days followed by 5 hours.
		if (ts.Hours == 0)
		{
			return string.Format("{0}{1}", ts.Days, StringUtil.GetUIString("Time_Day"));
		}
		else
		{
			return string.Format("{0}{1} {2}{3}", ts.Days, StringUtil.GetUIString("Time_Day"), ts.Hours, StringUtil.GetUIString("Time_Hour"));
		}
	}


	/// <summary>
	/// 남은 시간을 문자열로 표시한다.
	/// </summary>
	public static string GetFullTimeSpanString(this TimeSpan ts)
	{
		// Only nonzero components are written, space-separated and largest first: 1 day and 5
		// minutes gives only the day and minute parts, and a zero span gives 0 seconds.
		StringBuilder sb = new StringBuilder();
		bool hasOtherLetter = false;
		if (ts.Days > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Days, StringUtil.GetUIString("Time_Day"));
			hasOtherLetter = true;
		}
		if (ts.Hours > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Hours, StringUtil.GetUIString("Time_Hour"));
			hasOtherLetter = true;
		}
		if (ts.Minutes > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Minutes, StringUtil.GetUIString("Time_Min"));
			hasOtherLetter = true;
		}
		if (ts.Seconds > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Seconds, StringUtil.GetUIString("Time_Sec"));
		}
		if (sb.Length == 0)
		{
			sb.AppendFormat("{0}{1}", 0, StringUtil.GetUIString("Time_Sec"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// 초 표시 없이 남은 시간을 문자열로 표시한다.
	/// </summary>
	public static string GetFullTimeSpanStringExceptSec(TimeSpan ts)
	{
		StringBuilder sb = new StringBuilder();
		bool hasOtherLetter = false;
		if (ts.Days > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Days, StringUtil.GetUIString("Time_Day"));
			hasOtherLetter = true;
		}
		if (ts.Hours > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Hours, StringUtil.GetUIString("Time_Hour"));
			hasOtherLetter = true;
		}

		if (ts.Minutes > 0)
		{
			if (hasOtherLetter)
			{
				sb.Append(' ');
			}
			sb.AppendFormat("{0}{1}", ts.Minutes, StringUtil.GetUIString("Time_Min"));
			hasOtherLetter = true;
		}

		// Spans under one minute fall through to 0 with the seconds unit, because seconds are
		// never added above.
		if (sb.Length == 0)
		{
			sb.AppendFormat("{0}{1}", 0, StringUtil.GetUIString("Time_Sec"));
		}
		return sb.ToString();
	}

	public static string GetStringFromList(List<string> strings)
	{
		// Joins with commas and no spaces; a null list gives an empty string.
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		if(strings != null)
		{
			for(int i = 0; i < strings.Count; ++i)
			{
				sb.Append(strings[i]);
				if(i < strings.Count - 1)
					sb.Append(",");
			}
		}

		return sb.ToString();
	}

	/// <summary>
	/// Splits on any character in delimiters. A qualifier opens quoted text only at the start or
	/// after a delimiter, and closes it only before a delimiter or the end. Empty fields between
	/// delimiters are skipped, yet the last token is always yielded: a,"b c",d gives a, b c and d,
	/// while "a," gives a and an empty string.
	/// </summary>
	public static IEnumerable<string> ParseText(string line,
			 string delimiters,
			 char textQualifier)
	{
		if (String.IsNullOrEmpty(line))
			yield break;

		//iterate char by char
		char prevChar = '\0';
		char nextChar = '\0';
		char currentChar = '\0';

		bool inString = false;

		var token = new StringBuilder();
		for (int i = 0; i < line.Length; i++)
		{
			currentChar = line[i];
			prevChar = (i > 0) ? line[i - 1] : '\0';
			nextChar = (i + 1 < line.Length) ? line[i + 1] : '\0';
			if (currentChar == textQualifier &&
					(prevChar == '\0' || delimiters.IndexOf(prevChar) != -1) &&
					!inString)
			{
				inString = true;
				continue;
			}
			if (currentChar == textQualifier &&
					(nextChar == '\0' || delimiters.IndexOf(nextChar) != -1) &&
					inString)
			{
				inString = false;
				continue;
			}
			if (delimiters.IndexOf(currentChar) != -1)
			{

				if (!inString && token.Length > 0)
				{
					yield return token.ToString();
					token = token.Remove(0, token.Length);
				}
			}
			else
			{
				token = token.Append(currentChar);
			}
		}
		yield return token.ToString();
		yield break;
	}

	/// <summary>
	/// Converts camel or Pascal case to snake case, splitting before an upper-case letter that
	/// follows a lower-case one and before the last capital of an acronym: MyHTTPServer gives
	/// my_http_server. Non-letters reset the state, so A1B gives a1b.
	/// </summary>
	public static string GetLowerCaseString(string str)
	{
		const int TYPE_NONE = 0;
		const int TYPE_UPPER = 1;
		const int TYPE_LOWER = 2;

		int prevType = TYPE_NONE;
		StringBuilder sb = new StringBuilder();

		for (int index = 0; index < str.Length; ++index)
		{
			char c = str[index];
			int currType = TYPE_NONE;
			if (Char.IsUpper(c))
				currType = TYPE_UPPER;
			else if (Char.IsLower(c))
				currType = TYPE_LOWER;

			if (prevType == TYPE_LOWER)
			{
				if (currType == TYPE_UPPER)
					sb.Append('_');
				sb.Append(Char.ToLower(c));
			}
			else
			{
				bool endWithUpperCaseAcronym = false;
				if (prevType == TYPE_UPPER && currType == TYPE_UPPER && index < str.Length - 1 && !Char.IsUpper(str[index + 1]))
				{
					sb.Append('_');
					sb.Append(Char.ToLower(c));
					endWithUpperCaseAcronym = true;
				}
				if (!endWithUpperCaseAcronym)
				{
					sb.Append(Char.ToLower(c));
				}
			}

			prevType = currType;
		}

		return sb.ToString();
	}

	/// <summary>
	/// hash가 너무 긴경우 짧게 출력하기 위한 함수
	/// </summary>
	public static string GetShortHash(string hash, int substrLen)
	{
		if (string.IsNullOrEmpty(hash))
		{
			return string.Empty;
		}

		// substrLen must not exceed the hash length: "abcdef123456" with 3 gives "abc..456".
		return hash.Substring(0, substrLen) + ".." + hash.Substring(hash.Length - substrLen, substrLen);
	}

	public static string Base64Encoding(string EncodingText, System.Text.Encoding oEncoding = null)
	{
		if (oEncoding == null)
			oEncoding = System.Text.Encoding.UTF8;
		byte[] bEncData = oEncoding.GetBytes(EncodingText);
		return System.Convert.ToBase64String(bEncData);
	}

	/// <summary>
	/// 문자열을 json 포맷으로 escape 처리를 한다.
	/// </summary>
	/// <remarks>
	/// http://www.ietf.org/rfc/rfc4627.txt
	/// 2.5.  Strings
	/// </remarks>
	public static string ToJsonString(string s)
	{
		// A null or empty input gives an empty string, and no surrounding quotes are added in any
		// case.
		if (string.IsNullOrEmpty(s))
		{
			return string.Empty;
		}

		char c = '\0';
		int i;
		int len = s.Length;
		StringBuilder sb = new StringBuilder(len + 4);

		for (i = 0; i < len; i += 1)
		{
			c = s[i];
			switch (c)
			{
				case '\\':
				case '"':
					sb.Append('\\');
					sb.Append(c);
					break;
				// A forward slash is also escaped with a backslash.
				case '/':
					sb.Append('\\');
					sb.Append(c);
					break;
				case '\b':
					sb.Append("\\b");
					break;
				case '\t':
					sb.Append("\\t");
					break;
				case '\n':
					sb.Append("\\n");
					break;
				case '\f':
					sb.Append("\\f");
					break;
				case '\r':
					sb.Append("\\r");
					break;
				default:
					if (c < ' ')
					{
						string t = "000" + ((int)c).ToString("X");
						sb.Append("\\u" + t.Substring(t.Length - 4));
					}
					else
					{
						sb.Append(c);
					}
					break;
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// hex 값으로 이루어진 난수를 생성해서 문자열로 반환하는 함수.
	/// </summary>
	/// <param name="digits">문자열 숫자(8 입력하면 8자리 문자열 반환)</param>
	public static string GetRandomHexNumber(int digits)
	{
		// Each byte gives two lowercase hex digits, and an odd count adds one nibble from an extra
		// byte, so 7 digits use 3 bytes plus one nibble.
		byte[] buffer = new byte[digits / 2];
		random.GetBytes(buffer);
		string result = String.Concat(buffer.Select(x => x.ToString("x2")).ToArray());
		if (digits % 2 == 0)
			return result;
		byte[] extra = new byte[1];
		random.GetBytes(extra);
		return result + (extra[0] & 0x0F).ToString("x");
	}

	public static string GetStringRemainTime(DateTime time, bool isOverCheck)
	{
		StringBuilder sb = new StringBuilder();
		TimeSpan remTime = time - ManagerBase<NetworkManager>.Instance.Now;

		// With isOverCheck, 150 or more whole days remaining gives an empty string.
		if (isOverCheck && remTime.Days >= 150)
			return string.Empty;

		// Days show as "02D 05H". Below a day, units from the largest nonzero one down to seconds
		// are shown, as in "01H 02M 03S", each with two digits.
		if (remTime.Days > 0)
		{
			sb.Append(remTime.Days.ToString("D2"));
			sb.Append("D");

			sb.Append(' ');
			sb.Append(remTime.Hours.ToString("D2"));
			sb.Append("H");
		}
		else if (remTime.Hours > 0)
		{
			sb.Append(remTime.Hours.ToString("D2"));
			sb.Append("H");

			sb.Append(' ');
			sb.Append(remTime.Minutes.ToString("D2"));
			sb.Append("M");

			sb.Append(' ');
			sb.Append(remTime.Seconds.ToString("D2"));
			sb.Append("S");
		}
		else if (remTime.Minutes > 0)
		{
			sb.Append(remTime.Minutes.ToString("D2"));
			sb.Append("M");

			sb.Append(' ');
			sb.Append(remTime.Seconds.ToString("D2"));
			sb.Append("S");
		}
		else
		{
			sb.Append(remTime.Seconds.ToString("D2"));
			sb.Append("S");
		}
			
		return sb.ToString();
	}

	public static string GetDaysInMonth()
	{
		int year = ManagerBase<NetworkManager>.Instance.Now.Year;
		int month = ManagerBase<NetworkManager>.Instance.Now.Month;
		int date = ManagerBase<NetworkManager>.Instance.Now.Day;

		int daysInThisMonth =  DateTime.DaysInMonth(year, month);
		// Days left are counted from the network date: day 20 of a 31-day month gives 11, shown as
		// "11D".
		int daysLeftThisMonth = daysInThisMonth - date;

		if (daysLeftThisMonth >= 7) {

			StringBuilder sb = new StringBuilder ();
			sb.Append (daysLeftThisMonth.ToString ("D2"));
			sb.Append ("D");

			return sb.ToString ();
		} else {
			DateTime dTTomorrow = DateTime.Today;
			// With under a week left, this counts down to midnight at the start of the month's
			// last day, computed from the local DateTime.Today. On the 28th of January, for
			// example, the target is January 31, 00:00.
			DateTime dTSetDate = dTTomorrow.AddDays(1 - dTTomorrow.Day).AddMonths(1).AddDays(-1);
		
			return StringUtil.GetStringRemainTime(dTSetDate, false);
		}
	}
}
