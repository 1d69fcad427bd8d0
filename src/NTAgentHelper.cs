/*
 * Static helpers that agent state scripts call to look up agents and NPCs, queue agent tasks,
 * drive character actions and build coroutines that wait for game conditions. The task helpers do
 * not act right away; they only enqueue work on agentData.pendingTaskQ. The character-action
 * helpers record each action with AgentManager.StoreCharacterAction and then apply it through
 * NPCManager. Each wait helper wraps a private iterator in AgentManager.YieldRoutine, so a
 * sequence can yield on the returned YieldInstruction. The event-based waits register a
 * TriggerManager poller that sets a shared PollResult flag, check that flag once per resumed step,
 * and remove the poller once the flag is set.
 */
using System.Collections;
using UnityEngine;

public class NTAgentHelper
{
    #region [ Get Functions ]

    /// <summary>
    /// Wraps the raw NPC reference ID in an Npc-typed InstanceID, because AgentManager looks agents
    /// up by InstanceID.
    /// </summary>
    public static AgentData GetAgent(int npcRefID)
    {
        return AgentManager.Instance.GetAgent(new InstanceID(IdentifierType.Npc, npcRefID));
    }

    public static NPC GetNpc(int npcRefID)
    {
        return NPCManager.Instance.GetNPC(npcRefID);
    }

    #endregion

    #region [ Agent State ]

    /// <summary>
    /// Both overloads forward to AgentManager.ChangeState by agent ID; this one reads the ID from
    /// the AgentData.
    /// </summary>
    public static void ChangeState(AgentData agentData, string state)
    {
        AgentManager.Instance.ChangeState(agentData.agentID, state);
    }

    public static void ChangeState(InstanceID agentID, string state)
    {
        AgentManager.Instance.ChangeState(agentID, state);
    }

    #endregion

    #region [ Agent Task ]

    /// <summary>
    /// The routine is not started here. It is stored in a context marked pending and queued as a
    /// start task, so it runs only when the agent's pending tasks are processed. Callers queue
    /// StopAllSequence first so that the stop is processed before the new routine starts.
    /// </summary>
    public static void StartSequence(AgentData agentData, IEnumerator routine)
    {
        var context = new AgentStateContext();
        context.nt = new NTAgentStateContext();
        context.nt.pending = true;
        context.nt.current = routine;

        agentData.pendingTaskQ.Enqueue(new AgentStateTaskStartSequence(context));
    }

    public static void StopAllSequence(AgentData agentData)
    {
        agentData.pendingTaskQ.Enqueue(new AgentStateTaskStopAllSequences());
    }

    #endregion


    #region [ Agent Debug ]

    /// <summary>
    /// Opts this agent in to logging; the flag matters only when GameConfig.EnableAgentOptInLog is
    /// on.
    /// </summary>
    public static void EnableLog(AgentData agentData)
    {
        agentData.enableLog = true;
    }

    public static void Log(AgentData agentData, string msg)
    {
        // Logging passes two gates: the global switch must be on, and in opt-in mode the agent
        // must also have called EnableLog.
        if (!GameConfig.EnableAgentLog)
            return;

        if (GameConfig.EnableAgentOptInLog)
        {
            if (!agentData.enableLog)
                return;
        }
    }

    #endregion

    #region [ Agent State Context ]

    /// <summary>
    /// Records where the agent's character should appear outdoors and notifies NPCManager. Clearing
    /// the queue first drops any queued tasks, including a Despawn, that were waiting to run.
    /// </summary>
    public static void SpawnAtOutdoor(AgentData agentData, Reactive.TargetBase target, bool immediatePartsLoading = false)
    {
        // Clear all pending tasks
        agentData.pendingTaskQ.Clear();

        // When the agent has no executing state, the default outdoor state is pushed before
        // currentExec.spawnLoc is written below.
        if (agentData.currentExec == null)
            ManagerBase<AgentManager>.Instance.PushState(agentData.agentID, "OutdoorFixed_Default");

        // Set spawn location
        agentData.currentExec.spawnLoc = new AgentLocation() {
            indoor = false,
            targetPos = target,
            immediatePartsLoading = immediatePartsLoading
        };

        // Update NPC info
        ManagerBase<NPCManager>.Instance.UpdateSpawnLoc(agentData);
    }

    /// <summary>
    /// Works like SpawnAtOutdoor, but marks the location indoor with an interior ID. No state is
    /// pushed here, so agentData.currentExec must already be non-null.
    /// </summary>
    public static void SpawnAtIndoor(AgentData agentData, InstanceID interiorID, Reactive.TargetBase target, bool immediatePartsLoading = false)
    {
        // Clear all pending tasks
        agentData.pendingTaskQ.Clear();

        // Set spawn location
        agentData.currentExec.spawnLoc = new AgentLocation() {
            indoor = true,
            interiorID = interiorID,
            targetPos = target,
            immediatePartsLoading = immediatePartsLoading
        };

        // Update NPC info
        ManagerBase<NPCManager>.Instance.UpdateSpawnLoc(agentData);
    }


    #endregion

    #region [ Agent Task Functions]

    public static void Despawn(AgentData agentData)
    {
        // Despawn goes through the task queue like the other tasks, so a later SpawnAt call, which
        // clears the queue, discards it if it has not yet run.
        agentData.pendingTaskQ.Enqueue(new AgentStateTaskDespawn());
    }

    #endregion


    #region [ Agent Character Functions ]

    /// <summary>
    /// Placing the agent also resets it to stand facing the player, with no step-away and zero
    /// range.
    /// </summary>
    public static void SetPosition(AgentData agentData, Vector2 pos)
    {
        ManagerBase<NPCManager>.Instance.SetAgentPosition(agentData, pos);
        Stand(agentData, true, false, 0.0f);
    }

    public static void Stand(AgentData agentData, bool lookAtPlayer, bool stepAwayFromPlayer, float range = 0.0f)
    {
        // The action is recorded on AgentManager and then applied through NPCManager; every helper
        // from Stand to ChangeCharacterState follows this two-step pattern.
        ManagerBase<AgentManager>.Instance.StoreCharacterAction(agentData, new AgentCharacterStandAction(lookAtPlayer, stepAwayFromPlayer, range));

        ManagerBase<NPCManager>.Instance.SetAgentStand(agentData,
            lookAtPlayer, stepAwayFromPlayer, range);
    }

    public static void LookAt(AgentData agentData, bool step, Reactive.TargetBase target)
    {
        ManagerBase<AgentManager>.Instance.StoreCharacterAction(agentData, new AgentCharacterLookAtAction(step, target));
        ManagerBase<NPCManager>.Instance.SetAgentLookAt(agentData, target, step);
    }

    public static void Follow(AgentData agentData, bool run, Reactive.TargetBase target)
    {
        ManagerBase<AgentManager>.Instance.StoreCharacterAction(agentData, new AgentCharacterFollowAction(run, target));
        ManagerBase<NPCManager>.Instance.SetAgentFollow(agentData, run, target);
    }

    public static void MoveTo(AgentData agentData, bool run, bool lookAtPlayer, Reactive.TargetBase target, float stopDistance = 0.0f)
    {
        ManagerBase<AgentManager>.Instance.StoreCharacterAction(agentData, new AgentCharacterMoveToAction(run, lookAtPlayer, target));
        // stopDistance reaches only NPCManager; the stored AgentCharacterMoveToAction keeps run,
        // lookAtPlayer and target but not the stop distance.
        ManagerBase<NPCManager>.Instance.SetAgentMoveTo(agentData, run, lookAtPlayer, target, stopDistance);
    }

    public static void MoveAlong(AgentData agentData, CharacterBase.WaypointPlayMode playMode, bool connectStartPos, Reactive.TargetBase target)
    {
        ManagerBase<AgentManager>.Instance.StoreCharacterAction(agentData, new AgentCharacterMoveAlongAction(playMode, connectStartPos, target));
        ManagerBase<NPCManager>.Instance.SetAgentMoveAlong(agentData, playMode, connectStartPos, target);
    }

    public static void ChangeCharacterState(AgentData agentData, CharacterState state)
    {
        ManagerBase<AgentManager>.Instance.StoreCharacterAction(agentData, new AgentCharacterChangeStateAction(state));
        ManagerBase<NPCManager>.Instance.SetAgentChangeState(agentData, state);
    }

    public static void Speak(AgentData agentData, string tag)
    {
        // Only raises a CHARACTER_SPEAK world event carrying the character and tag; nothing is
        // stored and nothing waits for the dialogue (see SpeakAndWait).
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_SPEAK, agentData.character, tag);
    }

    #endregion

    #region [ Agent NTLib Glue Functions ]

    public static YieldInstruction DoUntil(Core.Action action, Core.Func<bool> cond)
    {
        // The condition is checked before each call to action, so if it is already true, action
        // never runs and the wait ends at once.
        return AgentManager.Instance.YieldRoutine(Coroutine_DoUntil(action, cond));
    }

    private static IEnumerator Coroutine_DoUntil(Core.Action action, Core.Func<bool> cond)
    {
        while (!cond()) {
            action();

            // Yielding null resumes on the next step, which turns each loop in this region into a
            // once-per-step poll.
            yield return null;
        }
    }

    /// <summary>
    /// Glue function for Task : WaitUntil
    /// </summary>
    public static YieldInstruction WaitUntil(Core.Func<bool> cond)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_WaitUntil(cond));
    }

    private static IEnumerator Coroutine_WaitUntil(Core.Func<bool> cond)
    {
        while (!cond())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Ends once UIManager reports Normal, Cinematic or Tutorial. If one of these already holds on
    /// the first check, the routine finishes without yielding.
    /// </summary>
    public static YieldInstruction WaitUntilBasicUIState()
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_WaitUntilBasicUIState());
    }

    private static IEnumerator Coroutine_WaitUntilBasicUIState()
    {
        bool quit = false;
        while (!quit)
        {
            UIState state = ManagerBase<UIManager>.Instance.GetCurrentState();
            switch (state)
            {
                case UIState.Normal:
                case UIState.Cinematic:
                case UIState.Tutorial:
                    quit = true;
                    break;

                default:
                    yield return null;
                    break;
            }
        }
    }

    /// <summary>
    /// Glue function for Task : WaitUntilArrive
    /// </summary>
    public static YieldInstruction WaitUntilArrive(AgentData agentData, bool tolerent = false)
    {
        // tolerent is passed unchanged to character.IsArrived.
        return AgentManager.Instance.YieldRoutine(Coroutine_WaitUntilArrive(agentData, tolerent));
    }

    private static IEnumerator Coroutine_WaitUntilArrive(AgentData agentData, bool tolerent)
    {
        // agentData.character is read on every check, so it must stay non-null for the whole wait.
        while (!agentData.character.IsArrived(tolerent))
        {
            yield return null;
        }
    }

    public static YieldInstruction WaitUntilCharacterIdle(CharacterBase character)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_WaitUntilCharacterIdle(character));
    }

    private static IEnumerator Coroutine_WaitUntilCharacterIdle(CharacterBase character)
    {
        bool quit = false;
        while (!quit)
        {
            // Only IDLE and IDLE_LOOK_AT end the wait; any other state, such as moving or playing
            // an animation, keeps polling.
            var state = character.GetCurrentCharacterState();

            switch (state)
            {
                case E_CHARACTER_STATE.IDLE:
                case E_CHARACTER_STATE.IDLE_LOOK_AT:
                    quit = true;
                    break;

                default:
                    yield return null;
                    break;
            }
        }
    }

    /// <summary>
    /// Glue function for Task : SpeakAndWait
    /// </summary>
    public static YieldInstruction SpeakAndWait(AgentData agentData)
    {
        // Same as the tagged overload, with an empty tag.
        return AgentManager.Instance.YieldRoutine(Coroutine_SpeakAndWait(agentData, string.Empty));
    }

    public static YieldInstruction SpeakAndWait(AgentData agentData, string tag)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_SpeakAndWait(agentData, tag));
    }

    private static IEnumerator Coroutine_SpeakAndWait(AgentData agentData, string tag)
    {
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_SPEAK, agentData.character, tag);

        // PollResult is a reference type, so the lambda and the loop below read and write the same
        // flag.
        var result = new PollResult();
        var id = ManagerBase<TriggerManager>.Instance.AddEventPoller((eventData) => {
            var msg = eventData as WidgetEvent;
            if (msg != null)
            {
                // Only DIALOGUE_FINISHED ends this wait; the cutscene finish events that
                // TalkAndWait listens for do not.
                if (msg.MsgType == (int)E_WIDGET_EVENT.DIALOGUE_FINISHED)
                {
                    result.eventCatched = true;
                }
            }
        });

        while (!result.eventCatched)
        {
            yield return null;
        }

        ManagerBase<TriggerManager>.Instance.RemoveEventPoller(id);
    }

    public static YieldInstruction TalkAndWait(AgentData agentData, string tag, bool move = true, bool hideArrow = true)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_TalkAndWait(agentData, tag, move,hideArrow));
    }
    private static void TalkCallback(InstanceID agentID, string tag)
    {
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_TALK, agentID, tag);
    }

    private static IEnumerator Coroutine_TalkAndWait(AgentData agentData, string tag, bool move, bool hideArrow)
    {
        // With a character and move set, the player first walks toward the NPC's position with 1.5
        // passed as the distance. Both callbacks given to MoveTo send the talk event and clear the
        // trigger, so the talk starts whichever one runs. Without a character, or with move false,
        // the talk starts immediately.
        if(agentData.character != null && move)
        {
            ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(agentData.character.transform.position, 1.5f, () => {
                TalkCallback(agentData.agentID, tag);
                CutsceneUITrigger.ClearTrigger(hideArrow);
            },
            () => {
                TalkCallback(agentData.agentID, tag);
                CutsceneUITrigger.ClearTrigger(hideArrow);
            });
        }
        else
        {
            ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_TALK, agentData.agentID, tag);
            CutsceneUITrigger.ClearTrigger(hideArrow);
        }

        // The poller is registered right after the walk is requested, so a finish event that
        // arrives while the player is still walking also ends the wait.
        var result = new PollResult();
        var id = ManagerBase<TriggerManager>.Instance.AddEventPoller((eventData) => {
            var msg = eventData as WidgetEvent;
            if (msg != null)
            {
                // The wait ends when either the cutscene dialogue or the cutscene panel finishes.
                if (msg.MsgType == (int)E_WIDGET_EVENT.CUTSCENE_DIALOGUE_FINISHED || msg.MsgType == (int)E_WIDGET_EVENT.CUTSCENE_PANEL_FINISHED)
                {
                    result.eventCatched = true;
                }
            }
        });

        while (!result.eventCatched)
        {
            yield return null;
        }

        ManagerBase<TriggerManager>.Instance.RemoveEventPoller(id);

        // Clear exclusive touch target to blocking click event
        if (ManagerBase<CutsceneManager>.Instance.IsPlaying)
        {
            CutsceneUITrigger.SetDummyExclusiveTouchTarget();
        }
    }

    public static YieldInstruction PhoneAndWait(AgentData agentData, string tag)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_PhoneAndWait(agentData, tag));
    }

    /// <summary>
    /// Uses the same finish wait as TalkAndWait, but opens with a PLAYER_PHONE_ANSWERED event that
    /// carries 0, the agent ID and the tag, and it always clears the trigger with true.
    /// </summary>
    private static IEnumerator Coroutine_PhoneAndWait(AgentData agentData, string tag)
    {
        // Show PhonePanel
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_PHONE_ANSWERED, 0, agentData.agentID, tag);
        CutsceneUITrigger.ClearTrigger(true);

        var result = new PollResult();
        var id = ManagerBase<TriggerManager>.Instance.AddEventPoller((eventData) => {
            var msg = eventData as WidgetEvent;
            if (msg != null)
            {
                if (msg.MsgType == (int)E_WIDGET_EVENT.CUTSCENE_DIALOGUE_FINISHED || msg.MsgType == (int)E_WIDGET_EVENT.CUTSCENE_PANEL_FINISHED)
                {
                    result.eventCatched = true;
                }
            }
        });

        while (!result.eventCatched)
        {
            yield return null;
        }

        ManagerBase<TriggerManager>.Instance.RemoveEventPoller(id);

        // Clear exclusive touch target to blocking click event
        if (ManagerBase<CutsceneManager>.Instance.IsPlaying)
        {
            CutsceneUITrigger.SetDummyExclusiveTouchTarget();
        }
    }

    public static YieldInstruction WaitUntilActionButtonClick(GameObject target, ActionButtonID buttonID)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_WaitUntilActionButtonClick(target, buttonID));
    }

    /// <summary>
    /// The wait ends only on a click whose button ID equals buttonID and whose context target is
    /// this same GameObject; clicks on other buttons or objects are ignored.
    /// </summary>
    private static IEnumerator Coroutine_WaitUntilActionButtonClick(GameObject target, ActionButtonID buttonID)
    {
        var result = new PollResult();
        var id = ManagerBase<TriggerManager>.Instance.AddEventPoller((eventData) => {
            var msg = eventData as WidgetEvent;
            if (msg != null)
            {
                if (msg.MsgType == (int)E_WIDGET_EVENT.USER_ACTION_BUTTON_CLICKED)
                {
                    // The explicit cast expects parameter 0 of a USER_ACTION_BUTTON_CLICKED event
                    // to be an ITargetAction; any other type throws InvalidCastException inside
                    // the poller.
                    var param = (ITargetAction)msg.GetParam(0);
                    if (param.ButtonID == buttonID)
                    {
                        if (param.Context.target == target)
                            result.eventCatched = true;
                    }
                }
            }
        });

        while (!result.eventCatched)
        {
            yield return null;
        }

        ManagerBase<TriggerManager>.Instance.RemoveEventPoller(id);
    }

    public static YieldInstruction PlayAndWait(IEnumerator animFunc)
    {
        // The caller's iterator goes straight to YieldRoutine without a wrapper.
        return AgentManager.Instance.YieldRoutine(animFunc);
    }

	#endregion

	#region [ Agent Coroutine Functions ]

	public static void StopRoutine(Coroutine animFunc)
    {
        // Stops a coroutine through AgentManager, which the waits above also use to run their
        // routines.
        ManagerBase<AgentManager>.Instance.StopRoutine(animFunc);
    }

    #endregion

    #region [ Arrow Back Function ]

    /// <summary>
    /// Searches for an empty spot around the player at the given distance with a search radius of
    /// 4. The angle and distance outputs are discarded, and the Vector2 result converts implicitly
    /// to a Vector3 with z = 0.
    /// </summary>
    public static Vector3 GetPosNearPlayer(float distance)
    {
        Vector2 spawnPos;
        float spawnAngle, spawnDistance;
        var playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        SceneHelper.FindEmptyPositionAroundActor(playerCharacter, distance, /*radius*/4, out spawnPos, out spawnAngle, out spawnDistance);
        return spawnPos;
    }

    public static YieldInstruction ShowArrowBackAndWait(GameObject obj, Core.Func<bool> cond, float height = 0.0f, float waitTime = 1.0f)
    {
        return AgentManager.Instance.YieldRoutine(Coroutine_ShowArrowBack(obj, cond, height, waitTime));
    }

    /// <summary>
    /// Points the camera at obj and pauses for waitTime. It then shows the arrow widget on obj and
    /// makes obj the exclusive touch target until cond holds. Finally it clears the touch target
    /// and hides the widget.
    /// </summary>
    private static IEnumerator Coroutine_ShowArrowBack(GameObject obj, Core.Func<bool> cond, float height, float waitTime)
    {
        GameManager.Scene.CameraController.SetLookAtTarget(obj.transform);
        yield return new WaitForSeconds(waitTime);

        // 시네마틱 도중 살짝 잠김이 있을 수 있으니, NULL을 체크함
        if (obj == null)
            yield break;

        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget", obj.transform).GetComponent<TFollowObject>();
        // Adds height to the widget's existing height rather than replacing it; the default of 0
        // leaves the height unchanged.
        widget.height += height;

        // Set exclusive touch target to blocking touch
        ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(obj);

        // Yielding the YieldInstruction from WaitUntil nests a second AgentManager routine and
        // resumes here once cond returns true.
        yield return WaitUntil(cond);

        // Clear exclusive touch target
        ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();

        ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
    }

    #endregion

    /// <summary>
    /// Spawns a train prefab whose name depends on whether the player is in their own town, places
    /// it at the ground's train socket, and brings the agent's character in on it. The character is
    /// forced into the train-run state.
    /// </summary>
    public static void OffTrain(AgentData agentData)
    {
        // Spawn Train
        var train = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.World, ManagerBase<DataManager>.Instance.IsInMyTown() ? "Train_MyTown" : "Train_OtherTown").GetComponent<Train>();
        var trainSocket = GameManager.Scene.Ground.GetComponent<Ground>().trainSocket;
        train.transform.position = trainSocket.position;
        train.transform.rotation = trainSocket.rotation;

        if (agentData.character == null)
        {
            // Spawn Character
            SpawnAtOutdoor(agentData, new Reactive.TargetPos(trainSocket.position.x, trainSocket.position.z), true);
        }

        agentData.character.isOutdoor = true;
        // The character is attached to the train before the train enters ARRIVAL and the character
        // switches to CharacterStateTrainRun.
        train.SetCharacter(agentData.character);
        train.ChangeState(Train.E_TRAIN_STATE.ARRIVAL);

        // Change State
        (agentData.character as CharacterBase).ChangeState(new CharacterStateTrainRun(train), true); // true : forcechange
    }

    /// <summary>
    /// Reapplies the NPC's stored appearance with an Undefined socket; does nothing when the agent
    /// has no character.
    /// </summary>
    public static void ResetOutfit(AgentData agentData)
    {
        if (agentData.character != null)
        {
            NpcData npcData = NPCManager.Instance.GetData(agentData.agentID);
            CharacterHelper.ApplyOutfit(npcData.appearence, agentData.character, QuavaRix.Blueprint.Socket.Undefined);
        }
    }


    /// <summary>
    /// Looks up the equipment row by its reference ID. Hair equipment keeps the NPC's own hair
    /// color from the HairColor table. Other equipment keeps the character's current skin color,
    /// line color and rim power.
    /// </summary>
    public static void ChangeOutfit(AgentData agentData, int equipmentRefID)
    {
        if (agentData.character != null)
        {
            var equipRefData = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
            if (equipRefData.Socket == QuavaRix.Blueprint.Socket.Hair)
            {
                NpcData npcData = NPCManager.Instance.GetData(agentData.agentID);

                QuavaRix.Blueprint.HairColor colorRef = BlueprintStorage.Instance.Tables.HairColor[npcData.appearence.HairColorRefID];
                CharacterHelper.ChangeHairAndHairColor(agentData.character, equipmentRefID, colorRef.ColorR, colorRef.ColorG, colorRef.ColorB, colorRef.RimColor, colorRef.RimPower, false);
            }
            else
            {
                Color skinColor, mainColor, subColor, lineColor;
                float rimPower;
                agentData.character.GetSkin(out skinColor, out mainColor, out subColor, out lineColor, out rimPower);
                CharacterHelper.ChangeOutfit(agentData.character, equipmentRefID, skinColor, lineColor, rimPower, false);
            }
        }
    }

    /// <summary>
    /// A shared flag object that lets an event-poller lambda signal the coroutine that registered
    /// it.
    /// </summary>
    public class PollResult
    {
        public bool eventCatched = false;
    }
}
