namespace BehaviorTree
{
    /// <summary>
    /// The BaseType codes as int constants, for ConvertTo calls without a cast.
    /// </summary>
    public static class BValueType
    {
        public const int String = (int)BaseType.String;
    }
}
