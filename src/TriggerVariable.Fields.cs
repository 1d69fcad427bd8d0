/// <summary>
/// The state of TriggerVariable that its other half reads.
/// </summary>
public partial class TriggerVariable
{
    private DialogTriggerStatus triggerStatus;
}
