namespace Talkative
{
    /// <summary>
    /// Steps run once when a talk loads its dialog resources.
    /// </summary>
    public class InitializerNode : Node
    {
    }
}
