/*
 * Runs one trigger's dialog tree a single executor step per update, then queues the dialog it
 * produces. OnStart clears the Talk blackboard locals and builds a context from the trigger node.
 * OnUpdate advances that context, sends events, and waits across frames. On finish, a tree whose
 * start node is Dialog queues a MainTalkDialog. A BubbleTalk tree queues a BubbleTalkDialog and
 * may start player range tracking on the Talk.
 */
using UnityEngine;

using Talkative;
using BehaviorTree;

/// <summary>
/// 이벤트에 반응해 트리거/대사 표시를 한번만 수행
/// </summary>
public class TriggerDialog : DialogBase
{
    private Talk talk;
    private DialogTriggerStatus triggerStatus;
    private DialogEventStorage triggeredEvents;
    private Talkative.DialogContext context;
    private bool isRunning;

    /// <summary>
    /// The dialog's queue priority comes from the trigger status.
    /// </summary>
    public TriggerDialog(Talk talk, DialogTriggerStatus triggerStatus, DialogEventStorage triggeredEvents)
    {
        this.Priority = triggerStatus.dialogPriority;
        this.talk = talk;
        this.triggerStatus = triggerStatus;
        this.triggeredEvents = triggeredEvents;
    }

    private Talkative.DialogContext CreateContext(Node startNode)
    {
        Talkative.DialogContext context = DialogExecutor.CreateContext(startNode);
        context.Blackboard = talk.Blackboard;

        context.OnLog = OnLogNode;
        context.OnWait = OnWaitNode;
        context.OnWaitForCharacterState = OnWaitForCharacterStateNode;

        return context;
    }

    public override void OnStart()
    {
        // All contexts share the Talk's blackboard, so locals from a previous run are cleared
        // first.
        talk.Blackboard.ClearLocals();

        this.context = CreateContext(triggerStatus.triggerNode);
        this.isRunning = true;
    }

    public override void OnStop()
    {
    }

    public override bool OnMessage(EventBase msg)
    {
        return false;
    }

    /// <summary>
    /// On success the current context is swapped for one starting at the referenced node. Any empty
    /// or unresolved reference returns false and leaves the context unchanged.
    /// </summary>
    bool ContinueToRefID(string refID)
    {
        if (string.IsNullOrEmpty(refID))
        {
            return false;
        }

        refID = context.Blackboard.GetStringFromExpr(refID);
        if (string.IsNullOrEmpty(refID))
        {
            return false;
        }
        
        Node contNode = talk.FindNode(context.StartNode, refID);
        if (contNode == null)
        {
            return false;
        }

        context = CreateContext(contNode);

        return true;
    }

    public override void OnUpdate()
    {
        // Once the dialog has quit or finished, further updates do nothing.
        if (!isRunning)
        {
            return;
        }

        // Only one executor run happens per update. An EventNode result sends its event, and the
        // next update resumes the same context.
        FlowControl flowCtrl = DialogExecutor.Run(context);
        switch (flowCtrl)
        {
            case FlowControl.Return:
                QCon.LogError("[" + talk.name + "] DialogException @" + context.GetCurrentNodeState().node + ": " + context.message);
                isRunning = false;
                Quit();
                break;

            case FlowControl.Continue:
                if (context.ReturnedNode is EventNode)
                {
                    OnEventNode(context, context.ReturnedNode as EventNode);
                }
                else
                {
                    isRunning = false;
                    Quit();
                }
                break;

            // A waiting context is kept as is and run again on the next update, so a Wait node is
            // re-tested every frame until its callback returns true.
            case FlowControl.Wait:
                break;

            case FlowControl.Finish:
                {
                    if (context.PendingNode != null)
                    {
                        if (context.PendingNode.Name == "Continue")
                        {
                            isRunning = ContinueToRefID((context.PendingNode as ContinueNode).RefID);
                        }
                    }

                    isRunning = false;
                    Quit();

                    // The start node checked here belongs to the final context, which is the
                    // continuation node when ContinueToRefID succeeded. A start node with any
                    // other name queues nothing.
                    if (context.StartNode.Name == "Dialog")
                    {
                        ManagerBase<DialogManager>.Instance.Enqueue(new MainTalkDialog(talk, triggerStatus, context.Blackboard.Clone(), context));
                    }
                    else if (context.StartNode.Name == "BubbleTalk")
                    {
                        // Tracking is started only when the trigger listens for AVATAR_ENTER. It
                        // records this trigger on the Talk, and Talk.HasChance then skips that
                        // trigger until DiscardInRange clears it.
                        if ((triggerStatus.EventBitMask & EventBits.AVATAR_ENTER) == EventBits.AVATAR_ENTER)
                        {
                            talk.TrackPlayerInRange(triggerStatus);
                        }
                        // A bubble always speaks from this Talk's own object, and it receives a
                        // cloned blackboard rather than the shared one.
                        ManagerBase<DialogManager>.Instance.Enqueue(new BubbleTalkDialog(talk, talk.GetComponent<PhysicalObject>(),
                                                                                triggerStatus, context.Blackboard.Clone(), context));
                    }
                }
                break;
        }
    }

    bool OnLogNode(DialogContext context, LogNode node)
    {
        return true;
    }

    bool OnWaitNode(DialogContext context, WaitNode node)
    {
        IBVariable targetExpr = null;
        IBVariable eventExpr = null;
        EventBase evt = null;
        // This passes true where Talk.HasChance passes false. On a match, the event and target are
        // bound and the matched event is removed from the shared storage.
        bool ret = DialogTriggerChecker.TestWaitCondition(triggeredEvents, node.EventBitMask, triggerStatus, talk,
                                                          ref evt, true, ref eventExpr, ref targetExpr);
        if (ret)
        {
            context.Blackboard.SetVar(E_VAR_SCOPE.REF, "Trigger", new TriggerVariable(triggerStatus));
            context.Blackboard.SetVar("Event", eventExpr);
            context.Blackboard.SetVar("Target", targetExpr);
            triggeredEvents.RemoveEvent(node.EventBitMask, evt);
        }
        return ret;
    }

    bool OnWaitForCharacterStateNode(DialogContext context, WaitForCharacterStateNode node)
    {
        PlayerCharacter pc = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // This checks only the current player character. It matches when the state's ToString text
        // equals the node's State string.
        if (pc.GetCurrentCharacterState().ToString() == node.State)
        {
            return true;
        }
        return false;
    }
    
    void OnEventNode(DialogContext context, EventNode node)
    {
        DialogManager.RequestEvent(node.ID, node.Actor, node.Param, context.Blackboard, talk, triggerStatus);
    }
}
