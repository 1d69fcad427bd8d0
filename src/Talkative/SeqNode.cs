namespace Talkative
{
    /// <summary>
    /// Steps run in order. A Dialog starts at its first Seq without an ID; those with an ID are
    /// jump targets.
    /// </summary>
    public class SeqNode : Node
    {
    }
}
