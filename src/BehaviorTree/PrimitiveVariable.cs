namespace BehaviorTree
{
    /// <summary>
    /// Holds a primitive value under a blackboard name. It has no properties or methods.
    /// </summary>
    public class PrimitiveVariable : IBVariable
    {
        private IBValue value;

        public PrimitiveVariable(IBValue value)
        {
            this.value = value ?? Const.Null;
        }

        public IBValue GetValue()
        {
            return value;
        }

        public IBValue GetProperty(string property)
        {
            return Const.Null;
        }

        public MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
        {
            returnVal = Const.Null;
            return MethodResult.Undefined;
        }
    }
}
