/*
 * Drives the locally controlled avatar. It registers with InputManager in Start and unregisters in
 * OnDestroy, turning taps into pathfinding moves, fishing or prop release, and drags past a
 * threshold into camera panning. Each frame Update dispatches on moveType before the base update,
 * and the path, target and stop callbacks return moveType to UserControlled and clear the UI move
 * marker. Widget and world event messages switch the character into talking, receiving, giving or
 * phone-answer states. At scene start UpdatePositionDataAtBeginningScene chooses the spawn pose
 * and writes it into the avatar data, while ApplyLuminance lazily creates and drives a lantern
 * effect.
 */
using System;
using Core;
using Pathfinding;
using Reactive;
using QuavaRix.Blueprint;
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class PlayerCharacter : CharacterBase, InputListener
{
    /// <summary>
    /// Cleared in Awake; at scene start, whether it is non-null is passed to
    /// SceneHelper.ExtractPositionFromSpawnPoint.
    /// </summary>
    [HideInInspector]
    public GameObject teleportLink;
    [HideInInspector]
    public GameObject emotionTarget;
    [HideInInspector]
    public GameObject directionArrow;

    private Collider hitCollider;

    /// <summary>
    /// True from the first touch move past a drag distance of 25 until the touch ends; OnTouchEnd
    /// treats a release with this false as a tap.
    /// </summary>
    private bool dragging = false;

    /// <summary>
    /// Read only by ResetMove, where it selects a run speed of 4.5 or 0.
    /// </summary>
    public bool canRun;

    /// <summary>
    /// Lantern effect instance, created on the first ApplyLuminance call after the scene FX group
    /// exists and parented to that group, not to the character.
    /// </summary>
    private GameObject flashLight;

    /// <summary>
    /// Set when a drag starts and when it ends; MinValue means no drag yet, so IsCameraDragging
    /// stays false until the first drag.
    /// </summary>
    DateTime lastCameraDragTime = DateTime.MinValue;

    protected override void Awake()
    {
        base.Awake();

        InitBones("human", Gender.Both);

        teleportLink = null;

        emotionTarget = null;
    }


    protected override void Start()
    {
        base.Start();

        // Registration here is paired with removal in OnDestroy, so input callbacks stop before
        // the object goes away.
        ManagerBase<InputManager>.Instance.AddInputListener(this);

        // Setting the target to the current position leaves no pending move when control begins.
        targetPosition = currentPosition;

        moveType = MoveType.UserControlled;

        NetMode = global::NetMode.Master;

        ImmediatePartsLoading = true;

        moveSpeed = 1.0f;
        SetAnimationSpeed(1.0f);

        // init FX
        InitFX();
    }

    /// <summary>
    /// Makes sure a child named "_FX" exists, creating it at zero local offset and rotation if
    /// absent; the transform is not stored, so it can only be reached again by name.
    /// </summary>
    private void InitFX()
    {
        Transform fx = transform.Find("_FX");
        if (fx == null)
        {
            fx = new GameObject("_FX").transform;
            fx.parent = transform;
            fx.transform.localPosition = Vector3.zero;
            fx.transform.localRotation = Quaternion.identity;
        }
    }

    protected override void OnDestroy()
    {
        ManagerBase<InputManager>.Instance.RemoveInputListener(this);

        base.OnDestroy();
    }


    /// <summary>
    /// Sealed, so subclasses cannot change this order of movement dispatch followed by the base
    /// update.
    /// </summary>
    protected sealed override void Update()
    {
        switch(moveType)
        {
            case MoveType.Waypoint: UpdateWaypoint(Time.deltaTime); break;
            case MoveType.Follow: CheckForFollow(followTarget); break;
            case MoveType.UserControlled:
                // In user control the only per-frame work is leaving IDLE_FOR_EMOTION for idle
                // once the emotion state is back to DEFAULT.
                if (GetEmotionState() == E_EMOTION_STATE.DEFAULT && GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE_FOR_EMOTION)
                {
                    ChangeState(new CharacterStateIdle(), false);
                }
                break;
            case MoveType.Path: FollowPath(Time.deltaTime); break;

            default: break;
        }

        base.Update();
    }

    /// <summary>
    /// Follows only from IDLE and with a non-null target, when the distance is from 2 up to but not
    /// including 5, or below mountableHeight. For example, a target 3 away is followed, while one 6
    /// away is followed only if mountableHeight is above 6.
    /// </summary>
    void CheckForFollow(PhysicalObject target)
    {
        if (GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
        {
            if (target == null)
            {
                return;
            }

            float distance_to_target = (target.currentPosition - currentPosition).magnitude;
            if (distance_to_target >= 2.0f && distance_to_target < 5.0f)
            {
                ChangeState(new CharacterStateFollow(target, 1.0f, 1.3f), false);
            }
            else if (distance_to_target < mountableHeight)
            {
                ChangeState(new CharacterStateFollow(target, 1.0f, 1.3f), false);
            }
        }
    }

    /// <summary>
    /// When pathfinding gives no route, the player is told through the MPC_NoPath dialog message;
    /// nothing else changes here.
    /// </summary>
    protected override void OnPathNotFound(Vector2 requestedTargetPos)
    {
        ManagerBase<DialogManager>.Instance.SpeakMessage("MPC_NoPath");
    }

    /// <summary>
    /// Only a path move hands control back to the user; other move types keep their mode, but the
    /// UI move marker is cleared in every case.
    /// </summary>
    protected override void OnStopPathMove()
    {
        if (moveType == MoveType.Path)
            moveType = MoveType.UserControlled;

        ManagerBase<UIManager>.Instance.ClearMoveTarget();
    }

    /// <summary>
    /// Any move type returns to UserControlled on arrival, and the marker is cleared before the
    /// base handling runs.
    /// </summary>
    protected override void OnTargetReached()
    {
        moveType = MoveType.UserControlled;


        ManagerBase<UIManager>.Instance.ClearMoveTarget();

        base.OnTargetReached();
    }

    /// <summary>
    /// Pulls the target back so the character stops within range, using distanceToStop as it stands
    /// after UpdateTargetPosition. When already within range, the target collapses to the current
    /// position. Otherwise the target is set distanceToStop minus range along the line from the
    /// current position: with distanceToStop 10 and range 3, the character walks 7 units.
    /// </summary>
    public virtual void UpdateRangePosition(Vector3 target_physic_pos, float range)
    {
        UpdateTargetPosition(target_physic_pos);

        if (distanceToStop <= range)
        {
            targetPosition = currentPosition;
        }
        else
        {
            float backward_distance = distanceToStop - range;

            targetPosition = Vector2.MoveTowards( currentPosition, targetPosition, backward_distance);
        }
    }

    /// <summary>
    /// Issues the move and returns true only when the ray hits layerMask within distance; a miss
    /// leaves movement unchanged.
    /// </summary>
    private bool MoveToTouch(Ray ray, Vector3 screenPos, float distance, int layerMask)
    {
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, distance, layerMask))
        {
            OnUserRequestMove(screenPos, hit);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A Vector3.zero result from the first lookup counts as no result, and the point is then
    /// rebuilt by converting the hit to logic coordinates and back. The move and its touch sound
    /// happen only in UserControlled or Path mode, so taps are ignored while following or walking
    /// waypoints.
    /// </summary>
    private void OnUserRequestMove(Vector3 screenPos, RaycastHit hit)
    { 
        Vector3 touchTargetPos = MathFunctions.GetRayCastPhysicPosByPhysicPos(isOutdoor, hit.point, LayerDef.maskForAllCollision);


        if (touchTargetPos == Vector3.zero)
        {
            Vector2 logicHitPos = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, hit.point);
            touchTargetPos = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, logicHitPos);
        }

        if (moveType == MoveType.UserControlled || moveType == MoveType.Path)
        {
            MoveTo(touchTargetPos, 0.0f, true);
            ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Touch", 0.2f);
        }
    }

    private void OnTouch()
    {

    }

    /// <summary>
    /// Resets dragging so each touch in town starts as a possible tap; like every input callback in
    /// this class, it returns InputResult.Fallback.
    /// </summary>
    public virtual InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        if (!GameManager.IsTownActive())
            return InputResult.Fallback;

        dragging = false;

        return InputResult.Fallback;
    }

    /// <summary>
    /// Pans only in town, when the UI allows camera movement and nothing is selected. The first
    /// move beyond a drag distance of 25 releases the camera's look-at target and marks the touch
    /// as a drag. Later moves pan from InputManager's last drag position to screenPos without
    /// checking the threshold again.
    /// </summary>
    public virtual InputResult OnTouchMove(Ray ray, Vector3 screenPos)
    {
        if (!GameManager.IsTownActive())
            return InputResult.Fallback;

        if (!ManagerBase<UIManager>.Instance.IsAllowCameraMove())
            return InputResult.Fallback;

        if (ManagerBase<UIManager>.Instance.GetSelectedTarget() != null)
            return InputResult.Fallback;


        if (!dragging)
        {
            if (ManagerBase<InputManager>.Instance.TouchDragDistance > 25f)
            {
                PlayerCamera playerCamera = Camera.main.GetComponent<PlayerCamera>();

                GameManager.Scene.CameraController.ReleaseLookAtTarget();

                playerCamera.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);

                dragging = true;
                lastCameraDragTime = DateTime.Now;
            }
        }
        else
        {
            PlayerCamera playerCamera = Camera.main.GetComponent<PlayerCamera>();
            playerCamera.TouchMoveDelta( ManagerBase<InputManager>.Instance.LastTouchDragPos, screenPos);
        }

        return InputResult.Fallback;
    }


    /// <summary>
    /// A release that never became a drag is handled as a tap; a drag release only records its end
    /// time, which keeps IsCameraDragging true for 7 more seconds.
    /// </summary>
    public virtual InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
    {
        if (!GameManager.IsTownActive())
            return InputResult.Fallback;

        CameraController cameraController = GameManager.Scene.CameraController;

        if (!dragging) // 터치 클릭을 한 경우
        {
            E_CHARACTER_STATE current_state = GetCurrentCharacterState();

            // A tap moves the avatar only when the UI allows avatar moves and the state is
            // walkable without a prop attached; otherwise a held prop, if any, is dropped at the
            // tapped point.
            if (ManagerBase<UIManager>.Instance.IsAllowAvatarMove() &&
                CharacterHelper.IsWalkableState(current_state) &&
                !CharacterHelper.IsPropAttachedState(current_state))
            {
                Ray centerRay = cameraController.targetCamera.ScreenPointToRay(new Vector3(cameraController.targetCamera.pixelWidth / 2, cameraController.targetCamera.pixelHeight / 2,  0));
                Ray touchRay = cameraController.targetCamera.ScreenPointToRay( new Vector3(screenPos.x, screenPos.y, 0));
                RaycastHit lookAtHit;
                RaycastHit hit;
                // The tap ray reaches 40 units and tests water, ground height and the touchable
                // layer; a miss ends the tap with no action.
                if (!Physics.Raycast(touchRay, out hit, 40, LayerDef.maskForWater | LayerDef.maskForGroundHeight | (1 << LayerDef.touchable)))
                {
                    return InputResult.Fallback;
                }

                if (hit.transform != null && hit.transform.gameObject.layer == LayerDef.water)
                {
                    DoFishing(cameraController, hit.point);
                }
                else
                {
                    // The camera returns to the character when the screen centre's ground point is
                    // farther from the tapped point than from the character, or when the centre
                    // ray hits no ground. For example, a centre point 10 from the tap and 4 from
                    // the character re-targets the camera.
                    if (Physics.Raycast(centerRay, out lookAtHit, 40, LayerDef.maskForGroundHeight))
                    {
                        if (Vector3.Distance(lookAtHit.point, hit.point) > Vector3.Distance(lookAtHit.point, transform.position))
                            cameraController.SetLookAtTarget(transform);
                    }
                    else
                        cameraController.SetLookAtTarget(transform);

                    // The move casts the ray supplied by the input system with the touch-move
                    // mask, not touchRay, so the hit above only decides that the tap is not on
                    // water.
                    MoveToTouch(ray, screenPos, 40, LayerDef.maskForTouchMove);
                }
            }
            else if(occupyingProp != null)
            {
                Ray touchRay = cameraController.targetCamera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
                RaycastHit hit;
                if (Physics.Raycast(touchRay, out hit, 40, LayerDef.maskForWater | LayerDef.maskForGroundHeight))
                {
                    // The prop is released at the ground or water point hit, with SendSync; a miss
                    // keeps the prop attached.
                    ReleasePropAndDoAction(hit.point, null, ReleasePropOptions.SendSync);
                }
            }
        }
        else
        {
            lastCameraDragTime = DateTime.Now;
            dragging = false;
        }

        return InputResult.Fallback;
    }

    /// <summary>
    /// Plays a water sound, then reads the grid at spot, and only river or sea material leads to
    /// fishing. The checks run in order: when IsInMyTown is false only a target effect appears;
    /// below the fishing permit level the player is told, turns to the spot and plays a refusal
    /// animation; with any fish in the keepnet the net-full message widget opens. Otherwise the
    /// fishing target, camera focus, backdrop and rod widget are set up.
    /// </summary>
    public void DoFishing(CameraController cameraController, Vector3 spot)
    {
        ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Water-Select", mountableHeight, false, spot);
        
        bool isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();
        GridPos gridPos = MathFunctions.GetGridPosByPhysicPos(isOutdoor, spot);
        Grid dest_grid = ManagerBase<GridSystem>.Instance.GetGrid(isOutdoor, gridPos);

        bool isRiver = dest_grid.TestGridAttribute(GridAttributes.MatRiver);
        bool isSea = dest_grid.TestGridAttribute(GridAttributes.MatSea);

        MyAvatarData myAvatarData = DataManager.Instance.GetMyAvatar();

        if (isRiver || isSea )
        {
            // Dismiss runs for river and sea alike before any check, so it also runs when fishing
            // is then refused.
            ManagerBase<WildFishManager>.Instance.Dismiss( spot);
            if (!ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                GameObject prefab = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_TargetFishingA02", GameManager.Scene.FXGroup.transform);
                prefab.transform.position = spot;
            }
            else if (myAvatarData.Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Fishing))
            {
                GameObject prefab = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_TargetFishingA02", GameManager.Scene.FXGroup.transform);
                prefab.transform.position = spot;

                ManagerBase<DialogManager>.Instance.SpeakMessage("MPC_LevelLimited_Fishing");

                // The refusal animation is passed to TurnTo as a callback rather than started at
                // once.
                TurnTo(spot, () => { ChangeState(new CharacterStatePlayAnim("notallowed01", true)); } , null);
            }
            else if (myAvatarData.Keepnet.Count > 0)
            {
                ManagerBase<UIManager>.Instance.ChangeToGUIView<FishingMessageWidget>("Fishing Message Widget", GUIViewOption.Default, (obj) => { obj.message = FishingMessage.FishNetFull; } );
            }
            else
            {
                GameObject prefab = ManagerBase<UIManager>.Instance.SetFishingTarget(spot);

                cameraController.SetLookAtTarget(prefab.transform.position);

                ManagerBase<WidgetManager>.Instance.ShowWidget("BackscreenEmpty");

                // habitat is 0 for river and 1 for sea; a grid flagged as both counts as river.
                ManagerBase<WidgetManager>.Instance.ShowWidget("Fishing Rod Widget", prefab.transform, (WidgetBaseEx obj) =>
                {
                    (obj as FishingRodWidget).habitat = (FishHabitat)(isRiver ? 0 : 1);
                } );
            }
        }
        else
        {
            // Any other grid material only shows the target effect at the spot.
            GameObject prefab = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_TargetFishingA02", GameManager.Scene.FXGroup.transform);
            prefab.transform.position = spot;
        }
    }

    public virtual InputResult OnZoom(float zoom_rate)
    {
        return InputResult.Fallback;
    }

    public virtual InputResult OnRotate(float delta_angle)
    {
        return InputResult.Fallback;
    }

    /// <summary>
    /// The base class sees every message first, but its result is ignored; only the widget or world
    /// handler's result is returned, and other message types return false.
    /// </summary>
    public override bool OnMessage(EventBase msg)
    {
        base.OnMessage(msg);

        if (msg is WidgetEvent)
        {
            return OnWidgetEventMessage((WidgetEvent)msg);
        }

        if (msg is WorldEvent)
        {
            return OnWorldEventMessage((WorldEvent)msg);
        }

        return false;
    }

    /// <summary>
    /// An opening dialog puts the character into talking with the NPC behind the Talk parameter,
    /// unless an emotion is playing or a phone call is being answered; a closing dialog returns
    /// talking or phone answering to idle. Every widget event returns false, so none is reported as
    /// handled.
    /// </summary>
    private bool OnWidgetEventMessage(WidgetEvent msg)
    {
        E_WIDGET_EVENT widgetContentEvent = (E_WIDGET_EVENT)msg.MsgType;

        if (widgetContentEvent == E_WIDGET_EVENT.NPC_DIALOG_OPEN)
        {
            if (GetEmotionState() != E_EMOTION_STATE.DEFAULT)
                return false;

            if (GetCurrentCharacterState() == E_CHARACTER_STATE.PHONE_ANSWER)
                return false;

            Talk talk = msg.GetParam(0) as Talk;

            if (talk != null)
            {
                CharacterBase npc = talk.GetComponent<CharacterBase>();
                ChangeState(new CharacterStateTalking(npc,0), false);
            }
        }
        else if (widgetContentEvent == E_WIDGET_EVENT.NPC_DIALOG_CLOSE)
        {
            E_CHARACTER_STATE characterState = GetCurrentCharacterState();

            if (characterState == E_CHARACTER_STATE.TALKING || characterState == E_CHARACTER_STATE.PHONE_ANSWER)
            {
                ChangeState(new CharacterStateIdle(), true);
            }

        }

        return false;
    }

    private bool OnWorldEventMessage(WorldEvent msg)
    {
        E_WORLD_EVENT worldEvent = (E_WORLD_EVENT)msg.MsgType;

        // Applies only when parameter 0 is this character's GameObject; parameter 1 is passed to
        // the receive state.
        if (worldEvent == E_WORLD_EVENT.CHARACTER_APPROACH_TO_GIVE)
        {
            if ((GameObject)msg.GetParam(0) == gameObject)
            {
                ChangeState(new CharacterStateReceive((GameObject)msg.GetParam(1)), false);
                return true;
            }
        }
        else if (worldEvent == E_WORLD_EVENT.REQ_NPC_RECEIVE)
        {
            GameObject receiveNPC = (GameObject)msg.GetParam(0);

            // Parameter 0 must be a GameObject because the cast is direct; MoveTo gets 1.5 and a
            // give state for that NPC.
            MoveTo(receiveNPC.transform.position, 1.5f, new CharacterStateGive(receiveNPC));
            return true;
        }
        else if (worldEvent == E_WORLD_EVENT.PLAYER_PHONE_ANSWERED)
        {
            // Parameter 0 is unboxed to int, so it must hold a boxed int.
            ChangeState(new CharacterStatePhoneAnswer((int)msg.GetParam(0)));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides where the avatar appears after a scene load and writes x, y, height and angle into
    /// avatarData.Position, or reports through the out flags that it stays inactive or arrives by
    /// train. Early returns leave the position untouched: a hidden warp, a train arrival, a saved
    /// position, a direct TargetPos write, or a missing spawn point. onBalloon is only ever set to
    /// false here. Spawn points go through SceneHelper.ExtractPositionFromSpawnPoint, which
    /// receives the character size, the teleport-link flag and the follower data.
    /// </summary>
    public void UpdatePositionDataAtBeginningScene(AvatarData avatarData, SceneChangedEventArgs args, out bool active, out bool onTrain, out bool onBalloon)
    {
        bool found = false;
        Vector3 spawnPos = Vector3.zero, spawnNor = Vector3.zero;
        Vector2 pos = new Vector2();
        float height = 0.0f, angle = 0.0f;

        bool isOutdoorScene = avatarData.Position.IsOutdoor();
        bool isMyTown = DataManager.Instance.IsInMyTown();

        active = true;
        onTrain = false;
        onBalloon = false;

        if (avatarData.WarpCtx != null)  // 렌즈 텔레포트
        {
            // A warp that keeps the player hidden returns at once with active false.
            if (!avatarData.WarpCtx.playerActive)
            {
                active = false;
                return;
            }
        }


        // 튜토리얼 시작 시
        if (ManagerBase<UIManager>.Instance.HasTutorial())
        {
            ICutscene hasTutorialScene = CutsceneManager.Instance.GetHasTutorialScene();

            if (hasTutorialScene != null)
            {
                // Without a spawn point from the tutorial cutscene, or outside IsInMyTown, the
                // avatar arrives by train and the pending spawn location is dropped.
                found = hasTutorialScene.GetPlayerSpawnPointOnGameStart(out spawnPos, out spawnNor);

                if (!found || !isMyTown)
                {
                    onTrain = true;
                    avatarData.SpawnLoc = null;
                    return;
                }

                Tutorial tutorial = BlueprintStorage.Instance.Tables.Tutorial[CutsceneManager.Instance.GetTutorialIndex(hasTutorialScene)];

                // In outdoor scenes a tutorial table position overrides the cutscene point,
                // mapping its X and Y onto world x and z with y at 0; indoor scenes keep the
                // cutscene point.
                if (tutorial.Position != null)
                {
                    if (isOutdoorScene)
                    {
                        spawnPos = new Vector3(tutorial.Position.X, 0, tutorial.Position.Y);
                    }
                }

                SceneHelper.ExtractPositionFromSpawnPoint(
                    isOutdoorScene, characterSize, this.teleportLink != null, avatarData.PositionAsFollower,
                    spawnPos, spawnNor,
                    out pos, out height, out angle);
            }
        }
        else
        {
            if (avatarData.PositionChanged) // 포지션이 이미 설정됐다면
            {                   
                if (avatarData.Position.interiorID == DataManager.Instance.GetWorldScene().InteriorID) // 같은 씬이면 설정해제, 아니면 이동 안함
                {
                    avatarData.PositionChanged = false;
                }
                else
                {
                    active = false;
                }
                return;
            }
            else if (avatarData.SpawnLoc != null)  // 스폰포인트 설정됐다면 
            {
                if (!found)
                {
                    if (avatarData.SpawnLoc.indoor)     // 특정 실내에 버스타고 왔을 때
                    {
                        if (avatarData.SpawnLoc.targetPos is TargetPos)
                        {
                            TargetPos targetPos = avatarData.SpawnLoc.targetPos as TargetPos;

                            // A TargetPos is used directly only when its grid cell exists and is
                            // walkable; position, ray-cast ground height and the spawn location's
                            // angle are then written, and the method returns without spawn point
                            // extraction.
                            Grid destGrid = ManagerBase<GridSystem>.Instance.GetGrid(isOutdoorScene, MathFunctions.GetGridPosByLogicPos(new Vector2(targetPos.x, targetPos.y)));

                            if (destGrid != null && destGrid.TestGridAttribute(GridAttributes.Walkable))
                            {
                                avatarData.Position.x = targetPos.x;
                                avatarData.Position.y = targetPos.y;

                                avatarData.Position.height = MathFunctions.GetRaycastHeightByLogicPos(isOutdoorScene, new Vector2(targetPos.x, targetPos.y), LayerDef.maskForGroundHeight);
                                avatarData.Position.angle = avatarData.SpawnLoc.targetAngle;
                                avatarData.SpawnLoc = null;
                                return;
                            }
                            else
                            {
                                // 못보낸다.
                                found = SceneHelper.GetIndoorSpawnPoint(out spawnPos, out spawnNor, InstanceID.InvalidID);
                                avatarData.SpawnLoc = null;
                            }
                        }
                        else
                        {
                            // Indoor arrivals without a TargetPos look up a spawn point with
                            // InstanceID.InvalidID.
                            found = SceneHelper.GetIndoorSpawnPoint(out spawnPos, out spawnNor, InstanceID.InvalidID);
                        }
                    }
                    else // 실외일 때
                    {
                        if (avatarData.SpawnLoc.targetPos is TargetTrain)  // 버스타고 올 때
                        {
                            onTrain = true;
                            avatarData.SpawnLoc = null;
                            return;
                        }
                        else if (avatarData.SpawnLoc.targetPos is TargetBuilding)  // 건물에서 나올때
                        {
                            // The building id is wrapped as a Shop InstanceID to find that
                            // building's entry spawn point.
                            InstanceID instanceID = new InstanceID(IdentifierType.Shop, (avatarData.SpawnLoc.targetPos as TargetBuilding).instanceID);
                            found = SceneHelper.GetOutdoorSpawnPoint(OutdoorSpawnPoint.PointType.BuildingEntry, instanceID, out spawnPos, out spawnNor);
                        }
                        else if (avatarData.SpawnLoc.targetPos is TargetPos)   // 지정된 특정 위치좌표로 보낼 때
                        {
                            TargetPos targetPos = avatarData.SpawnLoc.targetPos as TargetPos;

                            Grid destGrid = ManagerBase<GridSystem>.Instance.GetGrid(isOutdoorScene, MathFunctions.GetGridPosByLogicPos(new Vector2(targetPos.x, targetPos.y)));

                            // Outdoors, an unwalkable TargetPos falls back to arriving by train,
                            // and either way the spawn location is consumed.
                            if (destGrid != null && destGrid.TestGridAttribute(GridAttributes.Walkable))
                            {

                                avatarData.Position.x = targetPos.x;
                                avatarData.Position.y = targetPos.y;

                                avatarData.Position.height = MathFunctions.GetRaycastHeightByLogicPos(isOutdoorScene, new Vector2(targetPos.x, targetPos.y), LayerDef.maskForGroundHeight);
                                avatarData.Position.angle = avatarData.SpawnLoc.targetAngle;
                            }
                            else
                            {
                                onTrain = true;
                            }
                            avatarData.SpawnLoc = null;
                            return;
                        }
                        else
                        {
                            onTrain = true;
                            avatarData.SpawnLoc = null;
                            return;
                        }
                    }
                }

                // The spawn location is cleared whether or not a spawn point was found.
                avatarData.SpawnLoc = null;

                if (found)
                {                   
                    SceneHelper.ExtractPositionFromSpawnPoint(
                        isOutdoorScene, characterSize, this.teleportLink != null, avatarData.PositionAsFollower,
                        spawnPos, spawnNor,
                        out pos, out height, out angle);                                      
                }
                else
                {
                    // With no spawn point, the error names the active scene and the position stays
                    // as it was.
                    DCon.LogError("Cannot find spawn point. Check out " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " scene");
                    return;
                }
            }
            else
            {
                if (DataManager.Instance.IsOutdoor() && isOutdoorScene) // 본진 열릴 때 추가분
                {
                    // The cast needs args to be an OutdoorSceneChangedEventArgs, or it throws
                    // InvalidCastException. Coming out of a building in the same town spawns at
                    // that building's entry; any other outdoor arrival comes by train.
                    OutdoorSceneChangedEventArgs eventArgs =(OutdoorSceneChangedEventArgs) args;

                    if (eventArgs.prevBuildingID != InstanceID.InvalidID && eventArgs.prevTownID == DataManager.Instance.GetWorldScene().TownID)
                    {
                        found = SceneHelper.GetOutdoorSpawnPoint(OutdoorSpawnPoint.PointType.BuildingEntry, eventArgs.prevBuildingID, out spawnPos, out spawnNor);
                    }
                    else
                    {
                        onTrain = true;
                        avatarData.SpawnLoc = null;
                        return;
                    }
                }
                else if(!DataManager.Instance.IsOutdoor() && avatarData.Position.interiorID == DataManager.Instance.GetWorldScene().InteriorID)
                {
                    // Indoors, when the saved interior matches the current one, the previous
                    // interior id from TownSceneChangedEventArgs picks the spawn point.
                    TownSceneChangedEventArgs eventArgs = (TownSceneChangedEventArgs)args;
                    found = SceneHelper.GetIndoorSpawnPoint(out spawnPos, out spawnNor, eventArgs.prevInteriorID);
                }
                else
                {
                    // Any other scene combination leaves the avatar inactive.
                    active = false;
                    return;
                }

                if (found)
                {
                    SceneHelper.ExtractPositionFromSpawnPoint(
                        isOutdoorScene, characterSize, this.teleportLink != null, avatarData.PositionAsFollower,
                        spawnPos, spawnNor,
                        out pos, out height, out angle);
                }
                else
                {
                    DCon.LogError("Cannot find spawn point. Check out " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " scene");
                    return;
                }
            }
        }

        // Reached after the tutorial branch or a found spawn point; the extracted pose replaces
        // any earlier position.
        avatarData.Position.x = pos.x;
        avatarData.Position.y = pos.y;
        avatarData.Position.height = height;
        avatarData.Position.angle = angle;
    }

    /// <summary>
    /// 컷신 중에 캐릭터 pos를 옮겨버려 lantern 파티클의 위치가 잘못 잡히는 현상 대응
    /// </summary>
    public void ResetLanternPosition()
    {
        // Does nothing until ApplyLuminance has created the lantern.
        if (flashLight != null)
        {
            flashLight.GetComponent<Lantern>().ResetPosition();
        }
    }

    /// <summary>
    /// Drops any follow target and returns to user control; runSpeed is 4.5 when canRun is set,
    /// else 0.
    /// </summary>
    public override void ResetMove()
    {
        moveType = MoveType.UserControlled;
        followTarget = null;

        runSpeed = canRun ? 4.5f : 0;
    }

    /// <summary>
    /// True during a drag and for 7 seconds after the last drag start or end: a drag ended 5
    /// seconds ago still counts, one ended 8 seconds ago does not.
    /// </summary>
    public bool IsCameraDragging()
    {
        return dragging || lastCameraDragTime> DateTime.Now.AddSeconds(-7);
    }

    /// <summary>
    /// The lantern is created once, on the first call after the scene FX group exists; earlier
    /// calls only update the VFXLight components. Each VFXLight on this GameObject gets
    /// pointLightValue, while glowValue goes only to the lantern.
    /// </summary>
    public override void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (flashLight == null)
        {
            if (GameManager.Scene.FXGroup != null)
            {
                flashLight = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Flash_LanternA01", GameManager.Scene.FXGroup.transform);
            }
        }

        if (flashLight != null) 
        {
            flashLight.GetComponent<Lantern>().ApplyLuminance(pointLightValue, glowValue);
        }

        var vfxLights = GetComponents<VFXLight>();
        if (vfxLights != null)
        {
            for (int i = 0; i < vfxLights.Length; i++)
            {
                vfxLights[i].UpdateRatio(pointLightValue);
            }
        }
    }
}
