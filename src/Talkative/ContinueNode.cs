using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// Ends the script and jumps to the holder node with the ID RefID (an expression; "#ID" looks
    /// only inside the current Dialog, BubbleTalk or Trigger).
    /// </summary>
    public class ContinueNode : Node
    {
        public string RefID { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            RefID = Attr(xml, "RefID");
        }
    }
}
