/*
 * Runs an aquarium visitor NPC. On enter it spawns the NPC indoors at its reference indoor
 * position, unless a target already exists. A scene change into an aquarium interior spawns it
 * again, and any other scene despawns it. Once spawned, a visitor with enough coin gets a reward
 * cue, and OnUpdate alternates between a look-around animation and an occasional short random
 * walk. OnLeave removes the reward cue and queues a despawn.
 */
using UnityEngine;

public class NTAgentStateAquariumVisitor_Default : NTAgentHelper, INTAgentState
{
    AgentData agentData;

    /// <summary>
    /// Set by OnCatchSpawned, or by OnEnter when a target already exists; OnUpdate does nothing
    /// until it is true.
    /// </summary>
    bool spawned;
    /// <summary>
    /// Toggles the idle behavior: false plays a look-around animation next, and true tries a random
    /// move next.
    /// </summary>
    bool playedAnim;
    GameObject rewardObj;

    public NTAgentStateAquariumVisitor_Default(AgentData agentData)
    {
        this.agentData = agentData;
    }

    public static string StateID
    {
        get { return "AquariumVisitor_Default"; }
    }
    public string ID
    {
        get { return StateID; }
    }
    public string GroupID
    {
        get { return string.Empty; }
    }
    public int Level
    {
        get { return 0; }
    }
    public Reactive.EventBits WaitEventMask
    {
        get {
            return Reactive.EventBits.WorldAction
                 | Reactive.EventBits.CharacterAction
                 | Reactive.EventBits.UIAction;
         }
    }

    #region [ Response Functions ]

    void OnCatchSceneChanged()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Catch SceneChanged (Indoor)", ID));

        NpcData npcData = NPCManager.Instance.GetData(agentData.agentID);
        NTAgentHelper.SpawnAtIndoor(agentData, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID, new Reactive.TargetPos(npcData.npcRef.IndoorPos.X, npcData.npcRef.IndoorPos.Y), false);
    }

    void OnCatchSpawned()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Catch Spawned", ID));

        // An InteriorID of 0 returns before spawned is set, so OnUpdate stays idle.
        if (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.id == 0)
        {
            return;
        }

        var interiorData = ManagerBase<DataManager>.Instance.GetInterior<AquariumInteriorData>(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
        if(interiorData == null)
        {
            return;
        }

        var visitorInfo = interiorData.VisitorList.Find(obj => obj.NpcRef.ID == agentData.agentID.id);
        // A visitor whose Coin is 10 or more gets the reward cue; at 9 or below, or with no
        // matching visitor entry, no cue is shown.
        if (visitorInfo != null && visitorInfo.Coin >= 10)
        {
            var npc = NPCManager.Instance.GetNPC(agentData.agentID);
            rewardObj = npc.GetComponent<CharacterWidgetHolder>().SpawnRewardCue(true);
            rewardObj.SetActive(true);
        }

        spawned = true;

    }

    #endregion


    public void OnCatch(EventBase eventData)
    {
        WorldEvent msg = eventData as WorldEvent;
        switch ((E_WORLD_EVENT)msg.MsgType)
        {
            case E_WORLD_EVENT.SCENE_CHANGED:
                if (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.AquariumInterior)
                    OnCatchSceneChanged();
                else
                    NTAgentHelper.Despawn(agentData);
                break;

            case E_WORLD_EVENT.CHARACTER_SPAWNED:
                // Spawn events arrive for every character, so only the one whose parameter 0
                // matches this agent's ID is handled.
                if ((InstanceID)msg.GetParam(0) == agentData.agentID)
                    OnCatchSpawned();
                break;
        }
    }


    public void OnEnter()
    {
        NTAgentHelper.EnableLog(agentData);
        NTAgentHelper.Log(agentData, string.Format("{0}:Enter", ID));

        if (!agentData.isTargetExists)
        {
            // With no existing target, the spawn point comes from the NPC blueprint row indexed by
            // the agent ID.
            var npcRef = BlueprintStorage.Instance.Tables.Npc[(int)agentData.agentID.id];
            NTAgentHelper.SpawnAtIndoor(agentData, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID, new Reactive.TargetPos(npcRef.IndoorPos.X, npcRef.IndoorPos.Y), false);
        }
        else
        {
            spawned = true;
        }
    }

    public void OnLeave()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));

        var npc = NPCManager.Instance.GetNPC(agentData.agentID);
        if (npc != null)
        {
            var widgetHolder = npc.GetComponent<CharacterWidgetHolder>();
            if (widgetHolder != null)
            {
                widgetHolder.Despawn(CharacterUI3D.RewardCue);
            }
        }

        NTAgentHelper.Despawn(agentData);
    }

    public void OnUpdate()
    {
        if (spawned)
        {
            // The visitor acts only when it has arrived and is in plain IDLE, so an animation or
            // walk in progress is never interrupted.
            if (agentData.character.IsArrived(false) && agentData.character.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
            {
                if (playedAnim)
                {
                    // 이동
                    if ((UnityEngine.Random.value * 100.0f) > 1f)
                        return;

                    Vector2 pos = agentData.character.currentPosition;
                    // Each axis is offset by (value - 0.5) * 10, a value in [-5, 5]. For example,
                    // position (3, 4) with rolls of 0.9 and 0.2 gives a destination of (7, 1).
                    Vector2 destPos = new Vector2(
                        pos.x + (UnityEngine.Random.value - 0.5f) * 10.0f,
                        pos.y + (UnityEngine.Random.value - 0.5f) * 10.0f);

                    var baseGridPos = MathFunctions.GetGridPosByLogicPos(destPos);

                    var grid = ManagerBase<GridSystem>.Instance.GetGrid(agentData.character.isOutdoor, baseGridPos);
                    // If the target cell is missing, occupied or not walkable, playedAnim stays
                    // true and the move is tried again on a later update.
                    if (grid != null && !grid.HasOccupant() && grid.IsWalkable())
                    {
                        NTAgentHelper.MoveTo(agentData, false, false, new Reactive.TargetPos(destPos.x, destPos.y), 0.0f);
                        playedAnim = false;
                    }
                }
                else
                {
                    // 한 자리에서 행동
                    if ((UnityEngine.Random.value * 100.0f) > 50f)
                        agentData.character.ChangeState(new CharacterStatePlayAnim("lookaround01", true));
                    else
                        agentData.character.ChangeState(new CharacterStatePlayAnim("lookaround02", true));

                    playedAnim = true;
                }
            }
        }
    }

}
