/*
 * Keeps the current town's name plate controllers keyed by artifact ID, creating, adopting,
 * destroying and clearing them. As with floor tiles, the next creation adopts a controller stored
 * under key 0 and re-keys it under the new ID. It forwards luminance to every plate and resets
 * physics on a scene-preparing event for the same town.
 */
using NamePlateData = QuavaRix.NamePlateData;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;

/**
 * 팻말 데이터 관리 클래스
 */

public class NamePlateManager : ManagerBase<NamePlateManager>, EventListener {

    private KVList<long, NamePlateController> namePlateList;

    public NamePlateManager() { }

    public override void Awake() {
        namePlateList = new KVList<long, NamePlateController>();
        WorldEventManager.Instance.AddEventListener(this);
    }

    public override void UnloadTown() {
        ClearAll();
    }

    /// <summary>
    /// Reuses the key-0 controller by giving it the new ID, record and position, then moving it to
    /// the new key.
    /// </summary>
    public NamePlateController CreateController(NamePlateData lData) {
        NamePlateController controller = FindController(0);
        if(controller == null) {
            controller = new NamePlateController(lData);
            namePlateList.Add(lData.ArtifactID, controller);
        } else {
            controller.SetInstanceID(lData.ArtifactID);
            controller.SetData(lData);
            controller.Relocate(lData.GridPos);
            namePlateList.Remove(0);
            namePlateList.Add(lData.ArtifactID, controller);
        }
        return controller;
    }

    public void DestroyController(long id) {
        NamePlateController controller = FindController(id);
        if(controller != null) {
            controller.Despawn();
            namePlateList.Remove(id);
        }
    }

    public void ClearAll() {
        for(int index = 0; index < namePlateList.Count; index++) {
            namePlateList[index].Value.Despawn();
        }
        namePlateList.Clear();
    }

    public NamePlateController FindController(long id) {
        NamePlateController controller = null;
        if(namePlateList.TryGetValue(id, out controller)) {
            return controller;
        }
        return null;
    }

    private void OnResetWorldPosition() {
        for(int i = 0; i < namePlateList.Count; i++) {
            namePlateList[i].Value.ResetPhysics();
        }
    }

    /// <summary>
    /// Acts only when the previous town equals the current one; always returns false.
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

    /// <summary>
    /// Applies the same light and glow values to every plate.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue) {
        for(int index = 0; index < namePlateList.Count; index++) {
            namePlateList[index].Value.ApplyLuminance(pointLightValue, glowValue);
        }
    }
}
