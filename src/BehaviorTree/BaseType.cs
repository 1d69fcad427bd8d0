namespace BehaviorTree
{
    /// <summary>
    /// Type codes of the primitive values. Complex variable types (BComplexType) start at 9.
    /// </summary>
    public enum BaseType
    {
        Null = 0,
        Bool = 1,
        Int = 2,
        Long = 3,
        Float = 4,
        String = 5,
        Object = 6,
    }
}
