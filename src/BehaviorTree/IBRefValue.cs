namespace BehaviorTree
{
    /// <summary>
    /// A value that refers to a variable object rather than holding a primitive.
    /// </summary>
    public interface IBRefValue
    {
        IBVariable GetReference();
    }
}
