using System.Collections.Generic;
using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A question (Text) with options, one Option element each: Label, DisableIf (a bool
    /// expression that hides the option), EventID and Param (an event fired when chosen) and
    /// RefID (where the talk goes on; none ends it). Shuffle shows the options in random order.
    /// </summary>
    public class ChooseNode : Node
    {
        public string Text { get; private set; }
        public bool Shuffle { get; private set; }
        public List<string> Labels { get; private set; }
        public List<string> DisableIfs { get; private set; }
        public List<string> EventIDs { get; private set; }
        public List<string> Params { get; private set; }
        public List<string> RefIDs { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Text = Attr(xml, "Text", string.Empty);
            Shuffle = BoolAttr(xml, "Shuffle");
            Labels = new List<string>();
            DisableIfs = new List<string>();
            EventIDs = new List<string>();
            Params = new List<string>();
            RefIDs = new List<string>();
            foreach (XMLReader.Node option in xml.children)
            {
                Labels.Add(Attr(option, "Label", string.Empty));
                DisableIfs.Add(Attr(option, "DisableIf", string.Empty));
                EventIDs.Add(Attr(option, "EventID", string.Empty));
                Params.Add(Attr(option, "Param", string.Empty));
                RefIDs.Add(Attr(option, "RefID"));
            }
        }
    }
}
