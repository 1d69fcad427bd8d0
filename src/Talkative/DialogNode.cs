using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A full-screen talk. Speaker is an expression of the speaking NPC id (0: the talk owner);
    /// AutoHide (seconds) and TouchHide apply when it is shown as a modeless panel.
    /// </summary>
    public class DialogNode : Node
    {
        public string Speaker { get; private set; }
        public float AutoHide { get; private set; }
        public bool TouchHide { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Speaker = Attr(xml, "Speaker", "0");
            AutoHide = FloatAttr(xml, "AutoHide", 0f);
            TouchHide = BoolAttr(xml, "TouchHide");
            base.Read(xml);
        }
    }
}
