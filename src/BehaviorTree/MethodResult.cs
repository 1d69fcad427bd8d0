namespace BehaviorTree
{
    /// <summary>
    /// Outcome of a script method call. The spellings used by different variables share values.
    /// </summary>
    public enum MethodResult
    {
        OK = 0,
        Success = OK,
        Successful = OK,
        ParamMiss = 1,
        ErrorParam = ParamMiss,
        ParametersMismatch = ParamMiss,
        Undefined = 2,
    }
}
