/*
 * Wraps an immutable int whose invariant-culture text is what BValue.ConvertTo parses when it
 * turns the value into another primitive type.
 */
using System.Globalization;

namespace BehaviorTree
{
    public class IntValue : BValue
    {
        public IntValue(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public override int GetTypeID()
        {
            return (int)BaseType.Int;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
