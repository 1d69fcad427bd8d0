/// <summary>
/// The state of InstanceIDVariable that its other half reads.
/// </summary>
public partial class InstanceIDVariable
{
    private InstanceID instanceID;
}
