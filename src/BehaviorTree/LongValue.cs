/*
 * Wraps an immutable long whose invariant-culture text is what BValue.ConvertTo parses, so large
 * values reach Long conversions digit for digit.
 */
using System.Globalization;

namespace BehaviorTree
{
    public class LongValue : BValue
    {
        public LongValue(long value)
        {
            Value = value;
        }

        public long Value { get; private set; }

        public override int GetTypeID()
        {
            return (int)BaseType.Long;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
