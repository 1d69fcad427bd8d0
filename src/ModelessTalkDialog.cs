/*
 * Runs a dialog in the shared "Dialog Widget" without switching the UI state, and can auto-hide
 * after autoHide seconds. The constructor enters the first unnamed SeqNode of a DialogNode start
 * node, or else keeps the given context. OnUpdate passes the context to DialogExecutor.Run, shows
 * Say text and Choose options, and follows Continue nodes; Next and option-click widget events
 * resume it. Jumps go through CreateContext, which sets or clears a "Speaker" variable on the
 * shared blackboard, and Say text is resolved with VariableExprParser. hideOnStop decides whether
 * OnStop hides the widget and sends NPC_SYS_DIALOG_CLOSE. It starts as touchHide and is forced on
 * by auto-hide.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorTree;
using Talkative;

public class ModelessTalkDialog : DialogBase
{
    Talk                    talk;
    int                     speakerRefID;
    /// <summary>
    /// Seconds after OnStart before the dialog quits by itself; 0 or less disables the timer.
    /// </summary>
    float                   autoHide;
    bool                    touchHide;
    /// <summary>
    /// Copied from touchHide in OnStart and set to true by auto-hide; read only in OnStop.
    /// </summary>
    bool                    hideOnStop;
    DialogTriggerStatus     triggerStatus;
    Blackboard              blackboard;
    DialogContext           context;
    bool                    isRunning;
    /// <summary>
    /// Set whenever OnUpdate stops running; after that, Next quits instead of resuming.
    /// </summary>
    bool                    isFinal;
    /// <summary>
    /// Time of OnStart, the reference point for autoHide.
    /// </summary>
    float                   startTime;

    public ModelessTalkDialog(Talk talk, int speakerRefID, DialogTriggerStatus triggerStatus, Blackboard blackboard, DialogContext context, float autoHide, bool touchHide)
    {
        Priority                = triggerStatus.dialogPriority;
        this.talk               = talk;
        this.speakerRefID       = speakerRefID;
        this.autoHide           = autoHide;
        this.touchHide          = touchHide;
        this.triggerStatus      = triggerStatus;
        this.blackboard         = blackboard;
        // Left null so the check below can tell whether an entry SeqNode was found.
        this.context            = null;

        if (context.StartNode is DialogNode)
        {
            foreach (Node n in context.StartNode.Children)
            {
                SeqNode seqNode = n as SeqNode;
                if (seqNode == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(seqNode.ID))
                {
                    // Uses DialogExecutor.CreateContext directly, so the "Speaker" variable is not
                    // touched for the entry context.
                    this.context = SetNodeHandler(DialogExecutor.CreateContext(seqNode));
                    break;
                }
            }
        }

        if (this.context == null)
        {
            // Fallback when the start node is not a DialogNode or has no unnamed SeqNode: the
            // given context is rebound to this dialog and used as is.
            this.context = SetNodeHandler(context);
        }
    }

    /// <summary>
    /// Builds a rebound context for a jump target. Because SetNodeHandler installs the shared
    /// blackboard, the "Speaker" change made here persists for every later context. The variable is
    /// set from the NPC found by speakerRefID, or removed when GetNPC returns null.
    /// </summary>
    DialogContext CreateContext(Node startNode)
    {
        DialogContext context = SetNodeHandler(DialogExecutor.CreateContext(startNode));

        NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(speakerRefID);
        if (npc != null)
        {
            context.Blackboard.SetVar("Speaker", new CharacterVariable(npc.identity, npc));
        }
        else
        {
            context.Blackboard.UnsetVar("Speaker");
        }

        return context;
    }

    DialogContext SetNodeHandler(DialogContext context)
    {
        context.ResetNodeHandlers();

        context.Blackboard          = blackboard;
        context.OnLog               = OnLogNode;
        context.OnWait              = OnWaitNode;
        context.OnWaitForCharacterState = OnWaitForCharacterStateNode;
        context.OnWaitForSignal     = OnWaitForSignalNode;

        return context;
    }

    public override WidgetBase GetWidget()
    {
        // Exposes the shared dialog widget.
        return ManagerBase<WidgetManager>.Instance.GetWidget<WidgetBase>("Dialog Widget");
    }

    public override void OnStart()
    {
        // The widget is told the speaker ID and the talk identity before the frame style is
        // applied.
        DialogWidget widget         = ManagerBase<WidgetManager>.Instance.ShowWidget("Dialog Widget") as DialogWidget;
        widget.speakerRefID         = speakerRefID;
        widget.talker               = talk.identity;
        isRunning                   = true;
        startTime                   = Time.time;

        // Reset on every start, so a modeless dialog that is not touch-hidden leaves the widget
        // visible after it stops.
        hideOnStop                  = touchHide;

        widget.SetFrameStyleOnGui();
    }

    public override void OnStop()
    {
        talk.LastTalkTime = Time.time;

        // Hides the widget and broadcasts the close event only when touch-hide or auto-hide asked
        // for it.
        if (hideOnStop)
        {
            ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
            ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_SYS_DIALOG_CLOSE, talk);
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
            // After the tree has ended, Next quits. During a pending node such as Choose, Next is
            // consumed without resuming.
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
            // Parameter 0 is the original option index; a false result ends the dialog.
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
    /// Applies the same emptiness and FindNode checks as the other dialogs, but builds the new
    /// context through CreateContext so it carries the "Speaker" variable.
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

        // The context is built before the BubbleTalkNode check, so the bubble dialog also gets the
        // "Speaker" variable.
        context = CreateContext(node);

        if (node is BubbleTalkNode)
        {
            PhysicalObject speaker = null;
            // A speakerRefID of 0 uses the talk's own PhysicalObject; otherwise the NPC with that
            // ID is the speaker. The method then returns false so the caller quits this dialog.
            if (speakerRefID == 0)
            {
                speaker = talk.GetComponent<PhysicalObject>();
            }
            else
            {
                speaker = ManagerBase<NPCManager>.Instance.GetNPC(speakerRefID);
            }

            ManagerBase<DialogManager>.Instance.Open(new BubbleTalkDialog(talk, speaker, triggerStatus, context.Blackboard, context));
            return false;
        }

        return true;
    }

    bool ContinueAfterChoose(int index)
    {
        ChooseNode chooseNode       = (ChooseNode)context.PendingNode;

        // EventIDs, Params and RefIDs are parallel lists indexed by the clicked option; the event
        // is requested before the jump.
        string eventID              = chooseNode.EventIDs[index];
        if (!string.IsNullOrEmpty(eventID))
        {
            DialogManager.RequestEvent(eventID, string.Empty, chooseNode.Params[index],
                                       context.Blackboard, talk, triggerStatus);
        }

        string refID                = chooseNode.RefIDs[index];
        // A null RefID ends the dialog; an empty one ends it through ContinueToRefID.
        if (refID == null)
        {
            return false;
        }

        return ContinueToRefID(refID);
    }

    public override void OnUpdate()
    {
        // Checked before the isRunning guard, so the timer fires even while the dialog waits for
        // input. For example, autoHide 5 and startTime 10 quit at Time.time 15. Zeroing autoHide
        // makes this fire once, and forcing hideOnStop makes OnStop hide the widget.
        if (autoHide > 0f && (Time.time - startTime) >= autoHide)
        {
            autoHide                = 0f;
            hideOnStop              = true;
            Quit();
        }

        if (!isRunning)
        {
            return;
        }

        switch (DialogExecutor.Run(context))
        {
            case FlowControl.ThrowException:
                QCon.LogError("[" + talk.name + "] DialogException @" + context.GetCurrentNodeState().node + ": " + context.message);
                isRunning = false;
                Quit();
                break;
            case FlowControl.Return:
                if (context.ReturnedNode is SayNode)
                {
                    OnSayNode(context, context.ReturnedNode as SayNode);
                    // Say text pauses execution until Next.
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
                // An empty pending node ends the tree; isFinal is set and Quit called below.
                if (context.PendingNode == null)
                {
                    isRunning = false;
                }
                else
                {
                    if (context.PendingNode.Name == "Choose")
                    {
                        ChooseNode chooseNode       = (ChooseNode)context.PendingNode;

                        DialogWidget widget         = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");

                        // The prompt is localized but not evaluated, and it is set before the
                        // options are built.
                        string text                 = chooseNode.Text;
                        QuavaRix.Blueprint.L10N.Dialog data
                                                    = BlueprintStorage.Instance.Tables.L10N.Dialog[text];
                        if (data != null)
                        {
                            text = data.Text01;
                        }
                        widget.SetText(text);

                        List<string> labels         = new List<string>();
                        List<int> indices           = new List<int>();

                        // An option is listed when its DisableIfs entry is empty or evaluates to
                        // false. A non-boolean expression is logged and the option is hidden.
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

                        // Original indices travel with the labels so a click reports the
                        // ChooseNode index even after filtering or shuffling.
                        widget.SetChooseMode(labels, indices, chooseNode.Shuffle);

                        // Breaking here skips the Quit below until an option is clicked.
                        isRunning = false;
                        break;
                    }
                    else if (context.PendingNode.Name == "Continue")
                    {
                        // A Continue that cannot be followed, or one that hands off to a bubble,
                        // ends this dialog below. Pending nodes with other names keep isRunning
                        // set and are run again next update.
                        isRunning = ContinueToRefID((context.PendingNode as ContinueNode).RefID);
                    }
                }
                if (!isRunning)
                {
                    // isFinal is set on every stop reached here, including a failed or handed-off
                    // Continue, not only at the tree's end.
                    isFinal = true;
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
        QCon.LogError("Implement here!");
        return true;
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

        // The localized text is parsed as a variable expression, its references are resolved
        // against the blackboard, and the result is read as a String value to produce the
        // displayed line.
        VariableExprParser parser  = new VariableExprParser();
        parser.Parse(text, true);
        parser.ResolveVariableRef(blackboard, text);
        IBValue value                   = parser.GetResolvedValue((int)VarType.String);
        text                            = value.ToString();

        DialogWidget widget             = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
        // Text is shown only if the shared widget exists.
        if (widget != null)
        {
            widget.SetEmptyView();
            widget.SetText(text);
        }
    }
}
