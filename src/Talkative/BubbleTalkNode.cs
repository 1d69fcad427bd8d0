using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A talk in speech bubbles. Speaker is an expression of the speaking NPC id (0: the talk
    /// owner); Timeout is how long a bubble stays, in seconds.
    /// </summary>
    public class BubbleTalkNode : Node
    {
        public string Speaker { get; private set; }
        public float Timeout { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Speaker = Attr(xml, "Speaker", "0");
            Timeout = FloatAttr(xml, "Timeout", 3f);
            base.Read(xml);
        }
    }
}
