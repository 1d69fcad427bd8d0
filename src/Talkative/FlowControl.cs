namespace Talkative
{
    /// <summary>
    /// What DialogExecutor.Run stopped on. Talk scripts (started below a Dialog or BubbleTalk
    /// node) give: Return for a Say or Event node (ReturnedNode; the next Run goes on after it),
    /// Stop while a wait holds, Pending for a Choose, Continue, Speak or SpeakAndWait node
    /// (PendingNode) or, with no PendingNode, at the end, and ThrowException on an error.
    /// Trigger and initializer scripts, run to the end at once, give Continue for a returned node,
    /// Wait while a wait holds, Finish at the end or on a pending node, and Return on an error.
    /// context.message tells the error.
    /// </summary>
    public enum FlowControl
    {
        Continue,
        Return,
        Stop,
        Wait,
        Pending,
        Finish,
        ThrowException,
    }
}
