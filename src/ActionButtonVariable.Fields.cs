/// <summary>
/// The state of ActionButtonVariable that its other half reads.
/// </summary>
public partial class ActionButtonVariable
{
    private ActionButtonID buttonID;
}
