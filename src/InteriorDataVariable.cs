/*
 * Gives behaviour tree scripts an InteriorData-typed variable that can be built from either
 * interior record type. It defines no properties of its own and accepts a CheckPartyGuests call.
 */
using BehaviorTree;


/// <summary>
/// 行为树InteriorData变量
/// </summary>
public class InteriorDataVariable : BlackboardVariableBase
{
    private InteriorDataVariable() { }

    public InteriorDataVariable(InteriorData data) : base(BComplexType.InteriorData) 
    {
    }

    public InteriorDataVariable(HouseInteriorData data) : base(BComplexType.InteriorData)
    {
    }

    public override IBValue GetProperty(string property)
    {
        return base.GetProperty(property);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "CheckPartyGuests")
        {
            // Any parameter count other than exactly one is rejected with ErrorParam.
            if (parameters.Length == 1)
            {
                return MethodResult.Success;
            }
            else
            {
                return MethodResult.ErrorParam;
            }
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
