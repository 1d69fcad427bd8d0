/*
 * Drives NPC and system dialog in town. Each frame Update runs any triggered system and normal
 * dialog events, advances the one current dialog, then starts the next dialog from a single
 * delayed slot or from the end of the pending list. Talks register through AddTalk into
 * per-event-bit lists. TriggerDialogEvents gathers the talks listening on the raised bits, filters
 * them by scene, activity and distance, sorts their matched triggers and runs each TriggerDialog
 * to its end within the same call. Chat, megaphone and speech entry points log text, show chat
 * bubbles or raise speak events through that path, and RequestEvent routes request events by name
 * prefix to the handler classes.
 */
using System;
using System.Collections.Generic;
using BehaviorTree;
using Core;
using Talkative;
using UnityEngine;

public class DialogManager : ManagerBase<DialogManager>, EventListener, IUpdatable
{
    /// <summary>
    /// Dialogs waiting to open. Update treats the end of the list as the next to run, so the last
    /// one queued opens first.
    /// </summary>
    private List<IDialog> pendingDialogs = new List<IDialog>();
    private IDialog current;
    /// <summary>
    /// A single slot filled by Open while another dialog runs; a later Open overwrites it, and
    /// Update starts it before anything in pendingDialogs.
    /// </summary>
    private IDialog delayedCurrent;
    /// <summary>
    /// Set and cleared by the NPC_DIALOG_OPEN and NPC_DIALOG_CLOSE widget events; together with
    /// releaseZoom it decides IsCameraZoomIn.
    /// </summary>
    private bool dialogOpened;
    private bool releaseZoom;
    private PlayerCharacter playerCharacter;
    public Talk sysTalk;
    /// <summary>
    /// Number of chat bubbles on screen, raised and lowered by the bubble show and hide callbacks;
    /// while above zero, Update does not collect peripheral events.
    /// </summary>
    private int chatBubbleCount;
    /// <summary>
    /// One-shot flag set by NPC_DIALOG_SIGNAL and cleared by the first TestForSignal that reads it.
    /// </summary>
    private bool eventSignal;
    /// <summary>
    /// Pairs a talk with one trigger it matched; a talk that matches several triggers gets one
    /// entry per trigger.
    /// </summary>
    private struct TriggeredCandidate {
        public Talk candidate;
        public DialogTriggerStatus triggerStatus;
    }

    public InstanceID DialogTalkerID { get; set; }

    public bool DialogNow
    {
        get { return !(current == null); }
    }

    public IDialog Current
    {
        get { return current; }
    }

    public bool TestForSignal()
    {
        // The signal is consumed on read, so of two callers in the same frame only the first sees
        // true.
        if (eventSignal)
        {
            eventSignal = false;
            return true;
        }

        return false;
    }

    public override void Awake()
    {
        WorldEventManager.Instance.AddEventListener(this);
        // Dialog timing inside Talkative reads Unity's scaled game time, which stands still while
        // Time.timeScale is zero.
        Talkative.DialogTime.SetTimeGetter(() => UnityEngine.Time.time);
    }

    public override void Start()
    {
        // Clears the talk registry and creates the per-bit lists; AddTalk indexes into those
        // lists, so they must exist before any talk registers.
        InitializeTalks();

        playerCharacter = AvatarManager.Instance.GetPlayerCharacter();
    }

    /// <summary>
    /// Drops all dialog state for the town being left, without calling OnStop on the current or
    /// pending dialogs.
    /// </summary>
    public override void UnloadTown()
    {
        matchedCandidates.Clear();
        matchedTriggers.Clear();

        pendingDialogs.Clear();
        current = null;
        delayedCurrent = null;

        chatBubbleCount = 0;
    }

    public void SpawnSystemTalk()
    {
        GameObject ctx = GameObject.Find("System Talker");
        // When the object already exists, sysTalk is left as it was; only the call that creates
        // the object sets it.
        if (ctx == null)
        {
            ctx = new GameObject();
            ctx.name = "System Talker";
            GOHelper.GetComponent<Identity>(ctx);
            sysTalk = GOHelper.GetComponent<Talk>(ctx);
        }
    }

    /// <summary>
    /// Runs system-trigger dialogs on the System Talker's talk: the matched triggers are sorted,
    /// and each SysTriggerDialog is started, updated in a loop until it can quit and stopped, all
    /// within this frame.
    /// </summary>
    private void ExecuteSystemTriggers()
    {
        if (sysTalk == null)
            return;

        DialogEventStorage events = TriggerManager.Instance.DialogSysEvents;
        if (events.GetCount() == 0)
            return;

        bool anyTriggered = false;
        matchedTriggers.Clear();
        anyTriggered = sysTalk.HasChance(events, false, ref this.matchedTriggers);
        if (anyTriggered)
        {
            // Order: higher QuestPriority first, then higher Priority. When EventPriority and
            // EventBitMask both match, the trigger whose wait node has more properties goes first;
            // otherwise higher EventPriority wins. Example: QuestPriority 2 against 1 returns 1 -
            // 2 = -1, so the 2 sorts ahead.
            matchedTriggers.Sort((DialogTriggerStatus lhs, DialogTriggerStatus rhs) => {
                if (lhs.QuestPriority == rhs.QuestPriority)
                {
                    if (lhs.Priority == rhs.Priority)
                    {
                        if (lhs.EventPriority == rhs.EventPriority &&
                            lhs.EventBitMask == rhs.EventBitMask)
                        {
                            int lhsCount = lhs.triggerNode.WaitNode.Properties.Count;
                            int rhsCount = rhs.triggerNode.WaitNode.Properties.Count;
                            if (lhsCount != rhsCount)
                                return (rhsCount - lhsCount);
                        }

                        return (rhs.EventPriority - lhs.EventPriority);
                    }
                    else
                    {
                        return (rhs.Priority - lhs.Priority);
                    }
                }
                else
                {
                    return (rhs.QuestPriority - lhs.QuestPriority);
                }
            });

            for (int i = 0; i < matchedTriggers.Count; i++)
            {
                DialogTriggerStatus triggerStatus = matchedTriggers[i];
                SysTriggerDialog dialog = new SysTriggerDialog(sysTalk, triggerStatus, events);
                dialog.OnStart();
                // The dialog is driven to its end synchronously, so its script must reach CanQuit
                // without waiting on later frames.
                while (!dialog.CanQuit())
                {
                    dialog.OnUpdate();
                }

                dialog.OnStop();
            }
        }

        // Reached whether or not a trigger matched, so raised system events do not carry into the
        // next frame; EventBits.SystemTrigger is given as the exception to the reset.
        events.ResetExcept(EventBits.SystemTrigger);
    }

    private void ExecuteNormalTriggers()
    {
        DialogEventStorage events = TriggerManager.Instance.DialogEvents;
        // Storage with no bits raised is left untouched and nothing runs.
        if (events.EventBits != 0)
        {
            // Normal events run with no forced-only filter, without the mandatory priority, and
            // for any speaker (0).
            TriggerDialogEvents(events, false, false, 0);
            events.Reset();
        }
    }

    /// <summary>
    /// Modeless talk dialogs may always start; any other dialog waits while the Dialog Widget is up
    /// or the UI is in a GUI or full-screen view. Called with null, only those UI conditions are
    /// checked.
    /// </summary>
    private bool CanExecuteDialog(IDialog dialog)
    {
        if (dialog is ModelessTalkDialog)
            return true;

        if (WidgetManager.Instance.IsWidgetActive("Dialog Widget"))
            return false;

        switch (UIManager.Instance.GetCurrentState())
        {
            case UIState.GUIView:
            case UIState.FullScreenView:
                return false;
            default:
                break;
        }

        return true;
    }

    public void Update()
    {
        UIState curUIState = UIManager.Instance.GetCurrentState();
        // Nothing runs during UI transitions, not even triggers, so events raised then wait for a
        // later frame.
        if (curUIState == UIState.Transition)
            return;

        ExecuteSystemTriggers();
        ExecuteNormalTriggers();

        if (current != null)
        {
            current.OnUpdate();
            // Checked again because OnUpdate can end the dialog itself: a REQ_Dialog_Stop request
            // calls Close, which sets current to null.
            if (current != null && current.CanQuit())
            {
                // Only this natural end sends TALKATIVE_COMPLETED; Stop and Close end a dialog
                // without it.
                current.OnStop();
                current = null;
                // The talk's script has run to its end (PlayerHelper.SpeakAndWait waits for this).
                WorldEventManager.Instance.SendEvent(E_WIDGET_EVENT.TALKATIVE_COMPLETED);
            }
        }

        if (current == null && delayedCurrent != null)
        {
            // Returning here also skips the pending list and peripheral collection, so a blocked
            // delayed dialog holds back everything behind it this frame.
            if (!CanExecuteDialog(delayedCurrent))
                return;

            current = delayedCurrent;
            current.OnStart();
            // The first OnUpdate runs in the same frame as OnStart, as in Open.
            current.OnUpdate();
            delayedCurrent = null;
        }

        if (current == null && pendingDialogs.Count > 0)
        {
            // Takes the most recently queued dialog; it stays in the list until CanExecuteDialog
            // allows it.
            IDialog dialog = pendingDialogs[pendingDialogs.Count - 1];
            if (!CanExecuteDialog(dialog))
                return;

            current = dialog;
            pendingDialogs.RemoveAt(pendingDialogs.Count - 1);
            current.OnStart();
            current.OnUpdate();
        }

        // With no dialog running, peripheral events are only gathered while the UI would let a
        // dialog start.
        if (current == null && !CanExecuteDialog(null))
            return;

        DialogEventStorage events = TriggerManager.Instance.DialogEvents;
        // Peripheral events are collected only when fully idle: no dialog and nothing pending, no
        // chat bubble on screen, no normal events stored, and the player's range is perceptive.
        if (current == null && pendingDialogs.Count == 0 && chatBubbleCount <= 0 && events.GetCount() == 0 &&
            UIManager.Instance.IsPlayerRangePerceptive())
        {
            TriggerManager.Instance.CollectPeripheralEvents();
        }
    }

    public bool IsCameraZoomIn()
    {
        return dialogOpened && !releaseZoom;
    }

    /// <summary>
    /// Ends the current dialog only when it is a bubble talk, so chat or speech does not cut other
    /// dialog types.
    /// </summary>
    private void StopBubbleTalk()
    {
        if (current != null && current is BubbleTalkDialog)
            Stop();
    }

    public void ResetRangeEvents()
    {
        TriggerManager.Instance.DialogEvents.ResetRangeEvents();
        StopBubbleTalk();
    }

    /// <summary>
    /// Widget events update the zoom and signal flags before the current dialog sees the message.
    /// If the current dialog handles it, the scene-change handling below is skipped. The method
    /// returns false on every path.
    /// </summary>
    public bool OnMessage(EventBase msg)
    {
        if (msg is WidgetEvent) {
            switch ((E_WIDGET_EVENT)msg.MsgType) {
            case E_WIDGET_EVENT.NPC_DIALOG_OPEN:
                dialogOpened = true;
                releaseZoom = false;
                break;
            case E_WIDGET_EVENT.NPC_DIALOG_CLOSE:
                dialogOpened = false;
                releaseZoom = false;
                break;
            case E_WIDGET_EVENT.NPC_DIALOG_SIGNAL:
                eventSignal = true;
                break;
            default:
                break;
            }
        }

        if (current != null)
        {
            if (current.OnMessage(msg))
                return false;
        }

        if (msg is WorldEvent) {
            switch ((E_WORLD_EVENT)msg.MsgType) {
            case E_WORLD_EVENT.SCENE_BEFORE_CHANGING:
                // Leaving the scene closes the running dialog and resets normal events; delayed
                // and pending dialogs stay queued.
                Close();
                break;
            default:
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds a dialog after dropping the bubble talks at the end of the list, so a new entry
    /// replaces queued bubbles instead of stacking behind them. Example: [A, B1, B2] with B as
    /// bubble talks scans back to A at index 0, removes two entries from index 1 and ends as [A,
    /// new]; a list holding only bubbles is emptied first.
    /// </summary>
    public void Enqueue(IDialog dialog)
    {
        int count = pendingDialogs.Count;
        int i = 0;
        if (pendingDialogs.Count > 0)
        {
            i = count - 1;
            for (; i >= 0; i--)
            {
                if (!(pendingDialogs[i] is BubbleTalkDialog))
                    break;
            }

            if (i + 1 < count)
                pendingDialogs.RemoveRange(i + 1, count - (i + 1));
        }

        pendingDialogs.Add(dialog);
        // A non-bubble dialog left alone in the list also ends a running bubble talk and drops a
        // delayed one, so it can open on the next Update.
        if (pendingDialogs.Count == 1 && !(dialog is BubbleTalkDialog))
        {
            if (current is BubbleTalkDialog)
                Stop();

            if (delayedCurrent != null && delayedCurrent is BubbleTalkDialog)
                delayedCurrent = null;
        }
    }

    /// <summary>
    /// Starts the dialog at once when nothing runs; otherwise it waits in delayedCurrent, replacing
    /// any dialog already waiting there.
    /// </summary>
    public void Open(IDialog dialog)
    {
        if (current != null)
        {
            delayedCurrent = dialog;
        }
        else
        {
            // Clears any waiting dialog so it cannot open after this one ends.
            delayedCurrent = null;
            current = dialog;
            current.OnStart();
            current.OnUpdate();
        }
    }

    /// <summary>
    /// Pending and delayed dialogs are not cleared, so Update may start the next one right after.
    /// </summary>
    public void Close()
    {
        TriggerManager.Instance.DialogEvents.Reset();

        if (WidgetManager.Instance.IsWidgetActive("Dialog Widget"))
            WidgetManager.Instance.HideWidget("Dialog Widget");

        Stop();
    }

    private void Stop()
    {
        if (current != null)
        {
            current.OnStop();
            current = null;
        }
    }

    private void InitializeTalks()
    {
        this.talks.Clear();

        for (int i = 0; i < this.eventListeners.Length; ++i)
        {
            this.eventListeners[i] = new List<Talk>();
        }
    }

    private List<Talk> talks = new List<Talk>();
    /// <summary>
    /// One list per bit position, from 0 up to the bit of EventBits.FacebookMessage; a talk sits in
    /// every list whose bit is set in its EventBitMask.
    /// </summary>
    private List<Talk>[] eventListeners = new List<Talk>[MathFunctions.LogBase2(EventBits.FacebookMessage) + 1];
    /// <summary>
    /// Scratch list filled by Talk.HasChance; cleared before use by ExecuteSystemTriggers and once
    /// per candidate in TriggerDialogEvents.
    /// </summary>
    private List<DialogTriggerStatus> matchedTriggers = new List<DialogTriggerStatus>();
    /// <summary>
    /// A set, so a talk listening on several raised bits is considered once per TriggerDialogEvents
    /// call.
    /// </summary>
    private HashSet<Talk> candidates = new HashSet<Talk>();

    /// <summary>
    /// A talk already registered is skipped with a warning, so it is never listed twice.
    /// </summary>
    public void AddTalk(Talk talk)
    {
        if (this.talks.Contains(talk))
        {
            DCon.LogWarning("Skip (@AddTalk)");
            return;
        }

        this.talks.Add(talk);
        var mask = talk.EventBitMask;
        for (int i = 0; i < this.eventListeners.Length; ++i)
        {
            // Example: EventBitMask 0b101 puts the talk in lists 0 and 2; bits above the array's
            // last index are ignored.
            uint bit = (uint)(0x00000001 << i);
            if ((bit & (uint)mask) == bit)
            {
                this.eventListeners[i].Add(talk);
            }
        }
    }

    public void RemoveTalk(Talk talk)
    {
        if (!this.talks.Contains(talk))
            return;

        this.talks.Remove(talk);
        // The lists are chosen from the mask at removal time, so they match those from AddTalk
        // only while the talk's mask is unchanged.
        var mask = talk.EventBitMask;
        for (int i = 0; i < this.eventListeners.Length; ++i)
        {
            uint bit = (uint)(0x00000001 << i);
            if ((bit & (uint)mask) == bit)
            {
                this.eventListeners[i].Remove(talk);
            }
        }
    }

    private List<TriggeredCandidate> matchedCandidates = new List<TriggeredCandidate>();

    /// <summary>
    /// Runs the dialogs triggered by the bits raised in events and returns whether any talk with an
    /// actor matched. onlyForcedTrigger is passed on to Talk.HasChance, mandatoryEvent fixes every
    /// match's dialogPriority at 300, and a nonzero speakerID limits candidates to the avatar with
    /// that id. Each chosen TriggerDialog runs to its end inside this call.
    /// </summary>
    private bool TriggerDialogEvents(
        DialogEventStorage events, bool onlyForcedTrigger, bool mandatoryEvent, long speakerID)
    {
        candidates.Clear();
        for (int i = 0; i < this.eventListeners.Length; ++i)
        {
            uint bit = (uint)(0x00000001 << i);
            if ((bit & (uint)events.EventBits) == bit)
            {
                for (int j = 0; j < this.eventListeners[i].Count; ++j)
                    candidates.Add(this.eventListeners[i][j]);
            }
        }

        if (candidates.Count == 0)
            return false;

        InstanceID currentInteriorId = DataManager.Instance.GetWorldScene().InteriorID;
        matchedCandidates.Clear();
        Transform playerTransform = AvatarManager.Instance.GetPlayerCharacter().transform;
        foreach (var candidate in candidates)
        {
            if (candidate == null || candidate.identity == null)
                continue;

            if (candidate.identity.instanceID.idType == IdentifierType.Undefined)
                continue;

            if (speakerID != 0)
            {
                if (!(candidate.identity.instanceID.idType == IdentifierType.Avatar &&
                    candidate.identity.instanceID.id == speakerID))
                {
                    continue;
                }
            }

            // A scene with no interior ID counts as outdoors; talks whose actor is on the other
            // side are skipped.
            bool isOutdoor = (currentInteriorId == InstanceID.InvalidID);
            if (!candidate.gameObject.activeSelf)
                continue;

            if (candidate.actor != null)
            {
                if (candidate.actor.isOutdoor != isOutdoor)
                    continue;
            }

            // Talks farther than GameConfig.DialogMaxDistance from the player in world space are
            // skipped.
            if (Vector3.Distance(playerTransform.position, candidate.transform.position) > GameConfig.DialogMaxDistance)
                continue;

            // Shared list, so it is cleared per candidate before HasChance appends to it.
            matchedTriggers.Clear();

            bool anyTriggered = candidate.HasChance(events, onlyForcedTrigger, ref matchedTriggers);
            if (anyTriggered)
            {
                for (int j = 0; j < matchedTriggers.Count; ++j)
                {
                    var status = matchedTriggers[j];
                    int dialogPriority = status.triggerNode.Priority;
                    // Example: Priority 20 with EventPriority 60 gives 170; with EventPriority 49
                    // it stays 20; a mandatory event makes it 300 either way.
                    if (status.triggerNode.EventPriority >= 50)
                        dialogPriority += 150;

                    if (mandatoryEvent)
                        dialogPriority = 300;

                    status.dialogPriority = dialogPriority;

                    // Triggers of talks without an actor are matched but never added, so they do
                    // not run here.
                    if (candidate.actor != null)
                    {
                        matchedCandidates.Add(new TriggeredCandidate {
                            candidate = candidate, triggerStatus = status
                        });
                    }
                }
            }
        }

        if (matchedCandidates.Count == 0)
            return false;

        // Same ordering as ExecuteSystemTriggers on quest priority, priority and wait-node
        // property count. Remaining ties between different talks that both have actors go to the
        // one closer to the player, measured in 2D on currentPosition.
        matchedCandidates.Sort((TriggeredCandidate lhs, TriggeredCandidate rhs) => {
            if (lhs.triggerStatus.QuestPriority == rhs.triggerStatus.QuestPriority)
            {
                if (lhs.triggerStatus.Priority == rhs.triggerStatus.Priority)
                {
                    if (lhs.triggerStatus.EventPriority == rhs.triggerStatus.EventPriority)
                    {
                        if (lhs.triggerStatus.EventBitMask == rhs.triggerStatus.EventBitMask)
                        {
                            int lhsCount = lhs.triggerStatus.triggerNode.WaitNode.Properties.Count;
                            int rhsCount = rhs.triggerStatus.triggerNode.WaitNode.Properties.Count;
                            if (lhsCount != rhsCount)
                                return (rhsCount - lhsCount);
                        }

                        if (lhs.candidate == rhs.candidate)
                            return 0;

                        if (lhs.candidate.actor != null && rhs.candidate.actor != null)
                        {
                            float lhsDistance = Vector2.Distance(lhs.candidate.actor.currentPosition, playerCharacter.currentPosition);
                            float rhsDistance = Vector2.Distance(rhs.candidate.actor.currentPosition, playerCharacter.currentPosition);
                            return (int)Mathf.Sign(lhsDistance - rhsDistance);
                        }
                        else if (lhs.candidate.actor != null)
                        {
                            return -1;
                        }
                        else if (rhs.candidate.actor != null)
                        {
                            return 1;
                        }
                    }

                    return (rhs.triggerStatus.EventPriority - lhs.triggerStatus.EventPriority);
                }
                else
                {
                    return (rhs.triggerStatus.Priority - lhs.triggerStatus.Priority);
                }
            }
            else
            {
                return (rhs.triggerStatus.QuestPriority - lhs.triggerStatus.QuestPriority);
            }
        });

        bool isTriggeredOnce = false;
        for (int i = 0; i < matchedCandidates.Count; ++i)
        {
            var matchedCandidate = matchedCandidates[i];
            // Once one dialog has run, later matches whose mask holds a range or camera-pan bit
            // are skipped, so such a match runs only when it is first in the sorted order.
            if (isTriggeredOnce && (matchedCandidate.triggerStatus.EventBitMask &
                (EventBits.RangeInGeneral | EventBits.RangeOfLocation | EventBits.RangeOfTimeSpan |
                 EventBits.CameraPanTo)) != 0)
            {
                continue;
            }

            matchedCandidate.triggerStatus.SetTriggered();

            TriggerDialog dialog = new TriggerDialog(matchedCandidate.candidate, matchedCandidate.triggerStatus, events);
            dialog.OnStart();
            while (!dialog.CanQuit())
            {
                dialog.OnUpdate();
            }

            dialog.OnStop();

            if (!isTriggeredOnce)
                isTriggeredOnce = true;
        }

        return true;
    }

    public void SpeakMessage(string messageID)
    {
        SpeakMessage(messageID, null);
    }

    /// <summary>
    /// Ends any bubble talk, then raises a speak-message event in a fresh storage and runs it at
    /// once with forced triggers only and mandatory priority. The shared TriggerManager storage is
    /// not touched.
    /// </summary>
    public void SpeakMessage(string messageID, IBVariable targetVar)
    {
        StopBubbleTalk();

        DialogEventStorage events = new DialogEventStorage();
        if (targetVar == null)
        {
            events.SetTriggered(
                EventBits.SpeakMessage, new WorldEvent(E_WORLD_EVENT.CHARACTER_SPEAK_MESSAGE, messageID));
        }
        else
        {
            events.SetTriggered(
                EventBits.SpeakMessage, new WorldEvent(E_WORLD_EVENT.CHARACTER_SPEAK_MESSAGE, messageID, targetVar));
        }

        TriggerDialogEvents(events, true, true, 0);
    }

    /// <summary>
    /// Shows the message as a chat bubble above a talk listening on the DialogMessage bits. With
    /// speakerID 0 the first talk in each matching list is used; otherwise only the avatar talk
    /// with that id, and only if it has an actor. The break ends only the inner loop, so each bit
    /// of EventBits.DialogMessage can yield one bubble.
    /// </summary>
    public void BubbleTalk(long speakerID, string message, float timeout)
    {
        for (int i = 0; i < this.eventListeners.Length; ++i)
        {
            uint bit = (uint)(0x00000001 << i);
            if ((bit & (uint)EventBits.DialogMessage) != bit)
                continue;

            for (int j = 0; j < this.eventListeners[i].Count; ++j)
            {
                Talk candidate = this.eventListeners[i][j];
                if (speakerID != 0)
                {
                    if (!(candidate.identity.instanceID.idType == IdentifierType.Avatar &&
                          candidate.identity.instanceID.id == speakerID))
                    {
                        continue;
                    }

                    if (candidate.actor == null)
                        continue;
                }

                // A timeout of zero or below falls back to GameConfig.ChatTalkTime; the show and
                // hide callbacks keep chatBubbleCount in step.
                WidgetManager.Instance.SayBubble(candidate.gameObject, message, Pivot.Bottom, Vector2.zero,
                    timeout > 0 ? timeout : GameConfig.ChatTalkTime, GameConfig.ChatTalkTintColor,
                    OnChatBubbleShow, OnChatBubbleHide);
                break;
            }
        }
    }

    /// <summary>
    /// Empty messages are dropped. Global and global-system lines go to the global log, group and
    /// town-system lines to the town log, and either goes to the temp log while its log is locked;
    /// other chat types are not logged but may still show a bubble in town.
    /// </summary>
    public void ChattingNormal(
        long speakerID, string nickname, short level, string message, ChatType chatType, System.DateTime sendAt)
    {
        if (string.IsNullOrEmpty(message))
            return;

        if (chatType == ChatType.GLOBAL || chatType == ChatType.GLOBAL_SYSTEM)
        {
            if (!DataManager.Instance.GetGlobalChat().isLock)
            {
                // The global log call takes no send time, unlike the town and temp logs.
                DataManager.Instance.GetGlobalChat().Add(speakerID, nickname, message, level, chatType);
            }
            else
            {
                DataManager.Instance.GetTempChat().Add(speakerID, nickname, message, level, chatType, sendAt);
            }
        }
        else if (chatType == ChatType.GROUP || chatType == ChatType.TOWN_SYSTEM)
        {
            if (!DataManager.Instance.GetTownChat().isLock)
            {
                DataManager.Instance.GetTownChat().Add(speakerID, nickname, message, level, chatType, sendAt);
            }
            else
            {
                DataManager.Instance.GetTempChat().Add(speakerID, nickname, message, level, chatType, sendAt);
            }
        }

        if (GameManager.IsTownActive())
        {
            // Your own lines never raise the new-chat icon, and other lines raise it only while
            // the chat widget is collapsed.
            if (speakerID != DataManager.Instance.GetMyAvatarID())
            {
                ChatWidget chatWidget = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
                if (chatWidget != null && !chatWidget.IsExpanded())
                {
                    MainHUDWidget hudWidget = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                    if (hudWidget != null)
                    {
                        hudWidget.GetRSideMenu().UpdateNewChatIcon();
                    }
                }
            }

            // System chat types are logged but never shown as bubbles.
            if (chatType != ChatType.TOWN_SYSTEM && chatType != ChatType.GLOBAL_SYSTEM)
                BubbleTalk(speakerID, message, 0);
        }
    }

    /// <summary>
    /// Logs to the global log, or to the temp log stamped with NetworkManager.Instance.Now while it
    /// is locked. In town your own line always gets the line notification; other lines get it only
    /// while the chat widget is collapsed and the HUD sub-menu is closed. A bubble is shown in both
    /// cases.
    /// </summary>
    public void ChattingMeagaphone(long speakerID, string nickname, short level, string message, ChatType chatType)
    {
        if (string.IsNullOrEmpty(message))
            return;

        // Add to the chat logs..
        if (!DataManager.Instance.GetGlobalChat().isLock)
        {
            DataManager.Instance.GetGlobalChat().Add(speakerID, nickname, message, level, chatType);
        }
        else
        {
            DataManager.Instance.GetTempChat().Add(speakerID, nickname, message, level, chatType, NetworkManager.Instance.Now);
        }

        if (GameManager.IsTownActive())
        {
            ChatWidget chatWidget = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
            MainHUDWidget hudWidget = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");

            if (speakerID == DataManager.Instance.GetMyAvatarID())
            {
                UIManager.Instance.LineNotiMegaPhone(speakerID, nickname, message, chatType);
            }
            else if (chatWidget != null && !chatWidget.IsExpanded() && hudWidget != null && !hudWidget.GetSubMenu().IsActive())
            {
                UIManager.Instance.LineNotiMegaPhone(speakerID, nickname, message, chatType);
            }

            BubbleTalk(speakerID, message, 0);
        }
    }

    /// <summary>
    /// Raises an avatar-message event carrying the local avatar's id and the text, and runs it at
    /// once with mandatory priority and no forced-only filter.
    /// </summary>
    public void PlayerSpeak(string message)
    {
        DialogEventStorage events = new DialogEventStorage();
        events.SetTriggered(
            EventBits.AvatarMessage, new WorldEvent(
                E_WORLD_EVENT.CHARACTER_SPEAK_MESSAGE, DataManager.Instance.GetMyAvatarID(), message));

        TriggerDialogEvents(events, false, true, 0);
    }

    private void OnChatBubbleShow(GameObject widget)
    {
        ++chatBubbleCount;
    }

    private void OnChatBubbleHide(GameObject widget)
    {
        --chatBubbleCount;
    }

    /// <summary>
    /// A non-empty actor must parse as an integer NPC id looked up in NPCManager; text that does
    /// not parse gives null. An empty or null actor falls back to the NPC component on the talk's
    /// object.
    /// </summary>
    public static NPC GetNPCActor(string actor, Talk talk)
    {
        int npcID;
        NPC npcActor = null;
        if (!string.IsNullOrEmpty(actor))
        {
            if (Int32.TryParse(actor, out npcID))
                npcActor = NPCManager.Instance.GetNPC(npcID);
        }
        else
        {
            npcActor = talk.GetComponent<NPC>();
        }

        return npcActor;
    }

    /// <summary>
    /// Routes a request by its name prefix to the character, system, UI or world handler; the world
    /// handler gets no talk. An ID with none of these prefixes is ignored without a log, while an
    /// unknown name under a known prefix reaches that handler's error log.
    /// </summary>
    public static void RequestEvent(
        string eventID, string actor, string paramExpr, Blackboard blackboard, Talk talk, DialogTriggerStatus triggerStatus)
    {
        if (eventID.StartsWith("REQ_Player_") || eventID.StartsWith("REQ_NPC_") ||
            eventID.StartsWith("REQ_Friend_") || eventID.StartsWith("REQ_Agent_"))
        {
            DialogReqCharacterEventHandler.Process(eventID, actor, paramExpr, blackboard, talk);
            return;
        }

        if (eventID.StartsWith("REQ_Timer_") || eventID.StartsWith("REQ_Sys_"))
        {
            DialogReqSysEventHandler.Process(eventID, actor, paramExpr, blackboard, talk);
            return;
        }

        if (eventID.StartsWith("REQ_UI_") || eventID.StartsWith("REQ_Dialog_"))
        {
            DialogReqUIEventHandler.Process(eventID, actor, paramExpr, blackboard, talk);
            return;
        }

        if (eventID.StartsWith("REQ_World_"))
        {
            DialogReqWorldEventHandler.Process(eventID, actor, paramExpr, blackboard);
            return;
        }
    }
}
