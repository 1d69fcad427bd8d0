/*
 * Exposes the current state of an agent's running execution to behaviour tree scripts: its group
 * ID, its state ID and its frame count. Each value is read fresh through agentData.currentExec at
 * the moment of the lookup, so it follows state changes without rebuilding the variable.
 */
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树AgentState变量
/// </summary>
public partial class AgentStateVariable : BlackboardVariableBase
{
    private AgentStateVariable() { }

    public AgentStateVariable(AgentData agentData) :base(BComplexType.AgentState)
    {
        this.agentData = agentData;
    }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "GroupID":
                string gid = agentData.currentExec.currentState.GroupID;
                // A null or empty group ID yields the shared Const.EmptyString value rather than a
                // new StringValue, so scripts see one consistent empty result.
                if (string.IsNullOrEmpty(gid))
                {
                    return Const.EmptyString;
                }
                return new StringValue(gid);
            case "ID":
                return new StringValue(agentData.currentExec.currentState.ID);
            case "FrameCount":
                return new IntValue(agentData.currentExec.frameCount);
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
