using System;
using System.Collections.Generic;
using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// One run of a script from StartNode: where it is, its blackboard, what the last Run stopped
    /// on, and the handlers that decide the waits (a handler returning false holds the script; a
    /// missing one lets it pass).
    /// </summary>
    public class DialogContext
    {
        /// <summary>
        /// A holder node being run and the index of its next step.
        /// </summary>
        public class NodeState
        {
            public Node node;
            public List<Node> steps;
            public int index;
        }

        public Node StartNode { get; private set; }
        public Blackboard Blackboard { get; set; }
        public FlowControl FlowControl { get; set; }
        public Node PendingNode { get; set; }
        public Node ReturnedNode { get; set; }
        public string message;

        public Func<DialogContext, LogNode, bool> OnLog;
        public Func<DialogContext, WaitNode, bool> OnWait;
        public Func<DialogContext, WaitForCharacterStateNode, bool> OnWaitForCharacterState;
        public Func<DialogContext, WaitForSignalNode, bool> OnWaitForSignal;

        /// <summary>
        /// Trigger and initializer scripts report in their own FlowControl codes.
        /// </summary>
        internal bool IsSystemScript { get; private set; }

        internal Stack<NodeState> States { get; private set; }

        private NodeState current;

        public DialogContext(Node startNode)
        {
            StartNode = startNode;
            Blackboard = new Blackboard();
            IsSystemScript = startNode is TriggerNode || startNode is InitializerNode;
            // A step node started on directly is run as a script of that one step.
            List<Node> steps = DialogExecutor.IsStep(startNode) ? new List<Node> { startNode } : startNode.Children;
            current = new NodeState { node = startNode, steps = steps };
            States = new Stack<NodeState>();
            States.Push(current);
        }

        /// <summary>
        /// The holder node and step where the script stopped last.
        /// </summary>
        public NodeState GetCurrentNodeState()
        {
            if (States.Count > 0)
            {
                current = States.Peek();
            }
            return current;
        }

        public void ResetNodeHandlers()
        {
            OnLog = null;
            OnWait = null;
            OnWaitForCharacterState = null;
            OnWaitForSignal = null;
        }
    }
}
