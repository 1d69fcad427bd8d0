namespace BehaviorTree
{
    /// <summary>
    /// What a blackboard stores under a name: it gives its value and answers property reads and
    /// method calls of expressions.
    /// </summary>
    public interface IBVariable
    {
        IBValue GetValue();
        IBValue GetProperty(string property);
        MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters);
    }
}
