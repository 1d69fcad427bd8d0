namespace BehaviorTree
{
    /// <summary>
    /// Shared values. Bool results are always True or False, so callers compare them by reference.
    /// </summary>
    public static class Const
    {
        public static readonly NullValue Null = new NullValue();
        public static readonly BoolValue True = new BoolValue(true);
        public static readonly BoolValue False = new BoolValue(false);
        public static readonly IntValue Zero = new IntValue(0);
        public static readonly StringValue EmptyString = new StringValue(string.Empty);
    }
}
