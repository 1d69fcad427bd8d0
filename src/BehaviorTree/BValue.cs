/*
 * Converts primitive values between types by printing the value as text and parsing that text with
 * the invariant culture, so the result never depends on the machine's locale. ConvertTo returns
 * the same instance when the target is its own type or Object. It returns the shared Const.True or
 * Const.False for Bool, a new IntValue, LongValue, FloatValue or StringValue for the others, and
 * Const.Null when the text fits no target. GetReference wraps the value so that property and
 * method steps can be applied to it.
 */
using System.Globalization;

namespace BehaviorTree
{
    /// <summary>
    /// Base of the primitive values: conversion between them goes through their text, so "12",
    /// 12, 12L and 12.0 convert into each other, and "true"/"false" or a number into a bool.
    /// </summary>
    public abstract class BValue : IBValue
    {
        public abstract int GetTypeID();

        public IBVariable GetReference()
        {
            // A new wrapper is made on every call; VariableExprParser.Evaluate calls this once for
            // each step it walks.
            return new PrimitiveVariable(this);
        }

        public IBValue ConvertTo(int typeID)
        {
            // An Object target asks for no conversion, so the value passes through with its own
            // type.
            if (typeID == GetTypeID() || typeID == (int)BaseType.Object)
            {
                return this;
            }
            string text = ToString();
            double number;
            // The text is parsed once here because Bool, Int, Long and Float all fall back on it;
            // NumberStyles.Float accepts a sign, a decimal point and an exponent, so "1e3" reads
            // as 1000.
            bool isNumber = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            switch ((BaseType)typeID)
            {
                case BaseType.Bool:
                    bool flag;
                    // bool.TryParse ignores case and runs before the number check. "True" gives
                    // Const.True, "0" gives Const.False, and "2.5" gives Const.True.
                    if (bool.TryParse(text, out flag))
                    {
                        return flag ? Const.True : Const.False;
                    }
                    if (isNumber)
                    {
                        return number != 0 ? Const.True : Const.False;
                    }
                    break;
                case BaseType.Int:
                    // The range check comes before the cast. "3000000000" fails it and the method
                    // returns Const.Null, while "12.7" passes and the cast truncates it to 12.
                    if (isNumber && number >= int.MinValue && number <= int.MaxValue)
                    {
                        return new IntValue((int)number);
                    }
                    break;
                case BaseType.Long:
                    long longValue;
                    // The exact integer parse runs before the double path, so a long above 2^53
                    // keeps every digit instead of being rounded through double.
                    if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue))
                    {
                        return new LongValue(longValue);
                    }
                    if (isNumber && number >= long.MinValue && number <= long.MaxValue)
                    {
                        return new LongValue((long)number);
                    }
                    break;
                case BaseType.Float:
                    if (isNumber)
                    {
                        return new FloatValue((float)number);
                    }
                    break;
                case BaseType.String:
                    return new StringValue(text);
            }
            // Reached for text that fits no target, such as "abc" to Int, and for any type ID the
            // switch does not list.
            return Const.Null;
        }
    }
}
