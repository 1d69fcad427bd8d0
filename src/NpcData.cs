/*
 * Holds one NPC's runtime state: its identity, static record, spawned object, logical position,
 * movement settings, waypoint list and an appearance built from the static record. After a spawn
 * location is assigned, UpdatePositionFromSpawnLoc checks that the location suits the current
 * scene and picks a position by target type. The mode setters (stand, move-to, move-along, follow)
 * each start from ClearMove and then set moveType and the fields that mode reads. Waypoint sets
 * are borrowed from a WaypointPool and kept in allocatedWaypoints until ReleaseWaypoints returns
 * them. UpdatePosBack copies the spawned NPC's live position back into pos.
 */
using System.Collections.Generic;
using Reactive;
using QuavaRix.Blueprint;
using UnityEngine;

public class NpcData
{
    public InstanceID id;               // NPC 인스턴스 ID
    public Npc npcRef;                  // NPC 정적 데이터
    public NPC npc;                     // NPC 객체 (Spawn 되면 할당됨)
    private AgentLocation _spawnLoc;    // 스폰 목적지
    public bool spawnLocDirty;          // 스폰 위치 갱신 필요 여부 (리스폰 시 초기화)
    public Waypoints allocatedWaypoints; // WaypointPool로부터 할당받은 웨이포인트
    public LocalPosition pos;           // 캐릭터 위치
    public float standRange;            // Stand Mode 시 회피해 서 있어야 하는 범위(-1.0 이하인 경우) 또는 목표지점과의 거리
    public bool run;                    // 뛰는지 여부 (Move To, Follow 유효)
    public bool lookAtPlayer;           // 플레이어를 바라보는지
    public bool stepAwayFromPlayer;     // 플레이어와 너무 가까워지는 경우 자리를 피하는지
    public CharacterBase.MoveType moveType; // AI 이동 타입
    public CharacterBase.WaypointPlayMode waypointPlayMode; // 웨이포인트 타입에서 플레이 타입
    public float followRange;           // follow 모드 시 따라가는 거리 (-1.0 이하인 경우) 또는 목표지점과의 거리
    public PhysicalObject followTarget; // follow 목표 (기본적으로 NPC가 액터의 발을 따라감)
    public bool spokeGreeting;          // 인사를 했는지

    // NPC가 건네주는 waypoints
    public List<Vector3> waypoints = new List<Vector3>();

    #region 외형
    // 외형
    public CharacterAppearenceData appearence = new CharacterAppearenceData();
    #endregion

    /// <summary>
    /// Hidden so that callers outside the class must supply an id and a static record.
    /// </summary>
    private NpcData()
    {
    }

    /// <summary>
    /// Builds the appearance from the static record: gender, hair and skin colors, then seven
    /// equipment slots from hair to left hand. npcRef must be non-null because every value is read
    /// from it.
    /// </summary>
    public NpcData(InstanceID id, Npc npcRef)
    {
        this.id = id;
        this.npcRef = npcRef;

        // NOTE: 외형정보를 사전에 구성하고 있지만, 나중에 변경할 수 있고,
        // 또한 로비에서와 인게임에서의 외모는 다를 수 있기 때문에 씬 로드시마다 변경해 줘야 한다.
        appearence.Initialize();
        appearence.Gender = npcRef.Gender;
        appearence.SetHairColor(npcRef.HairColorID);
        appearence.SetSkinColor(npcRef.SkinColorID);
        appearence.SetEquipment(npcRef.Hair);
        appearence.SetEquipment(npcRef.Face);
        appearence.SetEquipment(npcRef.Body);
        appearence.SetEquipment(npcRef.HeadAcc);
        appearence.SetEquipment(npcRef.BodyAcc);
        appearence.SetEquipment(npcRef.RightHand);
        appearence.SetEquipment(npcRef.LeftHand);
    }

    /// <summary>
    /// Assigning a location sets spawnLocDirty and assigning null clears it, so the flag follows
    /// the last assignment unless it is changed directly.
    /// </summary>
    public AgentLocation spawnLoc
    {
        get
        {
            return _spawnLoc;
        }
        set
        {
            _spawnLoc = value;
            spawnLocDirty = (value != null);
        }
    }

    // 웨이포인트 이동 속도
    public float waypointSpeed
    {
        // Constant 0.3 for every NPC and every waypoint set.
        get { return 0.3f; }
    }

    /// <summary>
    /// Resets move type, the waypoint list, follow settings and the look and step-away flags. run,
    /// standRange, waypointPlayMode, pos and allocatedWaypoints are left as they are, so a pooled
    /// waypoint set survives this reset and must still be returned through ReleaseWaypoints.
    /// </summary>
    private void ClearMove()
    {
        this.moveType = CharacterBase.MoveType.Undefined;
        this.waypoints.Clear();
        this.followRange = 0;
        this.followTarget = null;
        this.lookAtPlayer = false;
        this.stepAwayFromPlayer = false;
    }

    // connectStartPos: 현재 위치를 첫 웨이포인트로 넣는다
    public void SetWaypoints(List<Vector3> waypoints, bool connectStartPos)
    {
        this.waypoints.Clear();
        // A null or empty input leaves the list empty even when connectStartPos is set, so no lone
        // start point is added.
        if (!NTUtils.isNullOrEmpty(waypoints))
        {
            if (connectStartPos)
            {
                // The Vector2 converts to a Vector3 with z = 0; with pos (3, 5) and two input
                // points, the list becomes (3, 5, 0) followed by those two points.
                this.waypoints.Add(new Vector2(this.pos.x, this.pos.y));
            }
            this.waypoints.AddRange(waypoints);
        }
    }

    /// <summary>
    /// Replaces the whole list with one point.
    /// </summary>
    public void SetWaypoint(Vector3 point)
    {
        this.waypoints.Clear();
        this.waypoints.Add(point);
    }

    // height, angle 체크하지 않는다
    public void SetPosition(Vector2 pos, float height, float angle)
    {
        // interiorID and direction are not set here; the spawn helpers set them before calling.
        this.pos.x = pos.x;
        this.pos.y = pos.y;
        this.pos.height = height;
        this.pos.angle = angle;
        // The waypoint list is reduced to the new position alone, so an NPC placed this way has no
        // pending path.
        this.SetWaypoint(pos);
    }

    // NPC:pos -> NPCManager:npcDic
    public void UpdatePosBack()
    {
        // Returns without change while the NPC is not spawned or its GameObject is inactive, so
        // pos keeps its last stored value.
        if (this.npc == null || !this.npc.gameObject.activeSelf)
        {
            return;
        }
        // Copying the live position through SetPosition also resets the waypoint list to that
        // single point.
        SetPosition(npc.currentPosition, npc.currentHeight, npc.currentAngle);
    }

    // spawnLoc -> pos
    // 앞 단계에서 spawnLoc 결정됨
    // 씬 로드 직후 호출됨
    public bool UpdatePositionFromSpawnLoc(WaypointPool waypointPool)
    {
        // 1. town scene의 방/복도(indoor) 스폰 조건
        if (this.spawnLoc.indoor)
        {
            // spawnLoc must be non-null here. For indoor targets other than house, aquarium and
            // beauty shop interiors, the Shop table is read for both the current scene's interior
            // and the target's. The spawn fails when the current interior has no shop record or
            // its shop type differs from the target's.
            if (!(this.spawnLoc.interiorID.idType == IdentifierType.HouseInterior
                || this.spawnLoc.interiorID.idType == IdentifierType.AquariumInterior
                || this.spawnLoc.interiorID.idType == IdentifierType.BeautyShopInterior))
            {
                int currentShopId = (int)(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.id);
                Shop currentShop = BlueprintStorage.Instance.Tables.Shop[currentShopId];
                Shop targetShop = BlueprintStorage.Instance.Tables.Shop[(int)this.spawnLoc.interiorID.id];
                if (currentShop == null || currentShop.ShopType != targetShop.ShopType)
                {
                    // room변경이 되지 않았는데 스폰되는 케이스에 대한 예외처리
                    return false;
                }
            }
        }
        // 2. 실내이고, 대상이 실내가 아닌 경우
        else if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            // An outdoor target fails while the current scene is not outdoors. Indoor house,
            // aquarium and beauty shop targets pass without any scene check.
            return false;
        }

        // 검증 끝
        ClearMove();

        // Movement is cleared only after validation succeeds, so a rejected spawn keeps the
        // previous move state. Each case casts targetPos with as to the subclass for its
        // targetType; Npc, Door and any type not listed return false.
        switch (this.spawnLoc.targetPos.targetType)
        {
            case Targets.Pos:
                return this.UpdateSpawnPosFromTargetPos(this.spawnLoc.targetPos as TargetPos);

            case Targets.Grid:
                return this.UpdateSpawnPosFromTargetGrid(this.spawnLoc.targetPos as TargetGrid);

            case Targets.SpawnPoint:
                return this.UpdateSpawnPosFromTargetSpawnPoint(this.spawnLoc.targetPos as TargetSpawnPoint);

            case Targets.Waypoint:
                return this.UpdateSpawnPosFromTargetWaypoint(this.spawnLoc.targetPos as TargetWaypoint, waypointPool);

            case Targets.Player:
                return this.UpdateSpawnPosFromTargetPlayer(this.spawnLoc.targetPos as TargetPlayer);

            case Targets.Npc:
                break;

            case Targets.Object:
                return this.UpdateSpawnPosFromTargetObject(this.spawnLoc.targetPos as TargetObject);

            case Targets.Building:
                return this.UpdateSpawnPosFromTargetBuilding(this.spawnLoc.targetPos as TargetBuilding);

            case Targets.Room:
                return this.UpdateSpawnPosFromTargetRoom(this.spawnLoc.targetPos as TargetRoom);

            case Targets.Door:
                break;
        }
        return false;
    }

    /// <summary>
    /// Raycasts to the ground at the logical point and converts the hit back to logical space, so x
    /// and y match the ground hit and height is the hit's y. The angle keeps its old value.
    /// </summary>
    private bool UpdateSpawnPosFromTargetPos(TargetPos target)
    {
        Vector3 physicPos;
        physicPos = MathFunctions.GetRayCastPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), new Vector2(target.x, target.y), LayerDef.maskForGroundHeight);
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicPos);
        this.pos.x = logicPos.x;
        this.pos.y = logicPos.y;
        this.pos.height = physicPos.y;
        this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        this.pos.direction = Direction.Undefined;
        return true;
    }

    /// <summary>
    /// Same as the TargetPos case, except that the grid cell is first converted to a logical
    /// position.
    /// </summary>
    private bool UpdateSpawnPosFromTargetGrid(TargetGrid target)
    {
        var physicPos = MathFunctions.GetRayCastPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), MathFunctions.GetLogicPosByGridPos(new GridPos(target.x, target.y)), LayerDef.maskForGroundHeight);
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicPos);
        this.pos.x = logicPos.x;
        this.pos.y = logicPos.y;
        this.pos.height = physicPos.y;   // 좌표를 구하고 높이도 구해서 넘어오기 때문에 그대로 사용
        this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        this.pos.direction = Direction.Undefined;
        return true;
    }

    // target.name 값은 inspector로부터 알 수 있음
    private bool UpdateSpawnPosFromTargetSpawnPoint(TargetSpawnPoint target)
    {
        Vector3 physicPos;
        Vector3 direction;
        // Fails when no spawn point with that name is found, and pos is then untouched. The
        // returned direction is not used.
        if (!SceneHelper.FindSpawnPoint(target.name, out physicPos, out direction))
        {
            return false;
        }
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicPos);
        this.pos.x = logicPos.x;
        this.pos.y = logicPos.y;
        this.pos.height = physicPos.y;
        this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        this.pos.direction = Direction.Undefined;
        return true;
    }

    /// <summary>
    /// Returns the held set to the pool by its waypointID and clears the field, so a repeated call
    /// does nothing.
    /// </summary>
    private void ReleaseWaypoints(WaypointPool waypointPool)
    {
        if (this.allocatedWaypoints != null)
        {
            waypointPool.Release(this.allocatedWaypoints.waypointID);
            this.allocatedWaypoints = null;
        }
    }

    private bool UpdateSpawnPosFromTargetWaypoint(TargetWaypoint target, WaypointPool waypointPool)
    {
        bool result = false;
        Waypoints waypoints = null;

        // The previous set is released before the new request, so after a failed request the NPC
        // holds none.
        this.ReleaseWaypoints(waypointPool);
        // id 0 asks for a random set from the group in the current interior at the town's level;
        // any other id asks for that exact set.
        if (target.id == 0)
        {
            // 임의의 point를 지정할 시 그룹 내 Weight = 1
            result = waypointPool.GetRandom(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID, new List<string> { target.group }, ManagerBase<DataManager>.Instance.GetTown().Level, true, out waypoints);
            if (!result)
            {
                DCon.LogError("[NPC:" + this.npcRef.L10N().ExtName + "] Path not found: GroupID=" + target.group);
            }
        }
        else
        {
            result = waypointPool.Get(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID, new List<string> { target.group }, ManagerBase<DataManager>.Instance.GetTown().Level, target.id, out waypoints);
            if (!result)
            {
                DCon.LogError("[NPC:" + this.npcRef.L10N().ExtName + "] Path not found: GroupID=" + target.group + " ID=" + target.id);
            }
        }

        if (result)
        {
            this.allocatedWaypoints = waypoints;
            // 이동의 대상이 아니므로 purpose와 처리 속도는 의미가 없음
            Vector2 firstPos = new Vector2(waypoints.data[0].x, waypoints.data[0].y);
            float logicHeight = MathFunctions.GetRaycastHeightByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), firstPos, LayerDef.maskForGroundHeight);
            this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
            this.pos.direction = Direction.Undefined;
            // Height is the ground raycast height plus 1.0, so ground at 2.5 gives 3.5, with angle
            // 0. SetPosition also makes that first point the only entry in the waypoint list.
            this.SetPosition(firstPos, logicHeight + 1.0f, 0);
        }

        return result;
    }

    // 반경 2M를 4등분
    private bool UpdateSpawnPosFromTargetPlayer(TargetPlayer target)
    {
        Vector2 pos;
        float height, angle;
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // The search result is not checked, and this case returns true unconditionally.
        SceneHelper.FindEmptyPositionAroundActor(player, 2.0f, 4, out pos, out height, out angle);
        this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        this.pos.direction = Direction.Undefined;
        this.SetPosition(pos, height, angle);
        return true;
    }

    private bool UpdateSpawnPosFromTargetObject(TargetObject target)
    {
        Vector2 pos;
        float height;
        float angle = 0.0f;

        {
            // Yields Vector3.zero when no object is referenced. Height comes from
            // GetWorldHeightByPhysicPos rather than from the hit's y, as the other cases use.
            Vector3 physicPos = this.GetPhysicPosFromTargetObject(target);
            pos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicPos);
            height = MathFunctions.GetWorldHeightByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicPos);
        }

        this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        this.pos.direction = Direction.Undefined;
        this.SetPosition(pos, height, angle);
        return true;
    }

    private bool UpdateSpawnPosFromTargetBuilding(TargetBuilding target)
    {
        return true;
    }

    private bool UpdateSpawnPosFromTargetRoom(TargetRoom target)
    {
        Vector2 logicPos;
        float height = 0;
        float angle = 0;

        logicPos = Vector2.zero;

        this.pos.interiorID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        this.pos.direction = Direction.Undefined;
        this.SetPosition(logicPos, height, angle);
        return true;
    }
    #region 작동
    // NPCController.ReadyAction(), NPCController.DoSpawnLocation()
    // NPC.StartAction()
    // isMoving 업데이트: NPC.StopAction(), NPCController.DoTargetMove()
    public void SetStandMode(bool lookAtPlayer, bool stepAwayFromPlayer, float standRange)
    {
        // 클리어 체크 반드시 필요
        ClearMove();

        // 현재 자리에 서 있는 처리 : move 설정 안하면서 설정 값들 초기화 되면서 현재 자리에 서 있는 상태 갖게 함
        this.moveType = CharacterBase.MoveType.Fixed;
        this.lookAtPlayer = lookAtPlayer;
        this.stepAwayFromPlayer = stepAwayFromPlayer;
        // ClearMove does not reset standRange, so this is the only place it changes.
        this.standRange = standRange;
    }

    /// <summary>
    /// Resolves the referenced GameObject's world position; with no reference or no object, the
    /// result stays Vector3.zero.
    /// </summary>
    private Vector3 GetPhysicPosFromTargetObject(TargetObject target)
    {
        Vector3 physicPos = Vector3.zero;
        GameObject targetObject = null;

        if (target.objectRef != null)
        {
            GameObjectVariable goVariable = target.objectRef.GetReference() as GameObjectVariable;
            targetObject = goVariable.GameObject;
        }

        if (targetObject != null)
        {
            if (target.distance > 0.0f && this.npc != null)
            {
                // The approach position is measured from this NPC's own GameObject; before the
                // NPC is spawned, the target's own position is used instead.
                physicPos = SceneHelper.GetApproachPos(this.npc.gameObject, targetObject, target.distance);
            }
            else
            {
                physicPos = targetObject.transform.position;
            }
            // Offsets are applied in logical space and the point is raycast back to the ground, so
            // the height follows the terrain at the shifted spot. For example, offsetX 1 and
            // offsetY 0 move the point one logical unit along x before the raycast.
            if (target.offsetX != 0.0f || target.offsetY != 0.0f)
            {
                // 좌표 재계산 처리
                Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicPos);
                logicPos.x += target.offsetX;
                logicPos.y += target.offsetY;
                physicPos = MathFunctions.GetRayCastPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), logicPos, LayerDef.maskForGroundHeight);
            }
        }

        return physicPos;
    }

    // TargetBase에서 head, tail을 가지는 타입은 무조건 고려하지 않공 target점에서 head 까지의 이동만 처리함
    // 마지막 tail 포인트에서의 연출은 실행 블록의 역할이므로 이동(Move : NavMeshAgent 사용)과 혼용할 수 없음(위치 이동 값이 다르기 때문에 연출이 끊겨 보일 수 있음)
    public void SetMoveToMode(bool run, bool lookAtPlayer, TargetBase target, out Vector3 targetPhysicPos)
    {
        // 클리어 체크 반드시 필요
        ClearMove();

        targetPhysicPos = Vector3.zero;
        // targetPhysicPos is handed to the caller to move toward. For unsupported target types it
        // stays zero, and the method returns with moveType left Undefined by ClearMove.
        switch (target.targetType)
        {
            case Targets.Pos:
                TargetPos targetPos = target as TargetPos;
                targetPhysicPos = MathFunctions.GetRayCastPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), new Vector2(targetPos.x, targetPos.y), LayerDef.maskForGroundHeight);
                break;

            case Targets.Grid:
                TargetGrid targetGrid = target as TargetGrid;
                targetPhysicPos = MathFunctions.GetRayCastPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), MathFunctions.GetLogicPosByGridPos(new GridPos(targetGrid.x, targetGrid.y)), LayerDef.maskForGroundHeight);
                break;

            case Targets.Object:
                targetPhysicPos = this.GetPhysicPosFromTargetObject(target as TargetObject);
                break;

            case Targets.Player:
                // Resolves to a point from NTAgentHelper near the player, with 1.5 passed as the
                // distance.
                targetPhysicPos = NTAgentHelper.GetPosNearPlayer(1.5f);
                break;

            case Targets.Waypoint:
                TargetWaypoint targetWp = target as TargetWaypoint;
                // Waypoint targets use the NPCManager outdoor spawn location for the waypoint id,
                // not the pool.
                targetPhysicPos = ManagerBase<NPCManager>.Instance.GetOutdoorSpawnLoc(targetWp.id);
                break;

            default:
                DCon.LogError("Not implemented!");
                return;
        }

        // Move-to uses the Fixed move type; the destination reaches the caller only through
        // targetPhysicPos.
        this.moveType = CharacterBase.MoveType.Fixed;
        this.run = run;
        this.lookAtPlayer = lookAtPlayer;
    }
    
    // NPC.StartAction()
    // isMoving 업데이트: NPCController.DoWaypointMove(), 
    // NOTE: 웨이포인트 해제시기는 호출자에서 바로 해제하지 않고(NPC 스폰이 되지 않을 수 있음) ManagerBase<NPCManager>.Instance.update 에서 해제한다 혹은 NPCController에서 해제시점 결정
    public void SetMoveAlongMode(CharacterBase.WaypointPlayMode playMode, bool connectStartPos, TargetBase target, WaypointPool waypointPool)
    {
        TargetWaypoint targetWaypoint = null;
        // Only waypoint targets are accepted. Any other type returns before ClearMove, so the
        // current move state and allocation stay as they were.
        switch (target.targetType)
        {
            case Targets.Waypoint:
                targetWaypoint = target as TargetWaypoint;
                break;

            default:
                DCon.LogError("Not implemented!");
                return;
        }

        bool result = false;
        Waypoints waypoints = null;

        // ClearMove leaves allocatedWaypoints intact, so the check below still sees the
        // preallocated set; without one, moveType stays Undefined.
        if (string.IsNullOrEmpty(targetWaypoint.group))
        {
            // 그룹이 없으면 사전 할당된 웨이포인트를 사용한다
            this.ClearMove();
            if (this.allocatedWaypoints != null)
            {
                result = true;
                waypoints = this.allocatedWaypoints;
            }
            else
            {
                DCon.LogError("[NPC:" + this.npcRef.L10N().ExtName + "] No preallocated path");
            }
        }
        else
        {
            int interiorRef = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID;
            List<string> groups = new List<string> { targetWaypoint.group };

            // The held set is kept when the pool reports that its ID belongs to the requested
            // group and id in this interior; otherwise it is released before a new request.
            if (this.allocatedWaypoints != null && waypointPool.IsWaypointInGroup(this.allocatedWaypoints.waypointID, interiorRef, groups, targetWaypoint.id))
            {
                // 사전 할당된 것과 같은 경우 변경하지 않는다
                waypoints = this.allocatedWaypoints;
                result = true;
            }
            else
            {
                this.ReleaseWaypoints(waypointPool);
            }

            // Runs after the keep-or-release decision and empties the old waypoint list before the
            // new one is filled.
            this.ClearMove();

            if (result == false)
            {
                int townLevel = ManagerBase<DataManager>.Instance.GetTown().Level;
                // As in spawning, id 0 picks a random set and any other id a specific one; on
                // failure moveType stays Undefined.
                if (targetWaypoint.id == 0)
                {
                    // 임의의 point를 지정할 시 그룹 내 Weight = 1
                    result = waypointPool.GetRandom(interiorRef, groups, townLevel, true, out waypoints);
                    if (!result)
                    {
                        DCon.LogError("[NPC:" + this.npcRef.L10N().ExtName + "] Path not found: GroupID=" + targetWaypoint.group);
                    }
                }
                else
                {
                    result = waypointPool.Get(interiorRef, groups, townLevel, targetWaypoint.id, out waypoints);
                    if (!result)
                    {
                        DCon.LogError("[NPC:" + this.npcRef.L10N().ExtName + "] Path not found: GroupID=" + targetWaypoint.group + " ID=" + targetWaypoint.id);
                    }
                }
            }
        }

        if (result)
        {
            this.moveType = CharacterBase.MoveType.Waypoint;
            this.allocatedWaypoints = waypoints;
            this.waypointPlayMode = playMode;
            if (connectStartPos)
            {
                // Runs before SetWaypoints so that the prepended start point is the NPC's live
                // position; the single point it leaves in the list is cleared again by
                // SetWaypoints.
                UpdatePosBack();
            }
            // With connectStartPos and a three-point set, the list ends with four entries.
            this.SetWaypoints(this.allocatedWaypoints.data, connectStartPos);
        }
    }

    // NPC.StartAction()
    // isMoving 업데이트: NPCController.DoFollowMove()
    public void SetFollowMode(bool run, TargetBase target)
    {
        this.ClearMove();

        PhysicalObject followTarget = null;
        // Unsupported types return after ClearMove, leaving moveType Undefined.
        switch (target.targetType)
        {
            case Targets.Player:
                followTarget = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
                break;

            case Targets.Building:
                // Follows the PhysicalObject component on the house controller's GameObject.
                followTarget = ManagerBase<BuildingManager>.Instance.FindHouseController().GetGameObject().GetComponent<PhysicalObject>();
                break;

            case Targets.Object:
                break;

            default:
                DCon.LogError("Not implemented!");
                return;
        }

        this.moveType = CharacterBase.MoveType.Follow;
        this.run = run;
        this.followTarget = followTarget;
        // followRange는 ClearMove에서 초기화된 값 사용(0)
    }
    #endregion
}
