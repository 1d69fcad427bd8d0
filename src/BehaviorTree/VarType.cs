namespace BehaviorTree
{
    /// <summary>
    /// The type codes a variable expression can be resolved to; same numbers as BaseType.
    /// </summary>
    public enum VarType
    {
        Null = BaseType.Null,
        Bool = BaseType.Bool,
        Int = BaseType.Int,
        Long = BaseType.Long,
        Float = BaseType.Float,
        String = BaseType.String,
        Object = BaseType.Object,
    }
}
