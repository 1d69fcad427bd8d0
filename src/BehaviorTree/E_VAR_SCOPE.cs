namespace BehaviorTree
{
    /// <summary>
    /// Where a blackboard variable lives. LOCAL variables are dropped by ClearLocals; REF variables
    /// (references to game objects set by the runner) and STATIC ones stay until Clear.
    /// Lookup order is LOCAL, REF, STATIC.
    /// </summary>
    public enum E_VAR_SCOPE
    {
        LOCAL = 0,
        REF = 1,
        STATIC = 2,
    }
}
