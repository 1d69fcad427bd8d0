/*
 * A Perception-typed blackboard variable with no properties or methods of its own; every method
 * call goes to the base class.
 */
using BehaviorTree;
using UnityEngine;
public class PerceptionVariable : BlackboardVariableBase
{
    public PerceptionVariable(Talk talk) : base(BehaviorTree.BComplexType.Perception)
    {
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
