using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A bubble line that the player may answer by touching it; the talk then goes on at RefID.
    /// </summary>
    public class SpeakAndWaitNode : Node
    {
        public string Text { get; private set; }
        public string RefID { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Text = Attr(xml, "Text", string.Empty);
            RefID = Attr(xml, "RefID");
        }
    }
}
