using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A bubble line over the speaker; ends the bubble talk script.
    /// </summary>
    public class SpeakNode : Node
    {
        public string Text { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Text = Attr(xml, "Text", string.Empty);
        }
    }
}
