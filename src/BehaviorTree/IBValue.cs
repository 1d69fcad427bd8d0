namespace BehaviorTree
{
    /// <summary>
    /// A value that scripts read: a primitive (bool, int, long, float, string, null) or a variable
    /// object that is its own value.
    /// </summary>
    public interface IBValue
    {
        int GetTypeID();
        /// <summary>
        /// Gives the value as the given type code (BaseType or BComplexType), or Const.Null when it
        /// cannot be converted.
        /// </summary>
        IBValue ConvertTo(int typeID);
        IBVariable GetReference();
    }
}
