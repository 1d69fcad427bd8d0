/*
 * Steps through a dialog tree held as a stack of node states on a DialogContext, running nodes
 * until one needs the caller. Run clears the previous call's outputs, calls Step, and turns any
 * exception into a message plus a flow result. Step walks the stack and calls the context's
 * handlers for log and wait nodes. It hands out say and event nodes one per call, and ends the
 * script at a choose, continue, speak or speak-and-wait node. System scripts map each outcome to a
 * different FlowControl value than other scripts do. FindNode relies on IsStep to locate named
 * holder nodes.
 */
using System;
using System.Collections.Generic;

namespace Talkative
{
    /// <summary>
    /// Runs dialog scripts step by step; see FlowControl for what Run reports.
    /// </summary>
    public static class DialogExecutor
    {
        public static DialogContext CreateContext(Node startNode)
        {
            return new DialogContext(startNode);
        }

        /// <summary>
        /// Runs from where the context stopped until a step needs the caller.
        /// </summary>
        public static FlowControl Run(DialogContext context)
        {
            // Cleared first so that a result from an earlier call cannot be read as this call's
            // result.
            context.ReturnedNode = null;
            context.PendingNode = null;
            context.message = null;
            bool system = context.IsSystemScript;
            try
            {
                context.FlowControl = Step(context, system);
            }
            catch (Exception e)
            {
                context.message = e.Message;
                // A failure in a system script is reported as Return with the message set, never
                // as ThrowException.
                context.FlowControl = system ? FlowControl.Return : FlowControl.ThrowException;
            }
            return context.FlowControl;
        }

        static FlowControl Step(DialogContext context, bool system)
        {
            // Returned when a handler declines a node. The index is not advanced, so the next Run
            // calls that handler on the same node again.
            FlowControl holding = system ? FlowControl.Wait : FlowControl.Stop;
            Stack<DialogContext.NodeState> states = context.States;
            while (states.Count > 0)
            {
                DialogContext.NodeState state = context.GetCurrentNodeState();
                // A holder whose steps are used up is popped, and its parent resumes. For example,
                // steps [Log, Say] at index 2 are popped, and with the stack then empty, Step ends
                // with Pending and no PendingNode.
                if (state.index >= state.steps.Count)
                {
                    states.Pop();
                    continue;
                }
                Node node = state.steps[state.index];
                switch (node)
                {
                    case LogNode log:
                        // A handler that returns true, or a missing handler, lets the node pass on
                        // to the index increment after the switch.
                        if (!Pass(context.OnLog, context, log)) return holding;
                        break;
                    case WaitNode wait:
                        if (!Pass(context.OnWait, context, wait)) return holding;
                        break;
                    case WaitForCharacterStateNode waitState:
                        if (!Pass(context.OnWaitForCharacterState, context, waitState)) return holding;
                        break;
                    case WaitForSignalNode waitSignal:
                        if (!Pass(context.OnWaitForSignal, context, waitSignal)) return holding;
                        break;
                    case SayNode _:
                    case EventNode _:
                        // Advanced before returning, so the next Run resumes after this node
                        // instead of handing it out again.
                        state.index++;
                        context.ReturnedNode = node;
                        return system ? FlowControl.Continue : FlowControl.Return;
                    case ChooseNode _:
                    case ContinueNode _:
                    case SpeakNode _:
                    case SpeakAndWaitNode _:
                        // The script ends here; the caller goes on from the pending node.
                        states.Clear();
                        context.PendingNode = node;
                        return system ? FlowControl.Finish : FlowControl.Pending;
                    default:
                        // Advanced here, and the continue skips the increment below, so the node
                        // is not counted twice.
                        state.index++;
                        // A holder with no ID is entered inline by pushing its children, while a
                        // holder with an ID is passed over without running its contents.
                        if (string.IsNullOrEmpty(node.ID))
                        {
                            states.Push(new DialogContext.NodeState { node = node, steps = node.Children });
                        }
                        continue;
                }
                state.index++;
            }
            // The stack ran out without reaching a terminating node. The outcome matches the
            // terminating case, but PendingNode stays null.
            return system ? FlowControl.Finish : FlowControl.Pending;
        }

        static bool Pass<T>(Func<DialogContext, T, bool> handler, DialogContext context, T node)
        {
            // A missing handler counts as passing, so log and wait nodes then run straight
            // through.
            return handler == null || handler(context, node);
        }

        /// <summary>
        /// Step nodes are run by the executor; all other nodes hold steps.
        /// </summary>
        public static bool IsStep(Node node)
        {
            // Must list the same step types that the switch in Step handles, because a type
            // missing here would be taken for a holder by FindNode.
            return node is LogNode || node is WaitNode || node is WaitForCharacterStateNode || node is WaitForSignalNode
                || node is SayNode || node is EventNode || node is ChooseNode || node is ContinueNode
                || node is SpeakNode || node is SpeakAndWaitNode;
        }

        /// <summary>
        /// The holder node with that ID in the subtree of root (root included); null when none.
        /// </summary>
        public static Node FindNode(Node root, string refID)
        {
            if (root == null)
            {
                return null;
            }
            // A step node with a matching ID is not returned, but its children are still searched.
            // A null refID matches a holder whose ID is null.
            if (root.ID == refID && !IsStep(root))
            {
                return root;
            }
            // The search is depth-first in child order, so when IDs repeat, the first match found
            // in that order wins.
            foreach (Node child in root.Children)
            {
                Node found = FindNode(child, refID);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
