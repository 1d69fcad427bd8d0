using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A script started by an event: its Wait node says which, the steps after it react (usually
    /// a Continue to a Dialog or BubbleTalk). Priority and EventPriority order competing
    /// triggers; Count (-1: no limit), Period (seconds between runs) and Ratio (percent chance)
    /// limit how often it runs.
    /// </summary>
    public class TriggerNode : Node
    {
        public WaitNode WaitNode { get; private set; }
        public int Priority { get; private set; }
        public int EventPriority { get; private set; }
        public int Count { get; private set; }
        public float Period { get; private set; }
        public int Ratio { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Priority = IntAttr(xml, "Priority", 0);
            EventPriority = IntAttr(xml, "EventPriority", 0);
            Count = IntAttr(xml, "Count", -1);
            Period = FloatAttr(xml, "Period", 0f);
            Ratio = IntAttr(xml, "Ratio", 100);
            base.Read(xml);
            WaitNode = Children.Find(child => child is WaitNode) as WaitNode;
        }
    }
}
