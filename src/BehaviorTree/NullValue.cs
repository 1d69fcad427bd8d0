namespace BehaviorTree
{
    /// <summary>
    /// No value: an unknown variable, a missing property or a failed conversion. It converts to
    /// nothing but itself and reads as an empty string.
    /// </summary>
    public class NullValue : IBValue
    {
        public int GetTypeID()
        {
            return (int)BaseType.Null;
        }

        public IBValue ConvertTo(int typeID)
        {
            return this;
        }

        public IBVariable GetReference()
        {
            return new PrimitiveVariable(this);
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
