namespace Talkative
{
    /// <summary>
    /// Holds until the OnWaitForSignal handler reports the dialog signal.
    /// </summary>
    public class WaitForSignalNode : Node
    {
    }
}
