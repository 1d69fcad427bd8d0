/*
 * Loads XML text through XmlDocument and copies the document element into Node objects. Each Node
 * holds the element name, its attributes by name, and its child elements in document order; text,
 * comments and other non-element nodes are dropped. GetRootNode returns null until a Parse
 * succeeds. Malformed text makes LoadXml throw before root is assigned, so the previous tree stays
 * in place.
 */
using System.Collections.Generic;
using System.Xml;

namespace BehaviorTree
{
    /// <summary>
    /// Reads an XML text into a plain tree of elements with their attributes.
    /// </summary>
    public class XMLReader
    {
        public class Node
        {
            public string name;
            public Dictionary<string, string> attributes = new Dictionary<string, string>();
            public List<Node> children = new List<Node>();

            public bool TryGetAttribute(string key, out string value)
            {
                // Returns false and sets value to null when the attribute is absent.
                return attributes.TryGetValue(key, out value);
            }
        }

        private Node root;

        public void Parse(string text)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(text);
            root = Read(document.DocumentElement);
        }

        public Node GetRootNode()
        {
            return root;
        }

        static Node Read(XmlElement element)
        {
            Node node = new Node { name = element.Name };
            foreach (XmlAttribute attribute in element.Attributes)
            {
                // XML forbids repeated attribute names on an element, so the indexer never
                // overwrites here.
                node.attributes[attribute.Name] = attribute.Value;
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                {
                    node.children.Add(Read((XmlElement)child));
                }
            }
            return node;
        }
    }
}
