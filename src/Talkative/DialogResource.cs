/*
 * Parses one dialog XML string into a node tree, then sorts the Trigger and Initializer nodes
 * directly under the root into their own lists.
 */
using System.Collections.Generic;
using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// One dialog file: its root node, with the Trigger and Initializer nodes at its top level.
    /// </summary>
    public class DialogResource
    {
        public Node Root { get; private set; }
        public List<TriggerNode> Triggers { get; private set; }
        public List<InitializerNode> Initializers { get; private set; }

        public DialogResource(string xml)
        {
            XMLReader reader = new XMLReader();
            reader.Parse(xml);
            // The root has no parent, and Node.Create builds its whole subtree in this one call.
            Root = Node.Create(reader.GetRootNode(), null);
            Triggers = new List<TriggerNode>();
            Initializers = new List<InitializerNode>();
            // Only direct children of the root are checked, so a Trigger nested inside a Dialog or
            // Seq is not listed.
            foreach (Node node in Root.Children)
            {
                if (node is TriggerNode)
                {
                    Triggers.Add((TriggerNode)node);
                }
                else if (node is InitializerNode)
                {
                    Initializers.Add((InitializerNode)node);
                }
            }
        }
    }
}
