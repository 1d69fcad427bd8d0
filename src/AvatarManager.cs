/*
 * Keeps a registry of avatar records keyed by ID, plus a separate list of online friends, and
 * creates, reuses, hides and destroys the scene objects behind them. A friend record takes one of
 * three shapes: a visible FriendCharacter spawned from a prefab, an invisible object that carries
 * only Identity, Talk and a widget holder, or a deactivated object parked in InactiveObject for
 * later reuse. When a town scene is being prepared, each registered avatar is either placed
 * through PlaceAvatar or has its character hidden. PlaceAvatar picks the visible or invisible
 * shape by comparing interior IDs, then applies position, outfit and a locator widget. The player
 * character is cached in a field and is the subject of the look, warp, move and prop-release
 * commands. Unloading the town saves the player's location before everything is cleared.
 */
using System;
using System.Collections.Generic;
using Core;
using Reactive;
using QuavaRix.Blueprint;
using UnityEngine;

// 씬에 존재하는 애니메이션을 가지는 개체의 관리자.
public class AvatarManager : ManagerBase<AvatarManager>, EventListener
{
    /// <summary>
    /// Filled lazily by GetPlayerCharacter and reset only in ClearAll, so the first call after an
    /// unload searches again.
    /// </summary>
    private PlayerCharacter playerCharacter;
    /// <summary>
    /// Every known avatar by ID, including the local player's. Entries are added only through
    /// EnsureHasAvatarCharacter and removed by RemoveAvatar or ClearAll.
    /// </summary>
    private Dictionary<long, AvatarData> avatars = new Dictionary<long, AvatarData>();
    /// <summary>
    /// SetFriendOnline appends to this list without checking for the ID, while SetFriendOffline
    /// removes every entry carrying that ID.
    /// </summary>
    private List<AvatarData> onlineFriends = new List<AvatarData>();

    public override void Awake()
    {
        // Registering here lets OnMessage receive the scene-preparing and before-changing world
        // events.
        WorldEventManager.Instance.AddEventListener(this);
    }

    private void ClearAll()
    {
        // Friends are torn down first, while their records still hold Identity and Character;
        // clearing avatars afterwards drops the remaining references to those records.
        DestroyFriendAll();
        
        if (playerCharacter != null)
        {
            // Dropping the cache makes GetPlayerCharacter search again in the next scene.
            playerCharacter = null;
        }
        
        avatars.Clear();
    }

    public override void UnloadTown()
    {
        var pc = GetPlayerCharacter();
        if (pc != null)
        {
            // The player is moved back under the character group whether or not this is a town
            // scene.
            pc.transform.parent = GameManager.Scene.CharacterGroup.transform;
        }

        // The location is saved only in a town scene with both my-avatar and town data present,
        // and it must happen before ClearAll, which drops the cached player reference.
        if (GameManager.IsTownScene() && DataManager.Instance.GetMyAvatar() != null && DataManager.Instance.GetTown() != null && pc != null)
        {
            DataManager.Instance.SaveAvatarLocation(pc);
        }

        ClearAll();
    }

    public override void UnloadGame()
    {
        // Found by tag rather than through the cache, so this still works after ClearAll has
        // emptied playerCharacter.
        GameObject player = FindPlayer();
        if (player != null)
        {
            // Expects the tagged object to carry a CharacterBase. Its resources are freed before
            // the object is destroyed.
            player.GetComponent<CharacterBase>().OnFreeResource();
            GameObject.Destroy(player);
        }
    }

    /// <summary>
    /// Adds the record only when its ID is new, and an existing entry wins. Example: avatars holds
    /// record A with ID 7; passing record B with ID 7 leaves A stored and returns B.
    /// </summary>
    private AvatarData EnsureHasAvatarCharacter(AvatarData avatarData)
    {
        if (!avatars.ContainsKey(avatarData.ID))
        {
            avatars[avatarData.ID] = avatarData;
        }

        return avatarData;
    }

    /// <summary>
    /// Copies the record's NetMode onto whichever character exists: the live Character, otherwise a
    /// FriendCharacter on the parked object, otherwise nothing.
    /// </summary>
    private static void ApplyNetMode(AvatarData avatarData)
    {
        // Character maybe already destroyed
        CharacterBase character = null;
        if (avatarData.Character != null)
        {
            character = avatarData.Character;
        }
        else if (avatarData.InactiveObject != null)
        {
            character = avatarData.InactiveObject.GetComponent<FriendCharacter>();
        }

        if (character != null)
        {
            character.NetMode = avatarData.NetMode;
        }
    }

    public AvatarData SetFriendOnline(AvatarData avatarData)
    {
        // Online friends get Slave; SetFriendOffline sets Master again.
        avatarData.NetMode = NetMode.Slave;
        ApplyNetMode(avatarData);
        
        EnsureHasAvatarCharacter(avatarData);
        onlineFriends.Add(avatarData);
        
        // Any friend coming online switches to co-op mode; SetFriendOffline does not switch it
        // back.
        if (GameManager.CurrentMode != GameMode.CoOp)
        {
            GameManager.SetCoOpMode(true);
        }

        return avatarData;
    }

    public void SetFriendOffline(long avatarID)
    {
        AvatarData avatar;
        // The list removal below runs even when the ID is not registered.
        if (TryGetAvatar(avatarID, out avatar))
        {
            avatar.NetMode = NetMode.Master;
            ApplyNetMode(avatar);
        }
        onlineFriends.RemoveAll(friend => friend.ID == avatarID);
    }

    public List<AvatarData> GetOnlineFriends()
    {
        return onlineFriends;
    }

    public bool HasOnlineFriends()
    {
        return onlineFriends.Count > 0;
    }

    public bool HasActiveFriends()
    {
        // Only friends whose Character GameObject is self-active count, so invisible friends
        // (Character null) never do.
        for (int i = 0; i < onlineFriends.Count; ++i)
        {
            var friend = onlineFriends[i];
            if (friend.Character != null)
            {
                if (friend.Character.gameObject.activeSelf)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Turns the existing player object into this record's avatar: it locates the object, stamps
    /// its Identity with the avatar ID, fetches the component set, and initialises bones and
    /// animations.
    /// </summary>
    public void RemapAvatarID(AvatarData avatarData)
    {
        GameObject go = null;
        // Only direct children of the character group are searched for the Player tag; a
        // scene-wide tag search is the fallback.
        foreach (Transform transform in GameManager.Scene.CharacterGroup.transform)
        {
            if (transform.CompareTag("Player"))
            {
                go = transform.gameObject;
                break;
            }
        }

        if (go == null)
        {
            go = FindPlayer();
        }
        
        // The results of the following GetComponent calls are discarded; they are made only for
        // their effect on go.
        var identity = GOHelper.GetComponent<Identity>(go);
        identity.instanceID = new InstanceID(IdentifierType.Avatar, avatarData.ID);

        GOHelper.GetComponent<Talk>(go);
        GOHelper.GetComponent<CharacterNetSync>(go);
        GOHelper.GetComponent<CharacterWidgetHolder>(go);
        GOHelper.GetComponent<CharacterShadow>(go);
        GOHelper.GetComponent<CharacterFootDust>(go);
        GOHelper.GetComponent<TraitCoroutineQ>(go);

        var character = GOHelper.GetComponent<PlayerCharacter>(go);
        character.gameObject.SetActive(true);
        character.InitBones("human", avatarData.Appearence.Gender);
        character.InitAnimation("human");

        // Emotion animations need both conditions. At level 5 exactly, or with partial assets,
        // only "human" is initialised.
        if (GameManager.Account.Level > 5 && ResourceHelper.IsFullAssetsLoaded())
        {
            character.InitAnimation("human_emotion");
        }

        // The record is registered before Identity and Character are assigned. The dictionary
        // holds the same reference, so those assignments are visible through avatars.
        EnsureHasAvatarCharacter(avatarData);

        avatarData.Identity = identity;
        avatarData.Character = character;
    }

    /// <summary>
    /// Returns a visible character for the record, reusing what the registry already holds before
    /// spawning a prefab.
    /// </summary>
    public AvatarData CreateFriendCharacter(AvatarData avatarData)
    {
        AvatarData friend;
        if (TryGetAvatar(avatarData.ID, out friend))
        {
            // Captured before the Identity branch below can overwrite InactiveObject, so the swap
            // revives the previously parked object.
            var inactiveObj = friend.InactiveObject;
            
            // An existing visible character is returned as is. The registry's record is returned,
            // not the argument.
            if (friend.Character != null)
            {
                return friend;
            }

            // The current object (the invisible form, at this point) is deactivated and parked,
            // which swaps it with the old parked object.
            if (friend.Identity != null)
            {
                friend.InactiveObject = friend.Identity.gameObject;
                friend.InactiveObject.SetActive(false);
            }
            
            // A parked object is revived only if it has a CharacterBase, meaning it was a visible
            // character; otherwise the code falls through to spawning.
            if (inactiveObj != null)
            {
                CharacterBase pc = inactiveObj.GetComponent<CharacterBase>();
                if (pc != null)
                {
                    pc.gameObject.SetActive(true);

                    friend.Identity = pc.identity;
                    friend.Character = pc;
                    return friend;
                }
            }
        }

        var go = ResourceHelper.SpawnPrefab(
            E_BUNDLE_TYPE.UtilityObject,
            "Friend Character",
            GameManager.Scene.CharacterGroup.transform);
        
        // If the spawn fails, the argument is returned unchanged and unregistered.
        if (go == null)
        {
            return avatarData;
        }

        var identity = GOHelper.GetComponent<Identity>(go);
        identity.instanceID = new InstanceID(IdentifierType.Avatar, avatarData.ID);

        // Unlike the player path, emotion animations are initialised here regardless of level.
        var character = go.GetComponent<FriendCharacter>();

        character.InitBones("human", avatarData.Appearence.Gender);
        character.InitAnimation("human");
        character.InitAnimation("human_emotion");

        // Set directly rather than through ApplyNetMode, because the record's Character is not
        // assigned yet.
        character.NetMode = avatarData.NetMode;

        GOHelper.GetComponent<Talk>(go);
        GOHelper.GetComponent<CharacterNetSyncPlayback>(go);
        GOHelper.GetComponent<CharacterWidgetHolder>(go);
        GOHelper.GetComponent<CharacterShadow>(go);
        GOHelper.GetComponent<TraitCoroutineQ>(go);
        GOHelper.GetComponent<TraitTouchable>(go);

        EnsureHasAvatarCharacter(avatarData);

        avatarData.Identity = identity;
        avatarData.Character = character;
        return avatarData;
    }

    /// <summary>
    /// Counterpart of CreateFriendCharacter for the invisible form, used by PlaceAvatar for avatars
    /// in another interior.
    /// </summary>
    public AvatarData CreateInvisibleFriendCharacter(AvatarData avatarData)
    {
        AvatarData friend;
        if (TryGetAvatar(avatarData.ID, out friend))
        {
            var inactiveObj = friend.InactiveObject;
            
            // A record that is already invisible is returned unchanged.
            if (friend.Character == null && friend.Identity != null)
            {
                return friend;
            }

            // A visible character is parked inactive with its CharacterBase kept, so
            // CreateFriendCharacter can revive it later.
            if (friend.Identity != null)
            {
                friend.InactiveObject = friend.Identity.gameObject;
                friend.InactiveObject.SetActive(false);
            }
            
            if (inactiveObj != null)
            {
                // Only a parked object without CharacterBase, that is an earlier invisible object,
                // is reused here.
                if (inactiveObj.GetComponent<CharacterBase>() == null)
                {
                    inactiveObj.gameObject.SetActive(true);

                    friend.Identity = inactiveObj.GetComponent<Identity>();
                    friend.Character = null;
                    return friend;
                }
            }
        }

        // A fresh empty GameObject rather than a prefab, so this path has no spawn failure case.
        var go = new GameObject();
        go.name = "Invisible friend";
        go.transform.parent = GameManager.Scene.CharacterGroup.transform;

        var identity = GOHelper.GetComponent<Identity>(go);
        identity.instanceID = new InstanceID(IdentifierType.Avatar, avatarData.ID);
        
        GOHelper.GetComponent<Talk>(go);
        GOHelper.GetComponent<CharacterWidgetHolder>(go);

        EnsureHasAvatarCharacter(avatarData);

        avatarData.Identity = identity;
        avatarData.Character = null;

        return avatarData;
    }

    /// <summary>
    /// Destroys the record's active object and leaves any parked InactiveObject in place. Expects
    /// the ID to be registered, since GetAvatar returns null otherwise.
    /// </summary>
    public void DestroyCharacter(long avatarID)
    {
        var friend = GetAvatar(avatarID);

        if (friend.Identity != null)
        {
            // The flush happens only while the town scene is loaded.
            if (GameManager.CurrentTownScenePhase == TownScenePhase.Loaded)
            {
                // Deque remaining packets.
                var netSync = friend.Identity.GetComponent<CharacterNetSyncPlayback>();
                if (netSync != null)
                {
                    netSync.Flush();
                }
            }

            if (friend.Character != null)
            {
                friend.Character.OnFreeResource();
            }
            // Destroying through Identity's GameObject also covers invisible friends, which have
            // no Character.
            GameObject.Destroy(friend.Identity.gameObject);
        }
        
        friend.Identity = null;
        friend.Character = null;
    }

    /// <summary>
    /// Records stay in avatars with Identity and Character nulled; only the online list is emptied.
    /// </summary>
    public void DestroyFriendAll()
    {
        foreach (var friend in onlineFriends)
        {
            if (friend.Character != null)
            {
                friend.Character.OnFreeResource();
            }
            if (friend.Identity != null)
            {
                GameObject.Destroy(friend.Identity.gameObject);
            }
            
            friend.Identity = null;
            friend.Character = null;
        }
        
        onlineFriends.Clear();
    }

    /// <summary>
    /// Returns null for an unknown ID instead of throwing.
    /// </summary>
    public AvatarData GetAvatar(long avatarID)
    {
        AvatarData retVal;
        if (avatars.TryGetValue(avatarID, out retVal))
        {
            return retVal;
        }
        return null;
    }

    public bool TryGetAvatar(long avatarID, out AvatarData avatarData)
    {
        if (avatars.TryGetValue(avatarID, out avatarData))
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Returns the live dictionary, so changes made by callers change the registry. Removing
    /// entries while a caller enumerates it throws InvalidOperationException.
    /// </summary>
    public Dictionary<long, AvatarData> GetAvatarList()
    {
        return avatars;
    }

    public MyAvatarData GetMyAvatar()
    {
        return DataManager.Instance.GetMyAvatar();
    }

    /// <summary>
    /// The order matters: releasing the prop needs Character, DestroyCharacter needs the record,
    /// and SetFriendOffline looks the record up again, so the dictionary entry is removed last.
    /// </summary>
    public void RemoveAvatar(long avatarID)
    {
        AvatarData avatar;
        if (TryGetAvatar(avatarID, out avatar))
        {
            if (avatar.Character != null && avatar.Character.occupyingProp != null)
            {
                // The character is forced idle before leaving the prop.
                avatar.Character.ChangeState(new CharacterStateIdle(), false);
                avatar.Character.UnoccupyProp();
            }
            
            DestroyCharacter(avatarID);
            SetFriendOffline(avatarID);
            avatars.Remove(avatarID);
        }
    }

    private GameObject FindPlayer()
    {
        return GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// Looks in three places: the cached field, then the registry entry for my avatar ID, then the
    /// Player tag. A registry hit whose Character is not a PlayerCharacter gives null and falls
    /// through to the tag search.
    /// </summary>
    public PlayerCharacter GetPlayerCharacter()
    {
        if (playerCharacter != null)
        {
            return playerCharacter;
        }

        AvatarData avatar;
        if (TryGetAvatar(DataManager.Instance.GetMyAvatarID(), out avatar))
        {
            playerCharacter = avatar.Character as PlayerCharacter;
        }

        if (playerCharacter == null)
        {
            GameObject player = FindPlayer();
            if (player != null)
            {
                playerCharacter = player.GetComponent<PlayerCharacter>();
            }
            else
            {
                DCon.LogWarning("Cannot find player character");
            }
        }

        return playerCharacter;
    }

    /// <summary>
    /// Picks the closest online friend with an active character. Example: friends at 3 and 1200
    /// units give the one at 3; with only the one at 1200, the result is null.
    /// </summary>
    public AvatarData FindNearestFriend()
    {
        var myPos = GetMyAvatar().Character.currentPosition;
        AvatarData retVal = null;
        // Works as a distance cap: friends 1000 or more units away are never chosen.
        float minDist = 1000f;
        foreach (var friend in onlineFriends)
        {
            if (friend.Character != null && friend.Character.gameObject.activeSelf)
            {
                float curDist = Vector2.Distance(myPos, friend.Character.currentPosition);
                if (curDist < minDist)
                {
                    retVal = friend;
                    minDist = curDist;
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// True if any registered avatar with an active character, in the same outdoor or indoor space
    /// as the scene, stands on the cell. Both coordinates must match.
    /// </summary>
    public bool IsGridOccupied(int gridX, int gridY)
    {
        foreach (var avatar in avatars)
        {
            if (avatar.Value.Character == null)
            {
                continue;
            }

            // Avatars in the other space are skipped even when their grid coordinates match.
            if (DataManager.Instance.IsOutdoor() != avatar.Value.Character.isOutdoor)
            {
                continue;
            }
            
            if (!avatar.Value.Character.gameObject.activeSelf)
            {
                continue;
            }
            
            if (avatar.Value.Character.CurrentGridPos.gridX == gridX)
            {
                if (avatar.Value.Character.CurrentGridPos.gridY == gridY)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A null record is a no-op, but character must not be null.
    /// </summary>
    public static void ApplyPositionAndOutfit(AvatarData avatarData, CharacterBase character, bool onTrain, bool onBalloon)
    {
        if (avatarData == null)
        {
            return;
        }

        if (!character.gameObject.activeSelf)
        {
            character.gameObject.SetActive(true);
        }

        character.Gender = avatarData.Appearence.Gender;
        CharacterHelper.ApplyOutfit(avatarData.Appearence, character, Socket.Undefined);
        character.StopPathMove(false);
        character.ResetAnim();

        // The train case wins over the balloon case. For a balloon, position is left untouched,
        // but outfit, shadow and lantern are still applied.
        if (onTrain)
        {
            var trainGo = ResourceHelper.SpawnPrefab(
                E_BUNDLE_TYPE.World,
                DataManager.Instance.IsInMyTown() ? "Train_MyTown" : "Train_OtherTown");

            var trainSocket = GameManager.Scene.Ground.GetComponent<Ground>().trainSocket;
            trainGo.transform.position = trainSocket.position;
            trainGo.transform.rotation = trainSocket.rotation;
            
            var train = trainGo.GetComponent<Train>();

            // A train arrival always counts as outdoor.
            character.isOutdoor = true;
            train.SetCharacter(character);
            train.ChangeState(global::Train.E_TRAIN_STATE.ARRIVAL);
            character.ChangeState(new CharacterStateTrainRun(train), true);
        }
        else if (!onBalloon)
        {
            character.isOutdoor = avatarData.Position.IsOutdoor();

            Vector2 dstPos = new Vector2(avatarData.Position.x, avatarData.Position.y);
            // A stored height of exactly -30 is replaced by a raycast height on the ground mask
            // and written back into the record, so later placements reuse the computed value.
            if (avatarData.Position.height == -30f)
            {
                avatarData.Position.height = MathFunctions.GetRaycastHeightByLogicPos(
                    avatarData.Position.IsOutdoor(), dstPos, LayerDef.maskForGroundHeight);
            }

            character.SetPosition(dstPos);
            character.SetHeight(avatarData.Position.height);
            character.SetAngle(avatarData.Position.angle);
            // Runs after position, height and angle are all set.
            character.ForceUpdatePhysics();

            character.ChangeState(new CharacterStateIdle(), true);
        }

        // Runs in every branch. Both creation paths add CharacterShadow, and this line expects it.
        character.GetComponent<CharacterShadow>().InitShadow();

        if (character is PlayerCharacter)
        {
            (character as PlayerCharacter).ResetLanternPosition();
        }
    }

    /// <summary>
    /// Returns false in every case, whether or not the event was handled.
    /// </summary>
    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            switch ((E_WORLD_EVENT)msg.MsgType)
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    OnScenePreparing(msg);
                    break;  
                case E_WORLD_EVENT.SCENE_BEFORE_CHANGING:
                    OnSceneBeforeChanging(msg);
                    break;
            }
        }
        return false;
    }

    private void OnSceneBeforeChanging(EventBase msg)
    {
        foreach (var avatar in avatars)
        {
            if (avatar.Value.Character != null)
            {
                avatar.Value.Character.ChangeState(new CharacterStateIdle(), false);
            }
        }
    }

    private void OnScenePreparing(EventBase msg)
    {
        // Expects parameter 0 to be a SceneChangedEventArgs; any other type makes the cast throw.
        var arg = (SceneChangedEventArgs)msg.GetParam(0);

        if (arg.sceneType != SceneType.Town)
        {
            return;
        }

        long myAvatarID = DataManager.Instance.GetMyAvatarID();

        foreach (var avatar in avatars)
        {
            var hasAvatarChanged = false;
            var onTrain = false;
            var onBalloon = false;
            // Only the local player's update reports train and balloon; friends report only
            // whether their data changed.
            if (avatar.Value.ID == myAvatarID)
            {
                var pc = avatar.Value.Character as PlayerCharacter;
                if (pc != null)
                {
                    pc.UpdatePositionDataAtBeginningScene(avatar.Value, arg, out hasAvatarChanged, out onTrain, out onBalloon);
                }
            }
            else
            {
                var friend = avatar.Value.Character as FriendCharacter;
                if (friend != null)
                {
                    friend.UpdatePositionDataAtBeginningScene(avatar.Value, arg, out hasAvatarChanged);
                }
                else if (avatar.Value.InactiveObject != null)
                {
                    friend = avatar.Value.InactiveObject.GetComponent<FriendCharacter>();
                    if (friend != null)
                    {
                        friend.UpdatePositionDataAtBeginningScene(avatar.Value, arg, out hasAvatarChanged);
                    }
                }
                else if (avatar.Value.Identity != null)
                {
                    hasAvatarChanged = true;
                }
            }

            // Unchanged avatars that have a character have their animation stopped and are
            // deactivated; unchanged invisible ones are left as they are.
            if (hasAvatarChanged)
            {
                // PlaceAvatar registers through EnsureHasAvatarCharacter, which adds nothing for
                // an ID already present, so avatars is not modified while it is being enumerated
                // here.
                PlaceAvatar(avatar.Value, onTrain, onBalloon);
            }
            else if (avatar.Value.Character != null)
            {
                avatar.Value.Character.StopAnim();
                avatar.Value.Character.gameObject.SetActive(false);
            }
        }
    }

    public void PlaceAvatar(AvatarData avatarData, bool onTrain = false, bool onBalloon = false)
    {
        // An avatar in the current world scene's interior becomes visible; any other becomes
        // invisible.
        if (avatarData.Position.interiorID == DataManager.Instance.GetWorldScene().InteriorID)
        {
            CreateFriendCharacter(avatarData);
        }
        else
        {
            CreateInvisibleFriendCharacter(avatarData);
        }

        // Null for the invisible form, so only visible avatars get position and outfit.
        CharacterBase friend = avatarData.Character;
        if (friend != null)
        {
            ApplyPositionAndOutfit(avatarData, friend, onTrain, onBalloon);
        }
        
        // Both forms carry Identity and a widget holder. The local player gets the avatar locator,
        // and everyone else gets the friend locator tagged with their ID.
        var holder = avatarData.Identity.GetComponent<CharacterWidgetHolder>();
        if (avatarData.ID == DataManager.Instance.GetMyAvatarID())
        {
            holder.Show("Avatar Locator Widget");
        }
        else
        {
            holder.Show("Friend Locator Widget", false, avatarData.ID);
        }
    }

    /// <summary>
    /// With step true the player turns through a turn state; with step false the target angle is
    /// set directly.
    /// </summary>
    public void SetPlayerLookAt(bool step, TargetBase target)
    {
        var pc = GetPlayerCharacter();
        var angle = 0f;

        switch (target.targetType)
        {
            case Targets.Direction:
                {
                    var dir = target as TargetDirection;
                    // Enum.Parse throws ArgumentException for a direction string that matches no
                    // Direction name.
                    angle = MathFunctions.GetAngleFromDirection((Direction)Enum.Parse(typeof(Direction), dir.direction));
                    break;
                }
            case Targets.Npc:
                {
                    var npc = target as TargetNpc;
                    var obj = NPCManager.Instance.GetNPC(npc.id);
                    angle = MathFunctions.GetTargetAngle(pc, obj.currentPosition);
                    break;
                }
            case Targets.Pos:
                angle = MathFunctions.GetTargetAngle(pc, new Vector2((target as TargetPos).x, (target as TargetPos).y));
                break;

            // Unsupported target types log an error and return, leaving the player unchanged.
            default:
                DCon.LogError("Not implemented!");
                return;
        }

        if (step)
        {
            pc.ChangeState(new CharacterStateTurn(angle), false);
        }
        else
        {
            pc.targetAngle = angle;
        }
    }

    /// <summary>
    /// The target is turned into a physical point by a ground raycast and converted back to a
    /// logical position before warping.
    /// </summary>
    public void SetPlayerWarpTo(TargetBase target)
    {
        var pc = GetPlayerCharacter();
        
        Vector3 phPos = Vector3.zero;
        switch (target.targetType)
        {
            case Targets.Pos:
                {
                    var pos = target as TargetPos;
                    phPos = MathFunctions.GetRayCastPhysicPosByLogicPos(
                        DataManager.Instance.IsOutdoor(),
                        new Vector2(pos.x, pos.y),
                        LayerDef.maskForGroundHeight);
                    break;
                }

            case Targets.Grid:
                {
                    // Grid targets are converted to a logical position before the raycast.
                    var grid = target as TargetGrid;
                    phPos = MathFunctions.GetRayCastPhysicPosByLogicPos(
                        DataManager.Instance.IsOutdoor(),
                        MathFunctions.GetLogicPosByGridPos(new GridPos(grid.x, grid.y)),
                        LayerDef.maskForGroundHeight);
                    break;
                }

            default:
                DCon.LogError("Not implemented!");
                return;
        }
        
        var lPos = MathFunctions.GetLogicPosByPhysicPos(DataManager.Instance.IsOutdoor(), phPos);
        pc.WarpTo(lPos);
        
        // After the warp, the camera is pointed at the player.
        GameManager.Scene.CameraController.SetLookAtTarget(pc.transform);
    }

    public void SetPlayerMoveTo(bool run, TargetBase target, Core.Action actionOnTargetReached)
    {
        var pc = GetPlayerCharacter();

        Vector3 phPos = Vector3.zero;
        switch (target.targetType)
        {
            case Targets.Pos:
                {
                    var pos = target as TargetPos;
                    phPos = MathFunctions.GetRayCastPhysicPosByLogicPos(
                        DataManager.Instance.IsOutdoor(),
                        new Vector2(pos.x, pos.y),
                        LayerDef.maskForGroundHeight);
                    break;
                }

            case Targets.Grid:
                {
                    var grid = target as TargetGrid;
                    phPos = MathFunctions.GetRayCastPhysicPosByLogicPos(
                        DataManager.Instance.IsOutdoor(),
                        MathFunctions.GetLogicPosByGridPos(new GridPos(grid.x, grid.y)),
                        LayerDef.maskForGroundHeight);
                    break;
                }

            case Targets.Npc:
                {
                    var npc = target as TargetNpc;
                    var obj = NPCManager.Instance.GetNPC(npc.id);
                    // The destination is the NPC's logical position shifted by -2 on x. Example:
                    // an NPC at (10, 5) gives (8, 5) before the raycast.
                    phPos = MathFunctions.GetRayCastPhysicPosByLogicPos(
                        DataManager.Instance.IsOutdoor(),
                        obj.currentPosition + new Vector2(-2, 0),
                        LayerDef.maskForGroundHeight);
                    break;
                }

            default:
                DCon.LogError("Not implemented!");
                return;
        }

        // The move state is reset and the player forced idle, so MoveTo always starts from idle
        // with the new run flag.
        pc.canRun = run;
        pc.ResetMove();
        if (pc.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
        {
            pc.ChangeState(new CharacterStateIdle(), false);
        }
        pc.MoveTo(phPos, 0, actionOnTargetReached, null);
    }

    /// <summary>
    /// Checks the player, then online friends whose characters are active and enabled. Invisible
    /// friends cannot be checked.
    /// </summary>
    public bool HasAnybodyStandOn(GameObject go)
    {
        var pc = GetPlayerCharacter();
        
        if (GOHelper.DetectBelowObject(pc.gameObject) == go)
        {
            return true;
        }

        for (int i = 0; i < onlineFriends.Count; ++i)
        {
            AvatarData friendData = onlineFriends[i];
            if (friendData.Character != null && friendData.Character.isActiveAndEnabled)
            {
                if (GOHelper.DetectBelowObject(friendData.Character.gameObject) == go)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void ReleaseAllProps(InstanceID interiorID)
    {
        // Only idType is compared, not the full ID. The player's release sends sync; the friends'
        // releases below do not.
        if (DataManager.Instance.GetWorldScene().InteriorID.idType == interiorID.idType)
        {
            var pc = GetPlayerCharacter();
            pc.ReleasePropAndDoAction(Vector3.zero, () => 
                {
                    pc.StopPathMove(false);
                }, ReleasePropOptions.SendSync | ReleasePropOptions.MandatoryRelease | ReleasePropOptions.FallOnGround);
        }

        // An Undefined idType is treated as outdoor. Only friends on the matching side release
        // their props.
        var isOutdoor = interiorID.idType == IdentifierType.Undefined;
        for (int i = 0; i < onlineFriends.Count; ++i)
        {
            var friend = onlineFriends[i];
            if (friend.Character != null && friend.Character.isActiveAndEnabled)
            {
                if (friend.Character.isOutdoor == isOutdoor)
                {
                    friend.Character.ReleasePropAndDoAction(Vector3.zero, () => 
                        {
                            friend.Character.StopPathMove(false);
                        }, ReleasePropOptions.MandatoryRelease | ReleasePropOptions.FallOnGround);
                }
            }
        }
    }

    public void ReleaseProp(InstanceID propID)
    {
        var pc = GetPlayerCharacter();
        // The prop's ID is read from the Identity on the prop or its nearest parent.
        if (pc.occupyingProp != null && pc.occupyingProp.GetComponentInParent<Identity>().instanceID == propID)
        {
            pc.ReleasePropAndDoAction(Vector3.zero, () =>
                {
                    pc.StopPathMove(false); 
                }, ReleasePropOptions.MandatoryRelease | ReleasePropOptions.FallOnGround);
        }

        for (int i = 0; i < onlineFriends.Count; ++i)
        {
            var friend = onlineFriends[i];
            if (friend.Character != null && friend.Character.isActiveAndEnabled)
            {
                if (friend.Character.occupyingProp != null &&
                    friend.Character.occupyingProp.GetComponentInParent<Identity>().instanceID == propID)
                {
                    friend.Character.ReleasePropAndDoAction(Vector3.zero, () =>
                        {
                            friend.Character.StopPathMove(false); 
                        }, ReleasePropOptions.MandatoryRelease | ReleasePropOptions.FallOnGround);
                }
            }
        }
    }

    /// <summary>
    /// Shadows are reinitialised for every character, active or not.
    /// </summary>
    public void ApplyQualitySetting()
    {
        foreach (var avatar in avatars)
        {
            if (avatar.Value.Character != null)
            {
                avatar.Value.Character.GetComponent<CharacterShadow>().InitShadow();
            }
        }
    }

    /// <summary>
    /// Outdoors the given values are applied; indoors lighting is zeroed. Inactive characters are
    /// skipped and keep their previous values until the next call.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        var isOutdoor = DataManager.Instance.IsOutdoor();

        foreach (var avatar in avatars)
        {
            if (avatar.Value.Character != null && avatar.Value.Character.gameObject.activeSelf)
            {
                if (isOutdoor)
                {
                    avatar.Value.Character.ApplyLuminance(pointLightValue, glowValue);
                }
                else
                {
                    avatar.Value.Character.ApplyLuminance(0f, 0f);
                }
            }
        }
    }
}
