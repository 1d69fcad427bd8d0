/*
 * Exposes a dialog trigger's status to the blackboard, reading TriggeredCount from the status
 * object each time the property is queried.
 */
using BehaviorTree;

public partial class TriggerVariable : BlackboardVariableBase
{
    private TriggerVariable() : base()
    {
    }

    public TriggerVariable(DialogTriggerStatus triggerStatus) : base(BComplexType.Trigger)
    {
        this.triggerStatus = triggerStatus;
    }

    public override IBValue GetProperty(string property)
    {
        switch(property)
        {
            case "TriggeredCount":
                return new IntValue(triggerStatus.TriggeredCount);
            default:
                return base.GetProperty(property);
        }
    }
}
