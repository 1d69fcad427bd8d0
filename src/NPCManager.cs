/*
 * Keeps the town's NPC bookkeeping: data slots built from the active rows of the Npc blueprint
 * table, the list of NPC components currently in the scene, and a pool of waypoint groups read
 * from the map's XML. Scene setup calls SetCurrentScene to record the interior and outdoor flag,
 * then Load to read waypoints and, outdoors, rebuild the slots. Visibility changes come through
 * UpdateSpawnLoc and the SCENE_PREPARING event, both of which go through ApplySpawnLoc. That
 * method either creates and places an NPC (CreateNPC, Place) or hides or destroys it
 * (DeactivateAgent, Unplace). The SetAgent* methods turn agent commands into movement modes and
 * state changes on an NPC found by its instance ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

using QuavaRix.Blueprint;
using Reactive;

/// <summary>
/// Registers as an event listener in Awake, so OnMessage receives the scene-preparing and
/// before-changing world events.
/// </summary>
public class NPCManager : ManagerBase<NPCManager>, EventListener
{
    /// <summary>
    /// RefID of interior
    /// </summary>
    private int interiorRefID;

    /// <summary>
    /// Is character stay in outdoor
    /// </summary>
    private bool isOutdoor;

    /// <summary>
    /// Instantiated NPC list
    /// </summary>
    private List<NPC> npcs = new List<NPC>();

    /// <summary>
    /// NPC data slots
    /// </summary>
    private KVList<int, NpcData> dataSlots = new KVList<int, NpcData>();

    /// <summary>
    /// NPC waypoints
    /// </summary>
    private WaypointPool waypointPool = new WaypointPool();
    
    public NPCManager()
    {
    }

    public override void Awake()
    {
        // Subscribing in Awake lets scene events reach OnMessage before Start runs.
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    public override void Start()
    {
        // Replaces the list made by the field initializer, so any NPC added between construction
        // and Start is dropped from tracking.
        npcs = new List<NPC>();
    }

    /// <summary>
    /// Must run before Load, because LoadWaypoints reads isOutdoor and keys waypoint groups by
    /// interiorRefID, and FreeIndoorAll clears groups by that same interior.
    /// </summary>
    public void SetCurrentScene()
    {
        interiorRefID = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID;
        isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();
    }

    public override void UnloadTown()
    {
        // Destroys every placed NPC and empties the slots and waypoints; the slots only come back
        // after an outdoor Load.
        ClearAll();
    }

    private void InitializeDataSlots()
    {
        // Rebuilt from scratch, so slot objects held earlier, together with their npc references
        // and spawn locations, are no longer reachable through the manager.
        dataSlots.Clear();

        foreach (var record in BlueprintStorage.Instance.Tables.Npc.Records)
        {
            if (!record.Value.Active)
            {
                continue;
            }

            Npc npcRef = record.Value;
            if (dataSlots.Find(npcRef.ID) != null)
            {
                continue; // multiple npc_id exists
            }

            // The slot's InstanceID uses the record ID, so the slot key and the id number inside
            // the InstanceID are the same value.
            NpcData slot = new NpcData(new InstanceID(IdentifierType.Npc, npcRef.ID), npcRef);
            dataSlots.Add(npcRef.ID, slot);
        }
    }

    /// <summary>
    /// Register npcData to the agentManager
    /// </summary>
    public void RegisterAgents()
    {
        // Hands each slot's blueprint record to AgentManager; if Load has not filled the slots
        // yet, no agents are added.
        foreach (var dataSlot in dataSlots)
        {
            ManagerBase<AgentManager>.Instance.AddAgent(dataSlot.Value.npcRef);
        }
    }

    /// <summary>
    /// Gets the data list.
    /// </summary>
    /// <returns>The data slot list</returns>
    public KVList<int, NpcData> GetDataList()
    {
        // Returns the live collection, so changes made by callers affect the manager's own slots.
        return dataSlots;
    }

    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <returns>The data matched</returns>
    /// <param name="npcID">instance id of npc</param>
    public NpcData GetData(InstanceID npcID)
    {
        NpcData ds;
        // The id is cast to int because slots are keyed by the blueprint record ID.
        dataSlots.TryGetValue((int)npcID.id, out ds);
        return ds;
    }

    /// <summary>
    /// Gets the NPC list.
    /// </summary>
    /// <returns>The NPC list</returns>
    public List<NPC> GetNPCList()
    {
        return npcs;
    }

    /// <summary>
    /// Gets the NPC.
    /// </summary>
    /// <returns>The NPC</returns>
    /// <param name="npcID">slot id of npc</param>
    public NPC GetNPC(InstanceID npcID)
    {
        // Searches only the placed NPCs, not the data slots, comparing against the InstanceID
        // stored in each NPC's data; returns null when nothing matches.
        return npcs.Find(npc => npc.GetNpcData().id.Equals(npcID));
    }

    public NPC GetNPC(int npcRefID)
    {
        // Same search but keyed by blueprint record ID; Teleport uses this overload.
        return npcs.Find(npc => npc.GetNpcData().npcRef.ID == npcRefID);
    }

    /// <summary>
    /// Adds the NPC.
    /// </summary>
    /// <param name="npc">New data to add</param>
    public void AddNPC(NPC npc)
    {
        // Prevents duplicate entries, since Place and PlaceOnRaft may run again for an NPC that is
        // already listed.
        if (npcs.Contains(npc) == false)
        {
            npcs.Add(npc);
        }
    }

    /// <summary>
    /// Removes the NPC.
    /// </summary>
    /// <param name="npc">Data to remove</param>
    public void RemoveNPC(NPC npc)
    { 
        // Only removes the list entry; unlike Unplace, the game object and its waypoints are left
        // as they are.
        npcs.Remove(npc);
    }

    /// <summary>
    /// Releases the NPC.
    /// </summary>
    /// <returns>The NPC whom has been taken</returns>
    /// <param name="npc">Search key</param>
    public NPC ReleaseNPC(NPC npc)
    {
        // The match is by reference, so capture is either npc itself or null when it was not
        // listed; that result is removed and returned.
        NPC capture = npcs.Find(character => character == npc);
        RemoveNPC(capture);
        return capture;
    }

    /// <summary>
    /// Releases the NPC positions.
    /// </summary>
    /// <param name="npcData">Search key</param>
    private void ReleaseWaypoints(NpcData npcData)
    {
        if (npcData == null)
        {
            return;
        }

        // Returns the group to the pool and clears the reference, so a second release of the same
        // data does nothing.
        if (npcData.allocatedWaypoints != null)
        {
            waypointPool.Release(npcData.allocatedWaypoints.waypointID);
            npcData.allocatedWaypoints = null;
        }
    }

    /// <summary>
    /// Clears all of NPC data. (saving/loading)
    /// </summary>
    private void ClearAll()
    {
        // Works on a copy because Unplace removes entries from npcs while the loop runs.
        List<NPC> npc2Release = new List<NPC>(npcs);
        npc2Release.ForEach(obj => Unplace(obj));

        // Clearing afterwards also drops any null entries, which Unplace skips.
        npcs.Clear();
        dataSlots.Clear();
        waypointPool.Clear();
    }

    /// <summary>
    /// Place out all of the NPCs in the interior(Only indoor)
    /// </summary>
    public void FreeIndoorAll()
    {
        List<NPC> npc2Release = new List<NPC>();
        foreach (NPC npc in npcs)
        {
            // Only live indoor NPCs are collected, before any are destroyed, because Unplace
            // changes npcs; outdoor NPCs stay placed.
            if ((npc != null && npc.gameObject != null && !npc.isOutdoor) == true)
            {
                npc2Release.Add(npc);
            }
        }

        npc2Release.ForEach(obj => Unplace(obj));
        // Frees the groups registered under the current interior, the same key LoadWaypoints used
        // when it added them.
        waypointPool.ClearInterior(interiorRefID);
    }

    public void Load()
    {
        // Indoors, LoadWaypoints returns without reading anything and the data slots keep their
        // previous contents.
        LoadWaypoints();

        if (isOutdoor)
        {
            InitializeDataSlots();
        }
    }

    private void LoadWaypoints()
    {
        string path = @"Maps/";
        if (isOutdoor)
        {
            int mapType = GameManager.GetMapType();
            // Map type 3 gives "Maps/Map03.Npc.xml", because the D2 format pads to two digits.
            path += string.Format("Map{0}.Npc.xml", mapType.ToString("D2"));
        }
        else
        {
            return;
        }

        // A missing asset only logs a warning, which leaves the pool with no groups for this map.
        TextAsset textAsset = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, path, typeof(TextAsset)) as TextAsset;
        if (textAsset == null)
        {
            DCon.LogWarning("Cannot load resource: Name=" + path);
            return;
        }

        BehaviorTree.XMLReader x = new BehaviorTree.XMLReader();
        x.Parse(textAsset.text);
        var root = x.GetRootNode();
        // Each child of the root is one waypoint group, and each of its children adds one point
        // built from its X, Y and Z attributes.
        foreach (var node in root.children)
        {
            List<Vector3> waypointData = new List<Vector3>();
            foreach (var jt in node.children)
            {
                // float.Parse uses the invariant culture, so the file reads the same in every
                // culture.
                float x_ = float.Parse(jt.attributes["X"], CultureInfo.InvariantCulture);
                float y_ = float.Parse(jt.attributes["Y"], CultureInfo.InvariantCulture);
                float z_ = float.Parse(jt.attributes["Z"], CultureInfo.InvariantCulture);
                waypointData.Add(new Vector3(x_, y_, z_));
            }

            string attrValue;

            // Group
            string tag = "fixed";
            // A node without a Group attribute is tagged "fixed".
            if (node.TryGetAttribute("Group", out attrValue))
            {
                tag = attrValue;
            }
            
            // ID
            int groupRefID = 0;
            if (node.TryGetAttribute("ID", out attrValue))
            {
                // A node without an ID attribute is added as group 0.
                groupRefID = int.Parse(attrValue);
            }
            waypointPool.Add(tag, interiorRefID, groupRefID, waypointData);
        }

        // Validity is checked once, after every group for this interior has been added.
        waypointPool.CheckValidityAll(interiorRefID);
    }
    
    /// <summary>
    /// Creates a new NPC.
    /// </summary>
    /// <returns><c>true</c>, if NPC was created, <c>false</c> otherwise.</returns>
    /// <param name="refID">Reference Id on Npc table</param>
    /// <param name="interiorID">Place</param>
    /// <param name="npcData">component data</param>
    public NPC CreateNPC(int refID, InstanceID interiorID, NpcData npcData)
    {
        // An ID missing from the table logs a warning and yields null.
        Npc npcRef = BlueprintStorage.Instance.Tables.Npc[refID];
        if (npcRef == null)
        {
            DCon.LogWarning("Doesn't exist npc id");
            return null;
        }

        NPC npc = null;
        // The pool is tried first; when it returns an object, its NPC component is reused and the
        // construction block below is skipped.
        GameObject resource = ResourceHelper.LoadPool(E_POOL_TYPE.CharacterPart, refID);
        if (resource != null)
        {
            npc = resource.GetComponent<NPC>();
        }

        if (resource == null) // create new
        {
            // Before a new object is built, an NPC already linked to the player's teleport with
            // the same reference ID blocks creation, and null is returned.
            GameObject teleportLink = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().teleportLink;
            if (teleportLink != null)
            {
                NPC linkedNpc = teleportLink.GetComponent<NPC>();
                if (linkedNpc != null && linkedNpc.GetNpcData().npcRef.ID == refID)
                {
                    return null; // do not spawn this instead of teleporting
                }
            }

            resource = new GameObject(npcRef.BoneName + " character");
            npc = resource.AddComponent<NPC>();

            // The Identity component gets the same Npc-typed InstanceID that the data slots use.
            Identity identity = GOHelper.GetComponent<Identity>(resource);
            identity.instanceID = new InstanceID(IdentifierType.Npc, refID);
            identity.refID = refID;

            GOHelper.GetComponent<Talk>(resource);

            // Cache in advance
            npc.InitBones(npcRef.BoneName, npcRef.Gender);
            npc.InitAnimation(npcRef.AnimSets.ToArray());
            // Table speeds of zero or less fall back to defaults: a WalkSpeed of 0 becomes 2 and a
            // RunSpeed of 0 becomes 4.5.
            npc.WalkSpeed = npcRef.WalkSpeed > 0 ? npcRef.WalkSpeed : 2f;
            npc.RunSpeed = npcRef.RunSpeed > 0 ? npcRef.RunSpeed : 4.5f;

            GOHelper.GetComponent<CharacterWidgetHolder>(resource);
            GOHelper.GetComponent<CharacterShadow>(resource);

            GOHelper.GetComponent<Pathfinding.Seeker>(resource);
            GOHelper.GetComponent<Pathfinding.FunnelModifier>(resource);

            GOHelper.GetComponent<TraitCoroutineQ>(resource);
        }

        // Unity's bool conversion is false for a null or destroyed component, for example a pooled
        // object that lacks NPC, and then null is returned.
        if (npc)
        {
            npc.SetNpcData(npcData);
            if (npcData != null)
            {
                // Overwrites the supplied data's id, reference and back-pointer so that the data
                // and the component point at each other.
                npcData.id = new InstanceID(IdentifierType.Npc, npcRef.ID);
                npcData.npcRef = npcRef;
                npcData.npc = npc;

                CharacterHelper.ApplyOutfit(npcData.appearence, npc);
            }
            else
            {
                // Without data, appearance is built from the blueprint's hair color and seven
                // equipment entries.
                CharacterAppearenceData appearenceData = new CharacterAppearenceData();
                appearenceData.SetHairColor(npcRef.HairColorID);
                appearenceData.SetEquipment(npcRef.Hair);
                appearenceData.SetEquipment(npcRef.Face);
                appearenceData.SetEquipment(npcRef.Body);
                appearenceData.SetEquipment(npcRef.HeadAcc);
                appearenceData.SetEquipment(npcRef.BodyAcc);
                appearenceData.SetEquipment(npcRef.RightHand);
                appearenceData.SetEquipment(npcRef.LeftHand);

                CharacterHelper.ApplyOutfit(appearenceData, npc);
            }

            // Created with InvalidID as the interior (as SpawnSailor does), an NPC counts as
            // outdoor; Place later resets this flag from the stored position.
            npc.isOutdoor = interiorID == InstanceID.InvalidID;
            npc.moveType = CharacterBase.MoveType.Undefined;
            
            // Parented under the scene's character group at the local origin; Place or PlaceOnRaft
            // set the real position afterwards.
            resource.transform.parent = GameManager.Scene.CharacterGroup.transform;
            resource.transform.localPosition = Vector3.zero;
        }

        return npc;
    }

    /// <summary>
    /// Works on the data slot for reference 1370 and reuses its NPC when one exists; otherwise it
    /// creates one outdoors with parts loaded immediately. The new NPC gets its own fresh NpcData,
    /// not the slot's, while the slot's npc field holds the result.
    /// </summary>
    public NPC SpawnSailor(Transform seat, CharacterState state)
    {
        Npc npcRef = BlueprintStorage.Instance.Tables.Npc[1370];
        NpcData npcData = GetData(new InstanceID(IdentifierType.Npc, 1370));
        if (npcData.npc == null)
        {
            npcData.npc = CreateNPC(npcRef.ID, InstanceID.InvalidID, new NpcData(new InstanceID(IdentifierType.Npc, npcRef.ID), npcRef));
            npcData.npc.ImmediatePartsLoading = true;
        }
        
        PlaceOnRaft(npcData.npc, seat, state);

        return npcData.npc;
    }

    #region Predicate

    /// <summary>
    /// Only NPCs strictly closer than 15 units qualify, so with none in range it returns null; on
    /// equal distances the earlier NPC in the list wins. NPCs whose outdoor flag differs from the
    /// current scene, or whose object is inactive, are skipped.
    /// </summary>
    public NPC FindNearestNPC(Vector2 logicPos)
    {
        NPC candidate = null;
        float minDist = 15f;
        foreach (NPC npc in npcs)
        {
            if (ManagerBase<DataManager>.Instance.IsOutdoor() != npc.isOutdoor)
            {
                continue;
            }

            if (npc.gameObject.activeSelf == false)
            {
                continue;
            }

            float dist = Vector2.Distance(logicPos, npc.currentPosition);
            if (dist < minDist)
            {
                candidate = npc;
                minDist = dist;
            }
        }
        return candidate;
    }

    /// <summary>
    /// Uses the same filters as FindNearestNPC but stops at the first NPC strictly closer than
    /// distance, so a distance of 0 always gives false.
    /// </summary>
    public bool IsExistNearNPC(Vector2 logicPos, float distance)
    {
        foreach (NPC npc in npcs)
        {
            if (ManagerBase<DataManager>.Instance.IsOutdoor() != npc.isOutdoor)
            {
                continue;
            }

            if (npc.gameObject.activeSelf == false)
            {
                continue; // Not used NPC, continue loop
            }

            float dist = Vector2.Distance(logicPos, npc.currentPosition);
            if (dist < distance)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when an active NPC in the current indoor or outdoor context stands on both the
    /// given gridX and gridY.
    /// </summary>
    public bool IsGridOccupied(int gridX, int gridY)
    {
        foreach (NPC npc in npcs)
        {
            if (ManagerBase<DataManager>.Instance.IsOutdoor() != npc.isOutdoor)
            {
                continue;
            }

            if (npc.gameObject.activeSelf == false)
            {
                continue; // Not used NPC, continue loop
            }

            if (npc.CurrentGridPos.gridX == gridX)
            {
                if (npc.CurrentGridPos.gridY == gridY)
                {
                    return true;
                }
            }
        }

        return false;
    }

    #endregion

    #region Place & Spawn

    /// <summary>
    /// Moves an NPC to its stored data position: activates it, sets the outdoor flag from the
    /// position, resolves the height, applies position, height and angle, resets to idle, sets up
    /// the shadow and lists it. Quest cues are refreshed only in the player's own town and removed
    /// elsewhere.
    /// </summary>
    public bool Place(NPC npc)
    {
        NpcData npcData = npc.GetNpcData();

        npc.gameObject.SetActive(true);
        npc.isOutdoor = npcData.pos.IsOutdoor();
        
        Vector2 logicPos = new Vector2(npcData.pos.x, npcData.pos.y);

        float raycastY = npcData.pos.height;
        // A stored height of exactly -30 makes Place raycast for the ground height at the logic
        // position; any other value is used as stored.
        if (raycastY == -30f)
        {
            raycastY = MathFunctions.GetRaycastHeightByLogicPos(npcData.pos.IsOutdoor(), logicPos, LayerDef.maskForGroundHeight);
        }
        // Writes the resolved height back into the data before npc.SetHeight reads
        // npcData.pos.height below.
        npcData.SetPosition(logicPos, raycastY, 0f);

        npc.SetPosition(logicPos);
        npc.SetHeight(npcData.pos.height);
        npc.SetAngle(npcData.pos.angle);
        npc.ForceUpdatePhysics(); // apply position data right away

        npc.ChangeState(new CharacterStateIdle(), true);
        npc.GetComponent<CharacterShadow>().InitShadow();
        AddNPC(npc);

        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            ManagerBase<QuestManager>.Instance.UpdateQuestCue(npc);
        }
        else
        {
            npc.GetComponent<CharacterWidgetHolder>().Despawn(CharacterUI3D.QuestCue);
        }

        return true;
    }

    public bool PlaceOnRaft(NPC npc, Transform seat, CharacterState state)
    {
        // The NPC is activated first, then switched off again when the seat is inactive, and is
        // not listed in that case.
        npc.gameObject.SetActive(true);
        npc.isOutdoor = true;

        if (!seat.gameObject.activeSelf)
        {
            npc.gameObject.SetActive(false);
            return false;
        }

        // With the seat as parent and zero local position and rotation, the NPC moves with the
        // seat.
        npc.transform.parent = seat;
        npc.transform.localPosition = Vector3.zero;
        npc.transform.localEulerAngles = Vector3.zero;

        npc.ChangeState(state, true);
        
        AddNPC(npc);

        return true;
    }

    /// <summary>
    /// Spawns a NPC
    /// </summary>
    /// <returns><c>true</c>, if spawn was possible<c>false</c> otherwise.</returns>
    /// <param name="npc">npc instance data</param>
    /// <param name="spawnLoc">spawn location</param>
    public bool Place(NPC npc, AgentLocation spawnLoc)
    {
        NpcData npcData = npc.GetNpcData();
        // Position comes from the spawn location through the waypoint pool; when that returns
        // false, Place is skipped and the NPC stays unlisted.
        if (npcData.UpdatePositionFromSpawnLoc(waypointPool))
        {
            return Place(npc);
        }

        return false;
    }
    #endregion

    #region Free & Despawn

    /// <summary>
    /// Full teardown: waypoints go back to the pool, the data's back-reference is cleared so
    /// ActivateAgent creates a new NPC next time, resources are freed, the object is destroyed and
    /// the entry removed. A null argument does nothing.
    /// </summary>
    public void Unplace(NPC npc)
    {
        if (npc != null)
        {
            NpcData npcData = npc.GetNpcData();
            ReleaseWaypoints(npcData);
            npcData.npc = null;

            npc.OnFreeResource();
            UnityEngine.Object.Destroy(npc.gameObject);

            npcs.Remove(npc);
        }
    }
    #endregion
    
    /// <summary>
    /// Every path returns false.
    /// </summary>
    public bool OnMessage(EventBase msg)
    {
        WorldEvent GameMsg = msg as WorldEvent;

        if (GameMsg != null)
        {
            switch ((E_WORLD_EVENT)GameMsg.MsgType)
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    SceneChangedEventArgs newScene = (SceneChangedEventArgs)(msg.GetParam(0));
                    // Only town scenes go on; other scene types are ignored.
                    if (newScene.sceneType != SceneType.Town)
                    {
                        return false;
                    }

                    // check spawn location of all of NPCs
                    foreach (var dataSlot in dataSlots)
                    {
                        // Slots without a spawn location are left alone here, while in
                        // UpdateSpawnLoc a null location deactivates the NPC.
                        if (dataSlot.Value.spawnLoc != null)
                        {
                            ApplySpawnLoc(dataSlot.Value);
                        }
                    }

                    // Place the linked character after changing scene
                    GameObject teleportLink = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().teleportLink;
                    // The player's teleport-linked NPC is then given position data for the new
                    // scene and placed only when UpdatePositionDataAtBeginningScene sets
                    // shouldPlace.
                    if (teleportLink == null)
                    {
                        return false;
                    }

                    NPC npc = teleportLink.GetComponent<NPC>();
                    if (npc == null)
                    {
                        return false;
                    }

                    bool shouldPlace;
                    npc.UpdatePositionDataAtBeginningScene(npc.GetNpcData(), newScene, out shouldPlace);
                    if (shouldPlace)
                    {
                        Place(npc); // respawn 
                    }
                    break;
                case E_WORLD_EVENT.SCENE_BEFORE_CHANGING:
                    OnSceneBeforeChanging(msg);
                    break;
            }
        }

        return false;
    }

    // NPC를 해제하기 이전 시점에 호출됨.
    private void OnSceneBeforeChanging(EventBase msg)
    {
        //let's return to idle state
        for (int i = 0; i < npcs.Count; i++)
        {
            npcs[i].ChangeState(new CharacterStateIdle(), false);
        }
    }
    
    /// <summary>
    /// Puts the NPC 5 units in front of the target, converting the physical position into a logic
    /// position and height using the target's outdoor flag, and switches to follow movement.
    /// Unknown reference IDs are ignored.
    /// </summary>
    public void Teleport(int npcRefID, GameObject target)
    {
        NPC npc = GetNPC(npcRefID);
        if (npc != null)
        {
            bool isOutdoorTarget;
            Vector3 pos = SceneHelper.GetPosInFrontOf(target, 5f, out isOutdoorTarget);
            npc.moveType = CharacterBase.MoveType.Follow;
            npc.SetPosition(MathFunctions.GetLogicPosByPhysicPos(isOutdoorTarget, pos));
            npc.SetHeight(MathFunctions.GetWorldHeightByPhysicPos(isOutdoorTarget, pos));

            npc.UpdatePhysics(true);
        }
    }

    /// <summary>
    /// Returns false when no slot has the agent's id; otherwise stores the agent's current spawn
    /// location and reports whether the NPC ended up active.
    /// </summary>
    public bool UpdateSpawnLoc(AgentData agentData)
    {
        NpcData npcData;
        if (!dataSlots.TryGetValue((int)agentData.agentID.id, out npcData))
        {
            return false;
        }

        npcData.spawnLoc = agentData.currentExec.spawnLoc;
        return ApplySpawnLoc(npcData);
    }

    /// <summary>
    /// The teleport-linked NPC is reported active with no changes. Otherwise a null location
    /// deactivates, indoor locations activate only when the current interior matches, and outdoor
    /// locations activate only in an outdoor scene.
    /// </summary>
    private bool ApplySpawnLoc(NpcData npcData)
    {
        // character can spawn regardless of spawnLoc
        if (npcData.npc != null && ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().teleportLink == npcData.npc.gameObject)
        {
            return true;
        }

        // 1. deactivate : is it essential?
        //                 because if a character is closed selection list or moved to indoor in which is never appeared,
        //                 despawn logic returns false, and thus caravan is missing while driving

        // 2. update spawnLoc

        if (npcData.spawnLoc == null)
        {
            DeactivateAgent(npcData);
            return false;
        }

        if (npcData.spawnLoc.indoor)
        {
            InstanceID currentInterior = ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
            // Both ids are looked up as shop rows whatever their id type; a null row fails the
            // first condition and the checks go on to the other interior types.
            Shop currShop = BlueprintStorage.Instance.Tables.Shop[(int)currentInterior.id];
            Shop npcsShop = BlueprintStorage.Instance.Tables.Shop[(int)npcData.spawnLoc.interiorID.id];
            // Indoor matching: same shop type when both are shop rows, same group ID for beauty
            // shops, and any house or aquarium interior; every other interior deactivates.
            if (currentInterior != InstanceID.InvalidID && currShop != null && npcsShop != null && npcsShop.ShopType == currShop.ShopType)
            {
                ActivateAgent(npcData);
            }
            // 뷰티숍이라고 가정
            else if (currentInterior.idType == IdentifierType.BeautyShopInterior)
            {
                BeautyShop currBeautyShop = BlueprintStorage.Instance.Tables.BeautyShop[(int)currentInterior.id];
                BeautyShop npcsBeautyShop = BlueprintStorage.Instance.Tables.BeautyShop[(int)npcData.spawnLoc.interiorID.id];
                // A beauty shop with a different group neither activates nor deactivates, so the
                // NPC keeps its earlier state.
                if (currBeautyShop != null && npcsBeautyShop != null && currBeautyShop.GroupID == npcsBeautyShop.GroupID)
                {
                    ActivateAgent(npcData);
                }
            }
            else if (currentInterior.idType == IdentifierType.HouseInterior)
            {
                ActivateAgent(npcData);
            }
            else if (currentInterior.idType == IdentifierType.AquariumInterior)
            {
                ActivateAgent(npcData);
            }
            else
            {
                DeactivateAgent(npcData);
            }
        }
        else
        {
            if (ManagerBase<DataManager>.Instance.IsOutdoor())
            {
                ActivateAgent(npcData);
            }
            else
            {
                DeactivateAgent(npcData);
            }
        }
        
        // 3. spawn and play spawn routine if activated && context updated
        bool bActivated = (npcData.npc != null && npcData.npc.gameObject.activeSelf);
        // NotifySpawn runs only when the spawn location has changed, the NPC is active and its
        // parts are loaded.
        if (npcData.spawnLocDirty && bActivated && npcData.npc.IsLoaded())
        {
            npcData.npc.NotifySpawn();
        }
        
        return bActivated;
    }

    private void SetAgentActive(NpcData npcData)
    {
        ManagerBase<AgentManager>.Instance.SetAgentActive(npcData.id, npcData.npc);
    }

    private void SetAgentDeactive(NpcData npcData)
    {
        if (npcData.npc != null)
        {
            // The object is hidden before AgentManager is told, and a null npc only updates the
            // agent side.
            npcData.npc.gameObject.SetActive(false);
        }
        ManagerBase<AgentManager>.Instance.SetAgentDeactive(npcData.id);
    }
    
    /// <summary>
    /// Creates a missing NPC in the current interior and places it. An existing NPC is shown and
    /// registered again, and placed again only when spawnLocDirty is set. A failed placement
    /// deactivates and returns false.
    /// </summary>
    private bool ActivateAgent(NpcData npcData)
    {
        if (npcData.npc == null)
        {
            npcData.npc = CreateNPC(npcData.npcRef.ID, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID, npcData);
            if (npcData.npc == null)
            {
                return false; // Fail to create it
            }

            // spawnLoc is not null here because ApplySpawnLoc returns before this point when it
            // is.
            npcData.npc.ImmediatePartsLoading = npcData.spawnLoc.immediatePartsLoading;
        }
        else
        {
            npcData.npc.gameObject.SetActive(true);
            SetAgentActive(npcData);
            if (!npcData.spawnLocDirty)
            {
                return true;
            }
        }

        if (Place(npcData.npc, npcData.spawnLoc))
        {
            SetAgentActive(npcData);
            return true;
        }
        
        DeactivateAgent(npcData);
        return false;
    }

    private void DeactivateAgent(NpcData npcData)
    {
        if (npcData.npc != null && npcData.npc.gameObject.activeSelf)
        {
            // An outdoor NPC whose agent has a target is only hidden, so its object and data stay;
            // any other NPC is fully unplaced.
            if (npcData.npc.isOutdoor && ManagerBase<AgentManager>.Instance.GetAgent(npcData.id).isTargetExists)
            {
                // Because default field act ivation is done by SetActive of gameObject, because we need to keycheck even if npc doesn't show up,
                // the target should be visible, even though it cannot survive unless we move some tick after the update
                npcData.npc.gameObject.SetActive(false);
            }
            else
            {
                Unplace(npcData.npc);
            }
        }

        // AgentManager is told in both cases, even when there is no NPC object.
        SetAgentDeactive(npcData);
    }

    public void SetAgentPosition(AgentData agentData, Vector2 pos)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        // Moves the NPC immediately and records the same point as its stand position; does nothing
        // when the agent has no placed NPC.
        npc.SetPosition(pos);
        npc.ForceUpdatePhysics();
        npc.standPos = pos;
    }

    // Agent의 통제에 따라서 NPC 환경을 변경함.
    // 호출 순서상 AgentLib, NPCManager 둘 다 순서를 선후 관계를 고려하지 않아도 됨
    public void SetAgentStand(AgentData agentData, bool lookAtPlayer, bool stepAwayFromPlayer, float range)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        // Sets stand mode on the data, clears current movement and drops any non-idle state.
        npc.GetNpcData().SetStandMode(lookAtPlayer, stepAwayFromPlayer, range);
        npc.ResetMove();

        if (npc.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
        {
            npc.ChangeState(new CharacterStateIdle(), false);
        }
    }

    public void SetAgentMoveAlong(AgentData agentData, CharacterBase.WaypointPlayMode playMode, bool connectStartPos, TargetBase target)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        // Receives the same waypoint pool that ReleaseWaypoints later returns groups to.
        npc.GetNpcData().SetMoveAlongMode(playMode, connectStartPos, target, waypointPool);
        npc.ResetMove();

        if (npc.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
        {
            npc.ChangeState(new CharacterStateIdle(), false);
        }
    }

    public void SetAgentMoveTo(AgentData agentData, bool run, bool lookAtPlayer, TargetBase target, float stopDistance = 0)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        // Filled by SetMoveToMode; MoveTo is issued last, after ResetMove and the idle change.
        Vector3 destination = Vector3.zero;

        npc.GetNpcData().SetMoveToMode(run, lookAtPlayer, target, out destination);
        npc.ResetMove();

        if (npc.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
        {
            npc.ChangeState(new CharacterStateIdle(), false);
        }

        npc.MoveTo(destination);
    }

    public void SetAgentFollow(AgentData agentData, bool lookAtPlayer, TargetBase target)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        npc.GetNpcData().SetFollowMode(lookAtPlayer, target);
        npc.ResetMove();

        if (npc.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
        {
            npc.ChangeState(new CharacterStateIdle(), false);
        }
    }

    public void SetAgentLookAt(AgentData agentData, TargetBase target, bool step)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        float targetAngle = 0f;
        // Direction parses the target's string into the blueprint Direction enum by name, and
        // Enum.Parse throws if no member has that name. Object leaves the angle at 0, Player and
        // Pos aim from the NPC to a 2D point, and other types log an error and return.
        switch (target.targetType)
        {
            case Targets.Direction:
                TargetDirection targetDirection = (target as TargetDirection);
                targetAngle = MathFunctions.GetAngleFromDirection((QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), targetDirection.direction));
                break;

            case Targets.Object:
                break;

            case Targets.Player:
                targetAngle = MathFunctions.GetTargetAngle(npc, ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().currentPosition);
                break;

            case Targets.Pos:
                targetAngle = MathFunctions.GetTargetAngle(npc, new Vector2((target as TargetPos).x, (target as TargetPos).y));
                break;

            default:
                DCon.LogError("Not implemented!");
                return;
        }
        
        // With step the NPC plays a turn state; without it only the target angle is set.
        if (step)
        {
            npc.ChangeState(new CharacterStateTurn(targetAngle), false);
        }
        else
        {
            npc.targetAngle = targetAngle;
        }
    }

    public void SetAgentChangeState(AgentData agentData, CharacterState state)
    {
        NPC npc = GetNPC(agentData.agentID);
        if (npc == null)
        {
            return;
        }

        npc.ChangeState(state, false);
    }
    
    public void ApplyQualitySetting()
    {
        // Sets up the shadow again on each listed NPC, so shadows pick up a quality change.
        foreach(NPC character in npcs)
        {
            character.GetComponent<CharacterShadow>().InitShadow();
        }
    }

    /// <summary>
    /// Returns the first point of the NPC's allocated waypoint group with its y moved into z and
    /// height zeroed, so (4, 7, 1) becomes (4, 0, 7). Missing data or an empty group gives
    /// Vector3.zero.
    /// </summary>
    public Vector3 GetOutdoorSpawnLoc(int id)
    {
        NpcData npcData = dataSlots.Find(id);
        if (npcData != null &&
            npcData.allocatedWaypoints != null &&
            npcData.allocatedWaypoints.data != null &&
            npcData.allocatedWaypoints.data.Count > 0)
        {
            Vector3 loc = npcData.allocatedWaypoints.data[0];
            return new Vector3(loc.x, 0f, loc.y);
        }
        return Vector3.zero;
    }
}
