/*
 * Runs one trigger's dialog tree synchronously and hands the result to the dialog queue. OnStart
 * builds a context from the trigger node on the Talk's shared blackboard. OnUpdate then runs the
 * executor in a loop until the tree ends. Wait, log and character-state nodes are answered through
 * callbacks set in CreateContext. When the tree finishes, the start node of the final context
 * decides whether a ModelessTalkDialog or a BubbleTalkDialog is enqueued, and that dialog gets a
 * cloned blackboard.
 */
using UnityEngine;

using Talkative;
using BehaviorTree;

/// <summary>
/// 이벤트에 반응해 트리거/대사 표시를 한번만 수행
/// </summary>
public class SysTriggerDialog : DialogBase
{
    private Talk talk;
    private DialogTriggerStatus triggerStatus;
    private DialogEventStorage triggeredEvents;
    private Talkative.DialogContext context;
    /// <summary>
    /// Controls the loop in OnUpdate. The Wait case returns without clearing it, so the next
    /// OnUpdate runs the same context again.
    /// </summary>
    private bool isRunning;

    /// <summary>
    /// The dialog's queue priority is copied from the trigger status when the dialog is built.
    /// </summary>
    public SysTriggerDialog(Talk talk, DialogTriggerStatus triggerStatus, DialogEventStorage triggeredEvents)
    {
        this.Priority = triggerStatus.dialogPriority;
        this.talk = talk;
        this.triggerStatus = triggerStatus;
        this.triggeredEvents = triggeredEvents;
    }

    /// <summary>
    /// Every context, including a continuation, writes into the Talk's own blackboard rather than a
    /// private one. Variables set here are therefore visible to later runs of the same Talk.
    /// </summary>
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
        // Locals are cleared before the first context is created, so values left over from an
        // earlier trigger run on this Talk do not leak into this one.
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
    /// Returns false on an empty reference, an expression that evaluates to empty, or a node that
    /// cannot be found. On success it replaces the current context with one started at the target
    /// node.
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

        // A reference starting with "#" is searched under the nearest Trigger, Dialog or
        // BubbleTalk ancestor of the start node. Any other reference is searched across all of the
        // Talk's resources in order.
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
        // The whole tree runs within a single update. A Continue on an EventNode sends the event
        // and loops straight back into the executor.
        while (isRunning)
        {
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

                // Yielding is not supported here. The method returns with isRunning still true, so
                // the same context is retried on the next update.
                case FlowControl.Wait:
                    QCon.LogError("[Dialog] Not allowed Yield return: " + context.PendingNode);
                    return;

                case FlowControl.Finish:
                    {
                        // After a successful ContinueToRefID, the context has been replaced, so
                        // the StartNode checks below see the continuation node.
                        if (context.PendingNode != null)
                        {
                            if (context.PendingNode.Name == "Continue")
                            {
                                isRunning = ContinueToRefID((context.PendingNode as ContinueNode).RefID);
                            }
                        }

                        isRunning = false;
                        Quit();

                        if (context.StartNode.Name == "Dialog")
                        {
                            DialogNode dialogNode = context.StartNode as DialogNode;
                            int speaker = context.Blackboard.GetIntFromExpr(dialogNode.Speaker).Value;
                            ManagerBase<DialogManager>.Instance.Enqueue(new ModelessTalkDialog(talk, speaker, triggerStatus, context.Blackboard.Clone(), context, dialogNode.AutoHide, dialogNode.TouchHide));
                        }
                        else
                        {
                            // Any start node not named "Dialog" is treated as a BubbleTalkNode.
                            BubbleTalkNode bubbleTalkNode = context.StartNode as BubbleTalkNode;
                            int speaker = context.Blackboard.GetIntFromExpr(bubbleTalkNode.Speaker).Value;
                            PhysicalObject actor = null;
                            // A speaker value of 0 means this Talk's own object. Any other value
                            // is looked up as an NPC id. For example, speaker 12 resolves to
                            // NPCManager.GetNPC(12).
                            if (speaker == 0)
                            {
                                actor = talk.GetComponent<PhysicalObject>();
                            }
                            else
                            {
                                actor = ManagerBase<NPCManager>.Instance.GetNPC(speaker);
                            }
                            ManagerBase<DialogManager>.Instance.Enqueue(new BubbleTalkDialog(talk, actor, triggerStatus, context.Blackboard.Clone(), context));
                        }
                    }
                    break;
            }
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
        // On success, this binds Trigger, Event and Target on the blackboard and removes the
        // matched event from the storage shared with the caller.
        bool ret = DialogTriggerChecker.TestWaitCondition(triggeredEvents, node.EventBitMask, triggerStatus, talk,
                                                          ref evt, true, ref eventExpr, ref targetExpr);
        if (ret)
        {
            context.Blackboard.SetVar(E_VAR_SCOPE.REF, "Trigger", new TriggerVariable(triggerStatus));
            context.Blackboard.SetVar("Event", eventExpr);
            context.Blackboard.SetVar("Target", targetExpr);
            triggeredEvents.RemoveEvent(node.EventBitMask, evt);
        }
        else
        {
            QCon.LogWarning("False!");
        }
        return ret;
    }

    bool OnWaitForCharacterStateNode(DialogContext context, WaitForCharacterStateNode node)
    {
        PlayerCharacter pc = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // The state's ToString text must equal the node's State string exactly.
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
