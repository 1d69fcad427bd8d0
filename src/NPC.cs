/*
 * Drives a non-player character each frame from a stored NpcData record. ResetMove and
 * ResetPosition copy movement settings and placement from that record into the inherited movement
 * fields, and Update picks checks by moveType that switch character states relative to the player
 * or a follow target. Each check acts only while the emotion state is default and the current
 * state is in its allowed set, then compares distances against fixed thresholds to choose a new
 * state. OnMessage reacts to dialog and world events by entering talking, receive or give states,
 * and by resetting position when a scene is prepared. SetNpcData must supply the record before
 * ResetMove runs, since ResetMove reads it without a null check.
 */
using UnityEngine;
using BehaviorTree;
using Pathfinding;

[RequireComponent(typeof(TraitTouchable))]
public class NPC : CharacterBase
{
#region [Members]
    /// <summary>
    /// Holds the spawn position, movement mode and follow and waypoint settings. It is set through
    /// SetNpcData, and its back-reference to this NPC is cleared in OnDestroy.
    /// </summary>
    NpcData npcData;
    public NpcToolData toolData;
    /// <summary>
    /// These two flags are read by Update only in Fixed and Waypoint modes (step-away only in
    /// Fixed), and ResetMove overwrites both from npcData.
    /// </summary>
    public bool lookAtPlayer = false;
    public bool stepAwayFromPlayer = false;
    public bool ignorePhysics = false;

    /// <summary>
    /// Cached in Start. It is the target of the look-at and step-away checks and the talking
    /// partner, and it feeds DistanceToPlayer.
    /// </summary>
    PlayerCharacter playerCharacter;

#endregion    
    
#region [Methods]

    protected override void Awake()
    {
        base.Awake();

        // Every NPC starts as Fixed. The real mode is loaded later from npcData by ResetMove or
        // ResetPosition.
        moveType = MoveType.Fixed;
    }
    

    protected override void Start()
    {
        base.Start();

        playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        // A Follow mode left over from the base class is dropped back to Fixed with no target, so
        // following only resumes once npcData is applied again.
        if( moveType == MoveType.Follow )
        {
            moveType = MoveType.Fixed;
            followTarget = null;
        }
    }
    

    protected override void OnDestroy()
    {
        // Clears the record's reference to this object so the data no longer points at a destroyed
        // NPC.
        if (npcData != null)
        {
            npcData.npc = null;
        }
        
        base.OnDestroy();
    }

    public bool IsUsingObject()
    {
        return false;
    }
    
    public override void ResetMove()
    {
        // While riding, Update reads the position from the transform, so the stored movement
        // settings are left untouched.
        if (this.onRiding)
            return;
        
        // Current movement is stopped before the targets and mode below are replaced.
        StandInPlace();

        moveType = npcData.moveType;

        standPos = new Vector2(npcData.pos.x, npcData.pos.y);
        standRange = npcData.standRange;
        lookAtPlayer = npcData.lookAtPlayer;
        stepAwayFromPlayer = npcData.stepAwayFromPlayer;
        // A run speed of zero means the NPC does not run. Otherwise the speed comes from the
        // referenced npcRef.
        runSpeed = npcData.run ? npcData.npcRef.RunSpeed : 0f;

        // In Follow mode the followRange test in CheckForFollow is bypassed.
        ignoreFollowRange = moveType == MoveType.Follow;
        followRange = npcData.followRange;
        followTarget = npcData.followTarget;
        waypointPlayMode = npcData.waypointPlayMode;
        waypoints = npcData.waypoints;
        waypointSpeed = npcData.waypointSpeed;
        waypointTimer = 0.0f;
    }
    
    public override void ResetPosition()
    {
        if (this.onRiding)
            return;

        // Unlike ResetMove, a missing record is tolerated here because OnMessage can call this for
        // an NPC whose record was never set.
        if( npcData == null )
            return;
        
        moveType = npcData.moveType;
        ignoreFollowRange = moveType == MoveType.Follow;
        followRange = npcData.followRange;
        followTarget = npcData.followTarget;
        waypointPlayMode = npcData.waypointPlayMode;
        waypoints = npcData.waypoints;
        waypointSpeed = npcData.waypointSpeed;
        waypointTimer = 0.0f;

        Vector2 pos = new Vector2(npcData.pos.x, npcData.pos.y);
        float height = npcData.pos.height;
        SetPosition(pos);
        standPos = pos;
        standRange = npcData.standRange;

        // The stored height is passed to the ground lookup with the ground mask, and the height it
        // returns is what the NPC is placed at.
        float newHeight = MathFunctions.GetCharacterHeightByLogicPos(isOutdoor, pos, height, 1.0f, LayerDef.maskForGroundHeight);
        SetHeight(newHeight);
        // Physics is updated only after position and height are both set, so it sees the final
        // placement.
        UpdatePhysics(false);
    }

    public override void Follow(GameObject target)
    {
        // Following cannot be started by a call here. It comes from npcData's followTarget
        // together with MoveType.Follow.
        DCon.LogError("[NPC] Not available.");
    }

    public override void SetForce(Vector2 direction, float force)
    {
        base.SetForce(direction, force);
    }

    /// <summary>
    /// Switches to a follow state when the target's distance falls into one of two bands, 1.8 up to
    /// 10 or under 1.0. Example: at 3 units the NPC follows, at 1.4 nothing changes, and at 0.5 it
    /// follows.
    /// </summary>
    void CheckForFollow(PhysicalObject target)
    {
        if (GetEmotionState() != E_EMOTION_STATE.DEFAULT)
            return;

        switch (GetCurrentCharacterState())
        {
            case E_CHARACTER_STATE.WALK:
            case E_CHARACTER_STATE.RUN:
            case E_CHARACTER_STATE.FOLLOW:
            case E_CHARACTER_STATE.IDLE:
                break;
            default:
                return;
        }
        
        if (target == null)
        {
            return;
        }
        
        // strict follow
        if (moveType == MoveType.Follow)
        {
            float dist = (target.currentPosition - this.currentPosition).magnitude;
            // The gap between 1.0 and 1.8 is the band where the current state is kept.
            if (dist >= 1.8f && dist < 10.0f)
            {
                ChangeState(new CharacterStateFollow(target, 1.5f, 2.0f));
            }
            else if (dist < 1.0f)
            {
                ChangeState(new CharacterStateFollow(target, 1.5f, 2.0f));
            }
        }
        else if (waypoints != null && waypoints.Count > 0)
        {
            // Outside Follow mode, waypoints[0] acts as an anchor: the target is followed only
            // while it stays within followRange of that point, or when the range is ignored.
            // Example: with followRange 5 and the target 7 units from waypoints[0], control goes
            // to the return branch below.
            float dist = Vector2.Distance(target.currentPosition, waypoints[0]);
            if (ignoreFollowRange || dist < followRange)
            {
                var curr = GetCurrentCharacterState();
                // FOLLOW is left out here, so a follow that is already running is not restarted.
                if (curr == E_CHARACTER_STATE.IDLE || curr == E_CHARACTER_STATE.WALK || curr == E_CHARACTER_STATE.RUN)
                {
                    float tDist = (target.currentPosition - this.currentPosition).magnitude;
                    if (tDist >= 1.8f && tDist < 10.0f)
                    {
                        ChangeState(new CharacterStateFollow(target, 1.5f, 2.0f));
                    }
                    else if (tDist < 1.0f)
                    {
                        ChangeState(new CharacterStateFollow(target, 1.5f, 2.0f));
                    }
                }
            }
            else if (DistanceToTarget <= 0.0001f || 
                     GetCurrentCharacterState() == E_CHARACTER_STATE.FOLLOW)
            {
                // Once the NPC has stopped, or while it is still following, it is sent back to
                // waypoints[0]. The logic point and its z height are turned into a world position,
                // and the NPC is then set idle.
                Vector3 target2 = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, waypoints[0], waypoints[0].z);
                UpdateTargetPosition(target2);
                ChangeState(new CharacterStateIdle());
            }
        }
    }

    /// <summary>
    /// Uses hysteresis: look-at starts under 4 units and ends only above 5. Example: a player who
    /// comes to 3.5 and then drifts to 4.5 is still watched.
    /// </summary>
    void CheckForIdleLookAt(PhysicalObject target)
    {
        if (target == null)
        {
            return;
        }

        if (GetEmotionState() != E_EMOTION_STATE.DEFAULT)
            return;

        switch (GetCurrentCharacterState())
        {
            case E_CHARACTER_STATE.IDLE:
            case E_CHARACTER_STATE.IDLE_LOOK_AT:
            case E_CHARACTER_STATE.WALK:
            case E_CHARACTER_STATE.RUN:
                break;
            default:    
                return;
        }

        float dist = (target.currentPosition - this.currentPosition).magnitude;
        if (GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE_LOOK_AT)
        {
            // A Fixed NPC turns to look only after it has come to a stop (distanceToStop at zero).
            // NPCs in other modes are stopped at once.
            if (dist < 4.0f &&
                (moveType != MoveType.Fixed || distanceToStop <= Mathf.Epsilon))
            {
                StopMove(false);
                ChangeState(new CharacterStateIdleLookAt(target));
            }
        }
        else
        {
            if (dist > 5.0f)
            {
                ChangeState(new CharacterStateIdle());
            }
        }
    }

    /// <summary>
    /// Moves the NPC out of the player's way and later back toward standPos. A standRange at or
    /// below 0.0001 counts as unlimited.
    /// </summary>
    void CheckForStepAwayFrom(PlayerCharacter target)
    {
        if (target == null)
        {
            return;
        }

        if (GetEmotionState() != E_EMOTION_STATE.DEFAULT)
            return;

        switch (GetCurrentCharacterState())
        {
            case E_CHARACTER_STATE.IDLE:
            case E_CHARACTER_STATE.IDLE_LOOK_AT:
            case E_CHARACTER_STATE.WALK:
            case E_CHARACTER_STATE.RUN:
            case E_CHARACTER_STATE.STEP_AWAY:
                break;
            default:    
                return;
        }

        float distOrigin = Vector2.Distance(this.standPos, this.currentPosition);
        float dist = Vector2.Distance(target.currentPosition, this.currentPosition);
        if (GetCurrentCharacterState() != E_CHARACTER_STATE.STEP_AWAY)
        {
            // Example: standRange 3, distOrigin 2 and the player 0.8 away start a step-away. With
            // distOrigin 3.5 the NPC is out of range, so it does not step further.
            if (dist < 1.0f && (this.standRange <= 0.0001f || distOrigin < this.standRange))
            {
                ChangeState(new CharacterStateStepAway(target, 1.5f, 2.0f));
                return;
            }
            else if (ManagerBase<UIManager>.Instance.IsTutorialMode())
            {
                // In tutorial mode every check below, including the return to standPos, is skipped
                // unless a step-away has already begun.
                return;
            }
            else if (distanceToTarget <= 0.0001f && dist < 1.0f && 
                     this.standRange > 0.0001f && distOrigin > this.standRange)
            {
                // Aims back toward standPos by the distance beyond standRange plus CrossFadeTime.
                // Example: standRange 3, distOrigin 4 and CrossFadeTime 0.2 give a target 1.2
                // units toward standPos.
                Vector2 target2 = this.currentPosition + (this.standPos - this.currentPosition).normalized * (distOrigin - this.standRange + CrossFadeTime);
                UpdateTargetPosition(target2);
                if (GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
                {
                    ChangeState(new CharacterStateIdle());
                }
                return;
            }
        }
        else
        {
            // A step-away ends when movement has stopped, or when the player is 5 or more away and
            // the NPC is outside its range or has no range.
            if (distanceToStop < 0.0001f ||
                (dist >= 5.0f && (this.standRange <= 0.0001f || distOrigin > this.standRange)))
            {
                StopMove(false);
                ChangeState(new CharacterStateIdle());
                return;
            }
        }

        // When the player is 6 or more away the NPC heads home. The inequality check keeps the
        // same target from being set again every frame.
        if (dist >= 6.0f && this.targetPosition != this.standPos)
        {
            UpdateTargetPosition(this.standPos);
            if (GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
            {
                ChangeState(new CharacterStateIdle());
            }
        }
    }

    /// <summary>
    /// base.Update runs first, then the check for the current mode. UI mode only ticks the emotion
    /// and state managers and returns early, which skips the idle fix-up, the riding sync and
    /// PlayAnim below.
    /// </summary>
    protected sealed override void Update()
    {
        base.Update();

        if (playerCharacter)
        {
            DistanceToPlayer = Vector2.Distance(playerCharacter.currentPosition, currentPosition);
        }

        switch (moveType)
        {
            case MoveType.Follow:
            {
                CheckForFollow(followTarget);
            }
            break;
            case MoveType.Fixed:
            {
                if (onRiding == false)
                {
                    if (lookAtPlayer)
                    {
                        CheckForIdleLookAt(playerCharacter);
                    }

                    if (stepAwayFromPlayer)
                    {
                        CheckForStepAwayFrom(playerCharacter);
                    }
                }
            }
            break;
            case MoveType.Waypoint:
            {
                if (onRiding == false)
                {
                    if (lookAtPlayer)
                    {
                        CheckForIdleLookAt(playerCharacter);
                    }

                    UpdateWaypoint(Time.deltaTime);
                }
            }
            break;
            case MoveType.Path:
            {
                FollowPath(Time.deltaTime);
            }
            break;
            
            case MoveType.UI:
            {
                if (emotionManager != null)
                {
                    emotionManager.Update();
                }

                stateManager.Update();
                
                return;
            }
        }

        // An IDLE_FOR_EMOTION state ends as soon as the emotion returns to default.
        if (GetEmotionState() == E_EMOTION_STATE.DEFAULT && GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE_FOR_EMOTION)
        {
            ChangeState(new CharacterStateIdle());
        }
        
        // While riding, the logic position, height and angle are read back from the transform, so
        // the logic values follow whatever moved it.
        if (onRiding)
        {
            SetPosition(MathFunctions.GetLogicPosByPhysicPos(true, transform.position));
            SetHeight(MathFunctions.GetWorldHeightByPhysicPos(true, transform.position));
            SetAngle(transform.eulerAngles.y);
        }
        
        PlayAnim();
    }

    override protected void OnSpawned()
    {
        base.OnSpawned();
        NotifySpawn();
    }

    /// <summary>
    /// spawnLocDirty is cleared before the event is sent, so CHARACTER_SPAWNED goes out once per
    /// dirty flag even if spawning repeats.
    /// </summary>
    public void NotifySpawn()
    {
        var data = GetNpcData();
        if (data != null && data.spawnLocDirty == true )
        {
            data.spawnLocDirty = false;
            ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_SPAWNED, new object[] {data.id, data.npc});
        }
    }
    
    /// <summary>
    /// After the base handling, the record is told the target was reached through UpdatePosBack.
    /// </summary>
    override protected void OnTargetReached()
    {   
        base.OnTargetReached();
        if (npcData != null)
        {
            npcData.UpdatePosBack();
        }
    }

    public void SetNpcData(NpcData npcData)
    {
        this.npcData = npcData;
    }

    public NpcData GetNpcData()
    {
        return npcData;
    }

    public override bool HasWaypoints()
    {
        // An empty list still counts as true here, while CheckForFollow also requires Count > 0.
        return (waypoints != null);
    }

    /// <summary>
    /// The base handler's result is ignored. This returns true only for the two world events aimed
    /// at this NPC and false for everything else, including dialog events it acted on.
    /// </summary>
    public override bool OnMessage(EventBase msg)
    {
        base.OnMessage(msg);

        var evWidget = msg as WidgetEvent;
        var evWorld = msg as WorldEvent;
        if( evWidget != null )
        {
            var msgType = (E_WIDGET_EVENT)msg.MsgType;
            switch( msgType )
            {
                case E_WIDGET_EVENT.NPC_DIALOG_OPEN:
                {
                    var talkNpc = msg.GetParam(0) as Talk;
                    // The event belongs to this NPC only when the Talk component sits on this same
                    // active object.
                    if( talkNpc != null && talkNpc.gameObject.activeSelf && ReferenceEquals( talkNpc.gameObject, this.gameObject ) )
                    {                    
                        // The agent context is saved before the talking state begins and restored
                        // when the dialog closes.
                        var agentData = ManagerBase<AgentManager>.Instance.GetData(GetNpcData().id );
                        if( agentData != null && agentData.character != null )
                        {
                            ManagerBase<AgentManager>.Instance.SaveCharacterContext( agentData );
                        }
                        ChangeState(new CharacterStateTalking( playerCharacter, 1 ));
                    }
                    break;
                }

                case E_WIDGET_EVENT.NPC_DIALOG_CLOSE:
                {
                    var talkNpc = msg.GetParam(0) as Talk;
                    if( talkNpc != null && talkNpc.gameObject.activeSelf && ReferenceEquals( talkNpc.gameObject, this.gameObject ) )
                    {
                        // Only an NPC still in the talking state is set idle and has its context
                        // restored. A close that arrives in any other state changes nothing.
                        if( GetCurrentCharacterState() == E_CHARACTER_STATE.TALKING )
                        {
                            ChangeState(new CharacterStateIdle());
                            var agentData = ManagerBase<AgentManager>.Instance.GetData(GetNpcData().id );
                            if( agentData != null && agentData.character != null )
                            {
                                ManagerBase<AgentManager>.Instance.RestoreCharacterContext( agentData );
                            }
                        }  
                    }
                    break;
                }

                default:
                    break;
            }
        }
        else if( evWorld != null )        
        {
            var msgType = (E_WORLD_EVENT)msg.MsgType;
            switch( msgType )
            {
            case E_WORLD_EVENT.SCENE_PREPARING:
                {
                    // Outdoors, a reset happens only when there is no previous building. Indoors,
                    // any indoor scene args trigger a reset.
                    bool reset = false;
                    if( this.isOutdoor )
                    {
                        var _args = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                        reset = _args != null && _args.prevBuildingID == InstanceID.InvalidID;
                        // Visibility changes only when no spawn location is pending. The object is
                        // activated when outdoor args are present and deactivated otherwise.
                        if( npcData == null || npcData.spawnLocDirty == false )
                        {
                            this.gameObject.SetActive( _args != null );
                        }
                    }
                    else
                    {
                        reset = msg.GetParam(0) is IndoorSceneChangedEventArgs;
                    }

                    if( reset && this.identity != null && !this.onRiding)
                    {
                        // A pending spawn location takes precedence over the stored position, so
                        // ResetPosition is skipped.
                        if( npcData == null || npcData.spawnLocDirty == false )
                        {
                            ResetPosition();
                        }
                    }
                }
                break;

            case E_WORLD_EVENT.CHARACTER_APPROACH_TO_GIVE:
                {
                    if (ReferenceEquals(msg.GetParam(0) as GameObject, this.gameObject))
                    {
                        // Parameter 1 is the object passed to the receive state.
                        ChangeState(new CharacterStateReceive(msg.GetParam(1) as GameObject));
                        return true;
                    }
                }
                break;

            case E_WORLD_EVENT.REQ_NPC_GIVE:
                {
                    if (ReferenceEquals(msg.GetParam(0) as GameObject, this.gameObject))
                    {
                        var t = playerCharacter.gameObject;
                        // MoveTo gets the player's current position, 1.5 and a give state aimed at
                        // the player.
                        MoveTo(t.transform.position, 1.5f, new CharacterStateGive(t));
                        return true;
                    }
                    break;
                }

            case E_WORLD_EVENT.REQ_NPC_RECEIVE:
                break;

            default:
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes a scene-change position into the given record from a spawn point. Outdoors it uses
    /// the station entry when there is no previous building and otherwise that building's entry;
    /// indoors it uses the spawn point for the previous interior. A riding NPC writes nothing, and
    /// its active flag follows the outdoor check.
    /// </summary>
    public void UpdatePositionDataAtBeginningScene( NpcData npcData, SceneChangedEventArgs args, out bool active )
    {
        if( this.onRiding )
        {
            active = ManagerBase<DataManager>.Instance.IsOutdoor();
            return;
        }

        bool hasSpawnPoint = false;
        Vector3 position, eulerAngles;
        Vector2 pos2D = new Vector2();
        float height = 0;
        float angle = 0;
        bool isForLocation = false;
        active = true;
        if( ManagerBase<DataManager>.Instance.IsOutdoor() )
        {
            var outArgs = args as OutdoorSceneChangedEventArgs;
            if( outArgs.prevBuildingID == InstanceID.InvalidID )
            {
                hasSpawnPoint = SceneHelper.GetOutdoorSpawnPoint( OutdoorSpawnPoint.PointType.StationEntry, InstanceID.InvalidID, out position, out eulerAngles);
                // Only the station-entry case sets isForLocation, and the extractor below receives
                // its negation.
                isForLocation = true;
            }
            else if( outArgs.prevBuildingID != InstanceID.InvalidID )
            {
                hasSpawnPoint = SceneHelper.GetOutdoorSpawnPoint( OutdoorSpawnPoint.PointType.BuildingEntry, outArgs.prevBuildingID, out position, out eulerAngles);
            }
            else
            {
                hasSpawnPoint = SceneHelper.GetOutdoorSpawnPoint( OutdoorSpawnPoint.PointType.TownEntry, InstanceID.InvalidID, out position, out eulerAngles);
            }
        }
        else if( ManagerBase<DataManager>.Instance.IsOutdoor() == false )
        {
            var townArgs = args as TownSceneChangedEventArgs;

            hasSpawnPoint = SceneHelper.GetIndoorSpawnPoint( out position, out eulerAngles, townArgs.prevInteriorID );
        }
        else
        {
            active = false;
            return;
        }

        if(hasSpawnPoint)
        {
            // The teleportLink comparison tells the extractor whether the player's link points at
            // this NPC.
            SceneHelper.ExtractPositionFromSpawnPoint( ManagerBase<DataManager>.Instance.IsOutdoor(), characterSize, this.playerCharacter.teleportLink == this.gameObject, isForLocation == false, 
                                                       position, eulerAngles, out pos2D, out height, out angle);
        }
        else
        {
            DCon.LogError("Cannot find spawn point. Check out " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " scene");
            // When no spawn point is found, the record is left unchanged and active stays true.
            return;
        }

        // The current scene's interior id is stored along with the new position and angle.
        npcData.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        npcData.pos.x = pos2D.x;
        npcData.pos.y = pos2D.y;
        npcData.pos.height = height;
        npcData.pos.angle = angle;
    }

    public void EnableAlpha()
    {
        var render = playerCharacter.gameObject;
        if( render == null )
        {
            return;
        }
    }

    public void DisableAlpha()
    {
        var render = playerCharacter.gameObject;
        if( render == null )
        {
            return;
        }
    }
#endregion
}
