/*
 * Wraps an action button ID as a read-only behaviour tree value. The ButtonID property exposes it,
 * and every other property and method goes to the base class.
 */
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树ActionButton变量
/// </summary>
public partial class ActionButtonVariable : BlackboardVariableBase
{
    private ActionButtonVariable() { }

    public ActionButtonVariable(ActionButtonID buttonID, UIContextActionButton uiContext) :base(BComplexType.ActionButton)
    {
        this.buttonID = buttonID;
    }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "ButtonID":
                // The ID is handed out as its ToString text, so tree scripts compare it as a
                // string rather than a number.
                return new StringValue(buttonID.ToString());
            default:
                return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
