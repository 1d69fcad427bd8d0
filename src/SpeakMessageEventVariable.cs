/*
 * Carries the ID of a spoken message as a behaviour tree value and exposes it through the
 * MessageID property. Every other property and method goes to the base class.
 */
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树SpeakMessageEvent变量
/// </summary>
public partial class SpeakMessageEventVariable : BlackboardVariableBase
{
    private SpeakMessageEventVariable() { }

    public SpeakMessageEventVariable(string messageID) :base(BComplexType.SpeakMessageEvent)
    {
        this.messageID = messageID;
    }

    public override IBValue GetProperty(string property)
    {
        if (property == "MessageID")
        {
            return new StringValue(messageID);
        }
        return base.GetProperty(property);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
