/*
 * Keeps the current town's floor tile controllers keyed by artifact ID, with a cache of loaded
 * prefabs keyed by artifact reference ID. Creation loads or reuses the prefab, then either builds
 * a new controller or adopts the one stored under ID 0 and re-keys it. Bulk passes rerun each
 * controller's neighbour-based shape selection. A scene-preparing event for the same town resets
 * physics and, outdoors, reshapes every tile.
 */
using ArtifactData = QuavaRix.ArtifactData;
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix.Blueprint;

/**
 * 마당의 바닥 타일 관리 클래스
 */

public class FloorTileManager : ManagerBase<FloorTileManager>, EventListener {
    private Dictionary<int, GameObject> prefabs;
    private KVList<long, FloorTileController> floorTileList;

    public FloorTileManager() { }

    public override void Awake() {
        prefabs = new Dictionary<int, GameObject>();
        floorTileList = new KVList<long, FloorTileController>();
        WorldEventManager.Instance.AddEventListener(this);
    }

    public override void UnloadTown() {
        ClearAll();
    }

    /// <summary>
    /// Loads from the field decoration bundle only the first time a reference ID is seen; later
    /// calls return the cached prefab.
    /// </summary>
    private GameObject PreloadPrefab(Artifact artifactRef) {
        GameObject prefab;
        if(!prefabs.TryGetValue(artifactRef.ID, out prefab)) {
            prefab = ResourceHelper.Load(E_BUNDLE_TYPE.FieldDeco, artifactRef.BundleNumber, artifactRef.Exterior, typeof(GameObject)) as GameObject;
            prefabs.Add(artifactRef.ID, prefab);
        }
        return prefab;
    }

    /// <summary>
    /// A controller stored under key 0 is adopted: it gets the new ID, record and grid position,
    /// then moves from key 0 to the new ID. It keeps the prefab it was built with.
    /// </summary>
    public FloorTileController CreateController(ArtifactData lData) {
        GameObject prefab = PreloadPrefab(lData.ArtifactRef);
        FloorTileController controller = FindController(0);
        if(controller == null) {
            controller = new FloorTileController(lData, prefab);
            floorTileList.Add(lData.ArtifactID, controller);
        } else {
            controller.SetInstanceID(lData.ArtifactID);
            controller.SetData(lData);
            controller.Relocate(lData.GridPos);
            floorTileList.Remove(0);
            floorTileList.Add(lData.ArtifactID, controller);
        }
        return controller;
    }

    public void DestroyController(long id) {
        FloorTileController controller = FindController(id);
        if(controller != null) {
            controller.Despawn();
            floorTileList.Remove(id);
        }
    }

    /// <summary>
    /// Also empties the prefab cache, so later creations load prefabs again.
    /// </summary>
    public void ClearAll() {
        prefabs.Clear();
        for(int index = 0; index < floorTileList.Count; index++) {
            floorTileList[index].Value.Despawn();
        }
        floorTileList.Clear();
    }

    /// <summary>
    /// Collects matching keys first, because DestroyController removes entries from the list being
    /// scanned.
    /// </summary>
    public void ClearAllByRefID(int fieldDecoRefId) {
        List<long> msgs = new List<long>();
        for(int index = 0; index < floorTileList.Count; index++) {
            if(floorTileList[index].Value.GetData().ArtifactRef.ID == fieldDecoRefId) {
                msgs.Add(floorTileList[index].Key);
            }
        }
        foreach(long id in msgs) {
            DestroyController(id);
        }
    }

    public FloorTileController FindController(long id) {
        FloorTileController controller = null;
        if(floorTileList.TryGetValue(id, out controller)) {
            return controller;
        }
        return null;
    }

    /// <summary>
    /// Reshapes every tile and logs the elapsed milliseconds.
    /// </summary>
    public void ChangeAllFloorGrid() {
        DateTime datetime = DateTime.Now;
        for(int i=0; i< floorTileList.Count; i++) {
            FloorTileController controller = floorTileList[i].Value;
            controller.SetFloorAttr();
        }
        TimeSpan time = DateTime.Now - datetime;
        Debug.Log("ChangeAllFloorGrid " + time.TotalMilliseconds + "ms");
    }

    /// <summary>
    /// Same pass, limited to controllers whose record has the given type.
    /// </summary>
    public void ChangeFloorGrid(ArtifactType artifactType) {
        DateTime datetime = DateTime.Now;
        for(int i = 0; i < floorTileList.Count; i++) {
            FloorTileController controller = floorTileList[i].Value;
            if(controller.GetData().ArtifactRef.Type == artifactType) {
                controller.SetFloorAttr();
            }
            
        }
        TimeSpan time = DateTime.Now - datetime;
        Debug.Log("ChangeFloorGrid " + time.TotalMilliseconds + "ms");
    }

    /// <summary>
    /// Linear scan returning the first controller whose anchor cell matches exactly, or null.
    /// </summary>
    private FloorTileController FindCtrlByGridPos(int gridX, int gridY) {
        for(int i = 0; i < floorTileList.Count; i++) {
            GridPos pos = floorTileList[i].Value.GetPosData().GridPos;
            if(pos.gridX == gridX && pos.gridY == gridY) {
                return floorTileList[i].Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Resets each controller's physics, then recomputes every tile's shape only while in the
    /// outdoor scene.
    /// </summary>
    private void OnResetWorldPosition() {
        for(int i = 0; i < floorTileList.Count; i++) {
            floorTileList[i].Value.ResetPhysics();
        }
        // defect2383 실외 로딩 직후 그리드 바뀌는 버그 임시 수정
        if (DataManager.Instance.IsOutdoor())
        {
            ChangeAllFloorGrid();
        }
        
    }

    /// <summary>
    /// Reacts only to SCENE_PREPARING when the previous town is the current town; always returns
    /// false.
    /// </summary>
    public bool OnMessage(EventBase msg) {
        if(msg is WorldEvent) {
            WorldEvent worldEvent = (WorldEvent)msg;
            switch((E_WORLD_EVENT)worldEvent.MsgType) {
                case E_WORLD_EVENT.SCENE_PREPARING: {
                        OutdoorSceneChangedEventArgs p1 = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                        if(p1 != null && p1.prevTownID == DataManager.Instance.GetTown().ID) {
                            OnResetWorldPosition();
                        }
                        break;
                    }
            }
        }
        return false;
    }

}
