/*
 * Drives a full dialog through the UI dialog state and the shared "Dialog Widget". OnStart enters
 * the first unnamed SeqNode under a DialogNode, records the speaker and switches the UI state.
 * OnUpdate passes the context to DialogExecutor.Run, shows Say text and Choose options, and
 * follows Continue nodes. Next and option-click widget events resume it or end it. isRunning
 * pauses execution while the player reads or chooses, and isFinal marks that the tree has ended so
 * the next Next press quits. Jumping to a BubbleTalkNode hands control to a new BubbleTalkDialog
 * and ends this one.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorTree;
using Talkative;

public class MainTalkDialog : DialogBase
{
    Talk                    talk;
    /// <summary>
    /// Stays 0 unless the start DialogNode has a Speaker expression.
    /// </summary>
    int                     speakerRefID;
    DialogTriggerStatus     triggerStatus;
    Blackboard              blackboard;
    DialogContext           context;
    bool                    isRunning;
    /// <summary>
    /// Set only when the context pauses with no pending node; after that, Next quits instead of
    /// resuming.
    /// </summary>
    bool                    isFinal;

    public MainTalkDialog(Talk talk, DialogTriggerStatus triggerStatus, Blackboard blackboard, DialogContext context)
    {
        Priority                = triggerStatus.dialogPriority;
        this.talk               = talk;
        this.triggerStatus      = triggerStatus;
        this.blackboard         = blackboard;
        // this.blackboard must already be set, because SetNodeHandler copies it into the context.
        this.context            = SetNodeHandler(context);
    }

    DialogContext SetNodeHandler(DialogContext context)
    {
        // Clears handlers from any previous owner so callbacks from this context only reach this
        // dialog.
        context.ResetNodeHandlers();

        context.Blackboard          = blackboard;
        context.OnLog               = OnLogNode;
        context.OnWait              = OnWaitNode;
        context.OnWaitForCharacterState = OnWaitForCharacterStateNode;
        context.OnWaitForSignal     = OnWaitForSignalNode;

        return context;
    }

    public override void OnStart()
    {
        if (context.StartNode is DialogNode)
        {
            DialogNode node = context.StartNode as DialogNode;
            if (node != null && node.Speaker != null)
            {
                // The Speaker expression is evaluated on the blackboard to get the NPC reference
                // ID used for the UI and the NPC lookup below.
                speakerRefID = context.Blackboard.GetIntFromExpr(node.Speaker).Value;
            }

            foreach (Node n in context.StartNode.Children)
            {
                SeqNode seqNode = n as SeqNode;
                if (seqNode == null)
                {
                    continue;
                }

                // The first SeqNode with an empty ID becomes the entry context and SeqNodes with
                // an ID are skipped. If none exists, the DialogNode context is kept.
                if (string.IsNullOrEmpty(seqNode.ID))
                {
                    context = SetNodeHandler(DialogExecutor.CreateContext(seqNode));
                    break;
                }
            }
        }

        NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(speakerRefID);
        // Falls back to the talk's own identity when no NPC matches speakerRefID.
        Identity identity = (npc == null) ? talk.identity : npc.identity;

        ManagerBase<UIManager>.Instance.ChangeState(new UIStateDialog(talk, identity, speakerRefID));

        isRunning               = true;
    }

    public override void OnStop()
    {
        talk.LastTalkTime = Time.time;

        // Restores the basic UI only if the dialog state is still current, so a state set by
        // someone else meanwhile is left alone.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Dialog)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
    }

    public override bool OnMessage(EventBase msg)
    {
        if (msg.GetType() != typeof(WidgetEvent))
        {
            return false;
        }

        switch ((E_WIDGET_EVENT)msg.MsgType)
        {
        case E_WIDGET_EVENT.NPC_DIALOG_NEXT:
            // After the tree has ended, Next quits. Otherwise it resumes only when the context is
            // not pending; during a pending Choose, Next is consumed and nothing resumes.
            if (isFinal)
            {
                Quit();
            }
            else if (context.FlowControl != FlowControl.Pending)
            {
                isRunning = true;
            }
            return true;

        case E_WIDGET_EVENT.NPC_DIALOG_CHOOSE_OPTION_CLICKED:
            // Parameter 0 is the option's original index in the ChooseNode lists, as passed to
            // SetChooseMode. A false result ends the dialog.
            isRunning = ContinueAfterChoose((int)msg.GetParam(0));
            if (!isRunning)
            {
                Quit();
            }

            return true;

        default:
            break;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when refID is non-empty both as written and after evaluation, and FindNode
    /// locates the node. A BubbleTalkNode target opens a BubbleTalkDialog on the talk's
    /// PhysicalObject and returns false, which makes the caller quit this dialog.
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

        Node node = talk.FindNode(context.StartNode, refID);
        if (node == null)
        {
            return false;
        }

        context = SetNodeHandler(DialogExecutor.CreateContext(node));

        if (node is BubbleTalkNode)
        {
            ManagerBase<DialogManager>.Instance.Open(new BubbleTalkDialog(talk, talk.GetComponent<PhysicalObject>(), triggerStatus, context.Blackboard, context));
            return false;
        }

        return true;
    }

    bool ContinueAfterChoose(int index)
    {
        ChooseNode chooseNode       = (ChooseNode)context.PendingNode;
        if (chooseNode == null)
        {
            return false;
        }

        // EventIDs, Params and RefIDs are parallel lists indexed by the chosen option. The event
        // is requested before any jump.
        string eventID              = chooseNode.EventIDs[index];
        if (!string.IsNullOrEmpty(eventID))
        {
            DialogManager.RequestEvent(eventID, string.Empty, chooseNode.Params[index],
                                       context.Blackboard, talk, triggerStatus);
        }

        string refID                = chooseNode.RefIDs[index];
        // A null RefID ends the dialog here; an empty one ends it through ContinueToRefID.
        if (refID == null)
        {
            return false;
        }

        return ContinueToRefID(refID);
    }

    public override void OnUpdate()
    {
        if (!isRunning)
        {
            return;
        }

        switch (DialogExecutor.Run(context))
        {
            case FlowControl.ThrowException:
                QCon.LogError("[" + talk.name + "] DialogException @" + context.GetCurrentNodeState().node + ": " + context.message);
                Quit();
                break;
            case FlowControl.Return:
                // Say text is shown and execution pauses until the player presses Next.
                if (context.ReturnedNode is SayNode)
                {
                    OnSayNode(context, context.ReturnedNode as SayNode);
                    isRunning = false;
                }
                else if (context.ReturnedNode is EventNode)
                {
                    // An event keeps isRunning set, so execution continues on the next update.
                    OnEventNode(context, context.ReturnedNode as EventNode);
                }
                else
                {
                    isRunning = false;
                }
                break;
            case FlowControl.Stop:
                break;
            case FlowControl.Pending:
                if (context.PendingNode == null)
                {
                    // Marks the tree as finished; Quit is called below in the same update.
                    isRunning = false;
                    isFinal = true;
                }
                else
                {
                    if (context.PendingNode.Name == "Choose")
                    {
                        ChooseNode chooseNode       = (ChooseNode)context.PendingNode;

                        List<string> labels         = new List<string>();
                        List<int> indices           = new List<int>();

                        // An option is listed when its DisableIfs entry is empty or evaluates to
                        // false. A non-boolean expression is logged and the option is hidden. For
                        // example, DisableIfs ["", "flag"] with flag true gives labels for option
                        // 0 only and indices [0].
                        for (int i = 0, n = chooseNode.Labels.Count; i < n; i++)
                        {
                            if (!string.IsNullOrEmpty(chooseNode.DisableIfs[i]))
                            {
                                BoolValue value     = context.Blackboard.GetBoolFromExpr(chooseNode.DisableIfs[i]);
                                if (value != null)
                                {
                                    if (!value.Value)
                                    {
                                        labels.Add(context.Blackboard.GetStringFromExpr(chooseNode.Labels[i]));
                                        indices.Add(i);
                                    }
                                }
                                else
                                {
                                    QCon.LogError("Expr cannot be casted to bool type: Expr=" + chooseNode.DisableIfs[i]);
                                }
                            }
                            else
                            {
                                labels.Add(context.Blackboard.GetStringFromExpr(chooseNode.Labels[i]));
                                indices.Add(i);
                            }
                        }

                        DialogWidget widget         = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
                        // The indices list lets the widget report the original option index even
                        // after shuffling or filtering.
                        widget.SetChooseMode(labels, indices, chooseNode.Shuffle);

                        // The prompt is looked up in the localization table but, unlike Say text,
                        // is not evaluated on the blackboard.
                        string text                 = chooseNode.Text;
                        QuavaRix.Blueprint.L10N.Dialog data
                                                    = BlueprintStorage.Instance.Tables.L10N.Dialog[chooseNode.Text];
                        if (data != null)
                        {
                            text = data.Text01;
                        }
                        widget.SetText(text);

                        // Breaking here skips the Quit below; the dialog waits for
                        // NPC_DIALOG_CHOOSE_OPTION_CLICKED.
                        isRunning = false;
                        break;
                    }
                    else if (context.PendingNode.Name == "Continue")
                    {
                        // A Continue that cannot be followed returns false and quits below.
                        // Pending nodes with other names keep isRunning set and are run again next
                        // update.
                        isRunning = ContinueToRefID((context.PendingNode as ContinueNode).RefID);
                    }
                }
                if (!isRunning)
                {
                    Quit();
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
        QCon.LogError("[Dialog] Not available");
        return true;
    }

    bool OnWaitForCharacterStateNode(DialogContext context, WaitForCharacterStateNode node)
    {
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // The wait passes only when the player's current state name exactly equals node.State.
        if (player.GetCurrentCharacterState().ToString() == node.State)
        {
            return true;
        }
        return false;
    }

    bool OnWaitForSignalNode(DialogContext context, WaitForSignalNode node)
    {
        return ManagerBase<DialogManager>.Instance.TestForSignal();
    }

    void OnEventNode(DialogContext context, EventNode node)
    {
        DialogManager.RequestEvent(
            node.ID, node.Actor, node.Param, context.Blackboard, talk, triggerStatus);
    }

    void OnSayNode(DialogContext context, SayNode node)
    {
        Blackboard blackboard       = context.Blackboard;

        string text                 = node.Text;
        QuavaRix.Blueprint.L10N.Dialog data
                                    = BlueprintStorage.Instance.Tables.L10N.Dialog[node.Text];
        if (data != null)
        {
            text = data.Text01;
        }
        text                        = blackboard.GetStringFromExpr(text);

        DialogWidget widget         = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
        // The widget is reset to its empty view before the new text is set.
        widget.SetEmptyView();
        widget.SetText(text);
    }
}
