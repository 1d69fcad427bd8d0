using System.Collections.Generic;
using System.Globalization;
using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// An element of a dialog script. Nodes of other kinds than the step nodes (Say, Choose, Wait,
    /// ...) hold steps run in order: Seq, Dialog, BubbleTalk, Trigger, Initializer and the root.
    /// Such a holder with an ID runs only when jumped to by its ID (RefID); without one it runs in
    /// turn with its siblings.
    /// </summary>
    public class Node
    {
        public string Name { get; private set; }
        public string ID { get; private set; }
        public Node Parent { get; private set; }
        public List<Node> Children { get; private set; }

        public Node()
        {
            Children = new List<Node>();
        }

        /// <summary>
        /// Builds the node of an element, with its subtree.
        /// </summary>
        public static Node Create(XMLReader.Node xml, Node parent)
        {
            Node node;
            switch (xml.name)
            {
                case "Say": node = new SayNode(); break;
                case "Speak": node = new SpeakNode(); break;
                case "SpeakAndWait": node = new SpeakAndWaitNode(); break;
                case "Choose": node = new ChooseNode(); break;
                case "Continue": node = new ContinueNode(); break;
                case "Event": node = new EventNode(); break;
                case "Log": node = new LogNode(); break;
                case "Wait": node = new WaitNode(); break;
                case "WaitForSignal": node = new WaitForSignalNode(); break;
                case "WaitForCharacterState": node = new WaitForCharacterStateNode(); break;
                case "Seq": node = new SeqNode(); break;
                case "Dialog": node = new DialogNode(); break;
                case "BubbleTalk": node = new BubbleTalkNode(); break;
                case "Trigger": node = new TriggerNode(); break;
                case "Initializer": node = new InitializerNode(); break;
                default: node = new Node(); break;
            }
            node.Name = xml.name;
            node.ID = Attr(xml, "ID");
            node.Parent = parent;
            node.Read(xml);
            return node;
        }

        /// <summary>
        /// Reads the attributes of the element; by default its child elements become child nodes.
        /// </summary>
        protected virtual void Read(XMLReader.Node xml)
        {
            foreach (XMLReader.Node child in xml.children)
            {
                Children.Add(Create(child, this));
            }
        }

        protected static string Attr(XMLReader.Node xml, string key, string fallback = null)
        {
            string value;
            return xml.TryGetAttribute(key, out value) ? value : fallback;
        }

        protected static int IntAttr(XMLReader.Node xml, string key, int fallback)
        {
            int value;
            return int.TryParse(Attr(xml, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        protected static float FloatAttr(XMLReader.Node xml, string key, float fallback)
        {
            float value;
            return float.TryParse(Attr(xml, key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        protected static bool BoolAttr(XMLReader.Node xml, string key)
        {
            return string.Equals(Attr(xml, key), "true", System.StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(ID) ? Name : Name + "(" + ID + ")";
        }
    }
}
