/*
 * Wraps an immutable float whose text uses the invariant culture, so BValue.ConvertTo, which
 * parses that text, reads 1.5 as "1.5" on every locale.
 */
using System.Globalization;

namespace BehaviorTree
{
    public class FloatValue : BValue
    {
        public FloatValue(float value)
        {
            Value = value;
        }

        public float Value { get; private set; }

        public override int GetTypeID()
        {
            return (int)BaseType.Float;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
