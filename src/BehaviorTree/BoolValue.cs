namespace BehaviorTree
{
    /// <summary>
    /// A bool. Scripts get the shared Const.True and Const.False, so results can be compared by
    /// reference.
    /// </summary>
    public class BoolValue : BValue
    {
        public BoolValue(bool value)
        {
            Value = value;
        }

        public bool Value { get; private set; }

        public override int GetTypeID()
        {
            return (int)BaseType.Bool;
        }

        public override string ToString()
        {
            return Value ? "true" : "false";
        }
    }
}
