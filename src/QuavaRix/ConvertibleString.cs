/*
 * Wraps one string and implements IConvertible over it. Numeric, character and date members return
 * zero or the default value for an empty string; otherwise they call that type's Parse without the
 * provider argument. ToType splits the text on commas and fills a known QuavaRix structure field
 * by field, and throws FormatException for any other target type. ToBoolean and ToString compare
 * or return the text without parsing.
 */
using System;

namespace QuavaRix
{
	/// <summary>
	/// 변환 가능한 문자열.
	/// </summary>
	public class ConvertibleString : IConvertible
	{
		/// <summary>
		/// Set once by the constructor; the members that check Length throw on a null source.
		/// </summary>
		string sourceStr;
		
		public ConvertibleString(string source)
		{
			sourceStr = source;
		}

		#region IConvertible implementation

		public TypeCode GetTypeCode ()
		{
			return TypeCode.Object;
		}
		
		bool IConvertible.ToBoolean (IFormatProvider provider)
		{
			// Only exact "1" or lowercase "true" give true; "True", "0", "" and anything else give
			// false.
			return sourceStr == "1" || sourceStr == "true";
		}
		
		private double GetDoubleValue()
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Double.Parse(sourceStr);
		}
		
		byte IConvertible.ToByte (IFormatProvider provider)
		{
			// Byte.Parse rejects text outside 0–255; "300" throws OverflowException.
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Byte.Parse(sourceStr);
		}
		
		char IConvertible.ToChar (IFormatProvider provider)
		{
			// Char.Parse needs exactly one character; "ab" throws FormatException.
			if (sourceStr.Length == 0)
				return '\0';
			else
				return System.Char.Parse(sourceStr);
			
		}
		
		DateTime IConvertible.ToDateTime (IFormatProvider provider)
		{
			// Empty text gives DateTime.MinValue; other text is parsed with the current culture.
			if (sourceStr.Length == 0)
				return new DateTime();
			else
				return System.DateTime.Parse(sourceStr);
		}
		
		decimal IConvertible.ToDecimal (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Decimal.Parse(sourceStr);
		}
		
		double IConvertible.ToDouble (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Double.Parse(sourceStr);
		}
		
		short IConvertible.ToInt16 (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Int16.Parse(sourceStr);
		}
		
		int IConvertible.ToInt32 (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return int.Parse(sourceStr);
		}
		
		long IConvertible.ToInt64 (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Int64.Parse(sourceStr);
		}
		
		sbyte IConvertible.ToSByte (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.SByte.Parse(sourceStr);
		}
		
		float IConvertible.ToSingle (IFormatProvider provider)
		{
			// Unlike the Vector2f and Vector3f branches of ToType, this uses the current culture,
			// so "1.5" can fail where ',' is the decimal separator.
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.Single.Parse(sourceStr);
		}
		
		string IConvertible.ToString (IFormatProvider provider)
		{
			return sourceStr;
		}
		
		object IConvertible.ToType (Type conversionType, IFormatProvider provider)
		{
			// UnitySerializer 남발 방어 위해 임시 조치. 게임내에서 정책이 확정되면 아래와 같은 변환이 제거되어야 함
			if( conversionType == typeof(GrPos) )
			{
				// Missing parts leave fields at their default and extra parts are ignored: "3"
				// gives X = 3 and Y unset. An empty source splits into one empty part, so
				// short.Parse throws FormatException.
				string[] strArr = sourceStr.Split(',');
				GrPos gridPos = new GrPos();
				if (strArr.Length > 0)
					gridPos.X = short.Parse(strArr[0]);
				if (strArr.Length > 1)
					gridPos.Y = short.Parse(strArr[1]);
				return gridPos;
			}
			else if( conversionType == typeof(GrPos3) )
			{
				// Example: "1,2" gives X = 1, Y = 2, and Z stays at its default.
				string[] strArr = sourceStr.Split(',');
				GrPos3 gridPos3 = new GrPos3();
				if (strArr.Length > 0)
					gridPos3.X = short.Parse(strArr[0]);
				if (strArr.Length > 1)
					gridPos3.Y = short.Parse(strArr[1]);
				if (strArr.Length > 2)
					gridPos3.Z = short.Parse(strArr[2]);
				return gridPos3;
			}
			else if( conversionType == typeof(GrSize) )
			{
				string[] strArr = sourceStr.Split(',');
				GrSize gridSize = new GrSize();
				if (strArr.Length > 0)
					gridSize.Width = short.Parse(strArr[0]);
				if (strArr.Length > 1)
					gridSize.Height = short.Parse(strArr[1]);
				return gridSize;
			}
			else if( conversionType == typeof(GrRect) )
			{
				// Parts are read in the order X, Y, Width, Height, e.g. "0,0,4,2".
				string[] strArr = sourceStr.Split(',');
				GrRect gridRect = new GrRect();
				if (strArr.Length > 0)
					gridRect.X = short.Parse(strArr[0]);
				if (strArr.Length > 1)
					gridRect.Y = short.Parse(strArr[1]);
				if (strArr.Length > 2)
					gridRect.Width = short.Parse(strArr[2]);
				if (strArr.Length > 3)
					gridRect.Height = short.Parse(strArr[3]);
				return gridRect;
			}
			else if( conversionType == typeof(QuavaRix.Vector2f) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.Vector2f vector = new QuavaRix.Vector2f();
				if (strArr.Length > 0)
					vector.X = float.Parse(strArr[0], System.Globalization.CultureInfo.InvariantCulture);
				if (strArr.Length > 1)
					vector.Y = float.Parse(strArr[1], System.Globalization.CultureInfo.InvariantCulture);
				return vector;
			}
			else if( conversionType == typeof(QuavaRix.Vector3f) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.Vector3f vector = new QuavaRix.Vector3f();
				if (strArr.Length > 0)
					vector.X = float.Parse(strArr[0], System.Globalization.CultureInfo.InvariantCulture);
				if (strArr.Length > 1)
					vector.Y = float.Parse(strArr[1], System.Globalization.CultureInfo.InvariantCulture);
				if (strArr.Length > 2)
					vector.Z = float.Parse(strArr[2], System.Globalization.CultureInfo.InvariantCulture);
				return vector;
			}
			else if( conversionType == typeof(QuavaRix.Vector2) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.Vector2 vector = new QuavaRix.Vector2();
				if (strArr.Length > 0)
					vector.X = Int32.Parse(strArr[0]);
				if (strArr.Length > 1)
					vector.Y = Int32.Parse(strArr[1]);
				return vector;
			}
			else if( conversionType == typeof(QuavaRix.Vector3) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.Vector3 vector = new QuavaRix.Vector3();
				if (strArr.Length > 0)
					vector.X = Int32.Parse(strArr[0]);
				if (strArr.Length > 1)
					vector.Y = Int32.Parse(strArr[1]);
				if (strArr.Length > 2)
					vector.Z = Int32.Parse(strArr[2]);
				return vector;
			}
			else if( conversionType == typeof(QuavaRix.Color) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.Color color = new QuavaRix.Color();
				if (strArr.Length > 0)
					color.R = Int16.Parse(strArr[0]);
				if (strArr.Length > 1)
					color.G = Int16.Parse(strArr[1]);
				if (strArr.Length > 2)
					color.B = Int16.Parse(strArr[2]);
				if (strArr.Length > 3)
					color.A = Int16.Parse(strArr[3]);
				return color;
			}
			else if( conversionType == typeof(QuavaRix.MaterialItem) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.MaterialItem item = new QuavaRix.MaterialItem();
				if (strArr.Length > 0)
					item.ItemRef = Int32.Parse(strArr[0]);
				if (strArr.Length > 1)
					item.Count = Int16.Parse(strArr[1]);
				return item;
			}
			else if( conversionType == typeof(QuavaRix.RewardItem) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.RewardItem item = new QuavaRix.RewardItem();
				if (strArr.Length > 0)
					item.ItemRef = Int32.Parse(strArr[0]);
				if (strArr.Length > 1)
					item.Count = Int16.Parse(strArr[1]);
				return item;
			}
			else if( conversionType == typeof(QuavaRix.Blueprint.BingoLineRewardDecl) )
			{
				string[] strArr = sourceStr.Split(',');
				QuavaRix.Blueprint.BingoLineRewardDecl item = new QuavaRix.Blueprint.BingoLineRewardDecl();
				if (strArr.Length > 0)
					item.RewardType = (QuavaRix.Blueprint.BingoLineRewardType)System.Enum.Parse(typeof(QuavaRix.Blueprint.BingoLineRewardType), strArr[0]);
				if (strArr.Length > 1)
					item.CountOrID = Int32.Parse(strArr[1]);
				return item;
			}

			// Reached for every type not matched above, including built-in types passed to ToType
			// directly.
			throw new FormatException("Cannot convert \"" + sourceStr + "\" to " + conversionType.ToString() + " type.");
		}
		
		ushort IConvertible.ToUInt16 (IFormatProvider provider)
		{
			// Unsigned parses throw OverflowException for negative text such as "-1".
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.UInt16.Parse(sourceStr);
		}
		
		uint IConvertible.ToUInt32 (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.UInt32.Parse(sourceStr);
		}
		
		ulong IConvertible.ToUInt64 (IFormatProvider provider)
		{
			if (sourceStr.Length == 0)
				return 0;
			else
				return System.UInt64.Parse(sourceStr);
		}
		
		#endregion
	}
}
