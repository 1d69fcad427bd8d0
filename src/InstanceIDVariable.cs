/*
 * Wraps an InstanceID so behaviour tree scripts can read its identifier type as a string and its
 * numeric ID as a long. The InstanceID property hands the wrapped value back to C# callers.
 */
using System;
using BehaviorTree;

/// <summary>
/// 行为树InstanceID变量
/// </summary>
public partial class InstanceIDVariable : BlackboardVariableBase
{
    private InstanceIDVariable() { }

    public InstanceIDVariable(InstanceID instanceID) : base(BComplexType.InstanceID)
    {
        this.instanceID = instanceID;
    }

    public InstanceID InstanceID { get { return this.instanceID; } }

    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "Type":
                return new StringValue(instanceID.idType.ToString());
            case "ID":
                return new LongValue(instanceID.id);
            default:
                return base.GetProperty(property);
        }
    }
}
