using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A note for the log, passed to the OnLog handler of the context.
    /// </summary>
    public class LogNode : Node
    {
        public string Text { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Text = Attr(xml, "Text", string.Empty);
        }
    }
}
