/*
 * Wraps immutable text and turns null into an empty string, so ToString and every conversion made
 * from it never see null.
 */
namespace BehaviorTree
{
    public class StringValue : BValue
    {
        public StringValue(string value)
        {
            Value = value ?? string.Empty;
        }

        public string Value { get; private set; }

        public override int GetTypeID()
        {
            return (int)BaseType.String;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
