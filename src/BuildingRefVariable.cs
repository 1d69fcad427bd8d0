/*
 * Wraps a Shop blueprint row for behaviour tree scripts and exposes its ID. An empty instance made
 * with the public parameterless constructor acts as a factory through the New method.
 */
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树Building变量
/// </summary>
public partial class BuildingRefVariable : BlackboardVariableBase
{
    public BuildingRefVariable() { }

    public BuildingRefVariable(Shop buildingRef) :base(BComplexType.BuildingRef)
    {
        this.buildingRef = buildingRef;
    }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "ID":
                return new IntValue(buildingRef.ID);
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        // New works only on an instance without a row. It looks the row up in the Shop table by
        // the integer parameter and returns a fresh wrapper, leaving this one unchanged.
        if (buildingRef == null && method == "New")
        {
            if (parameters.Length == 1)
            {
                IntValue bid = GetInt(parameters[0]);
                returnVal = new BuildingRefVariable(BlueprintStorage.Instance.Tables.Shop[bid.Value]);
                return MethodResult.Success;
            }
            returnVal = Const.Null;
            return MethodResult.ErrorParam;
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
