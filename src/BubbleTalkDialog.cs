/*
 * Runs a bubble-talk node tree and shows its lines as speech bubbles over a speaker. While
 * isRunning is set, each OnUpdate passes the context to DialogExecutor.Run. When the context
 * pauses on a Speak or SpeakAndWait node, the text is resolved through the blackboard and the
 * localization table and handed to a bubble widget whose hide callback quits the dialog. OnStop
 * then stamps the talk time and destroys the bubble. Every context this class uses goes through
 * SetNodeHandler first, so it runs with this instance's handlers and shared blackboard.
 */
using UnityEngine;
using BehaviorTree;
using Talkative;

public class BubbleTalkDialog : DialogBase
{
    Talk                    talk;
    PhysicalObject          speaker;
    DialogTriggerStatus     triggerStatus;
    Blackboard              blackboard;
    DialogContext           context;
    /// <summary>
    /// Gates OnUpdate: nothing is run while false, which is how the dialog pauses while a bubble is
    /// showing.
    /// </summary>
    bool                    isRunning;
    /// <summary>
    /// Set when a SpeakAndWait node's RefID leads to a node; it decides whether the bubble's
    /// collider is enabled.
    /// </summary>
    bool                    isWaitingSpeak;

    /// <summary>
    /// Bubble returned by SayBubble; OnStop destroys it if one was created.
    /// </summary>
    GameObject              widgetObject;

	public BubbleTalkDialog(Talk talk, PhysicalObject speaker, DialogTriggerStatus triggerStatus, Blackboard blackboard, DialogContext context)
    {
        Priority                = triggerStatus.dialogPriority;
        this.talk               = talk;
        this.speaker            = speaker;
        this.triggerStatus      = triggerStatus;
        this.blackboard         = blackboard;
        // Relies on this.blackboard being assigned on the line above, because SetNodeHandler
        // copies it into the context.
        this.context            = SetNodeHandler(context);
	}

    DialogContext SetNodeHandler(DialogContext context)
    {
        // Clears handlers left by any previous owner of this context before binding this
        // instance's handlers, so callbacks never reach a dialog that handed the context over.
        context.ResetNodeHandlers();

        // Every context this dialog runs is made to share the one blackboard passed to the
        // constructor, so variables persist across jumps.
        context.Blackboard          = blackboard;
        context.OnLog               = OnLogNode;
        context.OnWait              = OnWaitNode;
        context.OnWaitForCharacterState = OnWaitForCharacterStateNode;
        context.OnWaitForSignal     = OnWaitForSignalNode;

        return context;
    }

    public override void OnStart()
    {
        // Only arms the dialog; the first DialogExecutor.Run happens on the next OnUpdate.
        isRunning               = true;
    }

    public override void OnStop()
    {
        // Stamped on every stop, however the dialog ended.
        talk.LastTalkTime = Time.time;

        if (widgetObject != null)
        {
            ManagerBase<WidgetManager>.Instance.DestroyWidget(widgetObject);
        }
    }

    public override bool OnMessage(EventBase msg)
    {
        // Exact type comparison, so a subclass of WidgetEvent is also rejected.
        if (msg.GetType() != typeof(WidgetEvent))
        {
            return false;
        }

        // No widget event has a case here, so this method returns false for every message.
        switch ((E_WIDGET_EVENT)msg.MsgType)
        {
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when refID is non-empty both as written and after blackboard evaluation,
    /// and talk.FindNode finds it from the current start node. Only then is the context replaced.
    /// For example, an expression that evaluates to an empty string returns false and leaves the
    /// current context untouched.
    /// </summary>
    bool PendingContinueToRefID(string refID)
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

        // The caller has already read the pending node's text and timeout, so swapping the context
        // here does not affect the bubble about to be shown.
        context = SetNodeHandler(DialogExecutor.CreateContext(node));
        return true;
    }

    void ResumeContinue()
    {
        // A start node named "Dialog" is handed to a new MainTalkDialog that shares this
        // blackboard and context; this dialog itself is not quit here. Any other start node
        // resumes stepping here.
        if (context.StartNode.Name == "Dialog")
        {
            ManagerBase<DialogManager>.Instance.Open(
                new MainTalkDialog(talk, triggerStatus, context.Blackboard, context));
        }
        else
        {
            isRunning = true;
            isWaitingSpeak = false;
        }
    }

	public override void OnUpdate()
    {
        if (!isRunning)
        {
            return;
        }

        // The FlowControl result of this call decides what happens in the current update.
        switch (DialogExecutor.Run(context))
        {
            case FlowControl.ThrowException:
                // The log line carries the talk name, the current node state and the context
                // message.
                QCon.LogError("[" + talk.name + "] DialogException @" + context.GetCurrentNodeState().node + ": " + context.message);
                isRunning = false;
                Quit();
                break;
            case FlowControl.Return:
                // An EventNode result fires its event and leaves isRunning set, so the next update
                // keeps going. Any other returned node only clears isRunning; this branch does not
                // call Quit.
                if (context.ReturnedNode is EventNode)
                {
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
                // A null PendingNode means the tree has nothing left to run, so the dialog falls
                // through to Quit below.
                if (context.PendingNode == null)
                {
                    isRunning = false;
                }
                else
                {
                    bool isSpeakNode    = false;
                    // Default display time, replaced by the start node's BubbleTalkNode Timeout
                    // whenever the pending node is a speak node.
                    float timeout       = GameConfig.BubbleTalkTime;
                    string text         = string.Empty;

                    if (context.PendingNode.Name == "Speak")
                    {
                        isSpeakNode         = true;
                        text                = (context.PendingNode as SpeakNode).Text;
                        timeout             = (context.StartNode as BubbleTalkNode).Timeout;
                    }
                    else if (context.PendingNode.Name == "SpeakAndWait")
                    {
                        isSpeakNode         = true;
                        text                = (context.PendingNode as SpeakAndWaitNode).Text;
                        timeout             = (context.StartNode as BubbleTalkNode).Timeout;

                        // Speak and SpeakAndWait share the same text handling; SpeakAndWait also
                        // tries to jump to its RefID, and on success marks the bubble as waiting.
                        string refID        = (context.PendingNode as SpeakAndWaitNode).RefID;
                        if (PendingContinueToRefID(refID))
                        {
                            isWaitingSpeak  = true;
                        }
                    }
                    if (isSpeakNode)
                    {
                        // Without a speaker this breaks out of the switch without showing a
                        // bubble, clearing isRunning or quitting, so the next OnUpdate calls Run
                        // again.
                        if (speaker == null)
                        {
                            break;
                        }

                        // The text is evaluated once to get a localization key. A matching row's
                        // Text01 replaces it, and it is evaluated again so variables inside the
                        // localized string are also filled in.
                        text = context.Blackboard.GetStringFromExpr(text);

                        QuavaRix.Blueprint.L10N.Dialog data = BlueprintStorage.Instance.Tables.L10N.Dialog[text];
                        if (data != null)
                        {
                            text = data.Text01;
                        }

                        text = context.Blackboard.GetStringFromExpr(text);

                        // The bubble is pinned bottom-centre on the speaker with no offset, uses
                        // the chosen timeout and the configured tint, and reports its hiding
                        // through OnBubbleHide.
                        widgetObject = ManagerBase<WidgetManager>.Instance.SayBubble(
                            speaker.gameObject,
                            text,
                            Pivot.Bottom,
                            Vector2.zero,
                            timeout,
                            GameConfig.BubbleTalkTintColor,
                            null,
                            OnBubbleHide);

                        Collider collider = widgetObject.GetComponent<Collider>();
                        if (collider != null)
                        {
                            // The collider is on only for SpeakAndWait bubbles whose jump target
                            // was found; plain Speak bubbles get it disabled.
                            collider.enabled = isWaitingSpeak;
                        }

                        // Pausing and breaking here skips the Quit below, so the dialog stays open
                        // until the bubble hides.
                        isRunning = false;
                        break;
                    }
                }
                // Only the null-PendingNode branch arrives here with isRunning false. Other
                // pending nodes keep isRunning set and are run again next update.
                if (!isRunning)
                {
                    Quit();
                }
                break;
        }
    }

    bool OnLogNode(DialogContext context, LogNode node)
    {
        // Log nodes are accepted without writing anything.
        return true;
    }

    bool OnWaitNode(DialogContext context, WaitNode node)
    {
        // Wait nodes report an error but still return true, so execution is not blocked.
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
        // The signal wait passes or holds according to the dialog manager's signal test.
        return ManagerBase<DialogManager>.Instance.TestForSignal();
    }

    void OnEventNode(DialogContext context, EventNode node)
    {
        // Forwards the node's ID, actor and parameter together with this dialog's blackboard, talk
        // and trigger status.
        DialogManager.RequestEvent(
            node.ID, node.Actor, node.Param, context.Blackboard, talk, triggerStatus);
    }

    void OnBubbleHide(GameObject widget)
    {
        // Ending on hide lets OnStop destroy the bubble and record the talk time.
        Quit();
    }
}
