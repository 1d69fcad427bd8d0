/*
 * Registry of SpecialtyMakerControllers keyed by SpecialtyMakerID, with key 0 used for a
 * controller that has no server id yet. CreateController either adds a new entry or re-keys that
 * pending one. ClearAll and DestroyController despawn before removing. The manager listens for
 * world events to reset physics on reloads of the same town and fans out luminance and
 * locator-widget updates to every controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;

public class SpecialtyMakerManager : ManagerBase<SpecialtyMakerManager>, EventListener
{
    private KVList<long, SpecialtyMakerController> specialtyMakerList;

    public override void Awake()
    {
        specialtyMakerList = new KVList<long, SpecialtyMakerController>();
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    public override void UnloadTown()
    {
        ClearAll();
    }

    public SpecialtyMakerController CreateController(SpecialtyMakerData lData)
    {
        // A controller under key 0 is reused. It takes the real id, the data and the grid
        // position, then moves from key 0 to that id. For example, data with ID 42 moves the
        // pending controller to key 42.
        var ctrl = FindController(0);
        if(ctrl == null)
        {
            ctrl = new SpecialtyMakerController(lData);
            this.specialtyMakerList.Add(lData.SpecialtyMakerID, ctrl);
        }
        else
        {
            ctrl.SetInstanceID(lData.SpecialtyMakerID);
            ctrl.SetData(lData);
            ctrl.Relocate(lData.GridPos);

            this.specialtyMakerList.Remove(0);
            this.specialtyMakerList.Add(lData.SpecialtyMakerID, ctrl);
        }

        return ctrl;
    }

    public void DestroyController(long id)
    {
        var ctrl = FindController(id);
        if (ctrl != null)
        {
            ctrl.Despawn();
            this.specialtyMakerList.Remove(id);
        }
    }

    public void ClearAll()
    {
        // Every controller is despawned before the list is cleared, so no scene objects outlive
        // the town.
        for(int i = 0; i < specialtyMakerList.Count; ++i)
        {
            specialtyMakerList[i].Value.Despawn();
        }
        this.specialtyMakerList.Clear();
    }

    public SpecialtyMakerController FindController(long id)
    {
        SpecialtyMakerController ctrl = null;
        if (this.specialtyMakerList.TryGetValue(id, out ctrl))
        {
            return ctrl;
        }
        return null;
    }

    void OnResetWorldPosition()
    {
        for (int i = 0; i < specialtyMakerList.Count; i++)
        {
            specialtyMakerList[i].Value.ResetPhysics();
        }
    }

    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            var worldEvent = (E_WORLD_EVENT)msg.MsgType;
            if (worldEvent == E_WORLD_EVENT.SCENE_PREPARING)
            {
                var args = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                // Physics is reset only when the previous town ID equals the current one.
                if (args != null && args.prevTownID == DataManager.Instance.GetTown().ID)   // ignore first load
                {
                    OnResetWorldPosition();
                }
            }
        }

        return false;
    }

    public void ChangeCtrlState()
    {
        // 마을 주인이 아니면
        if(ManagerBase<DataManager>.Instance.IsInMyTown()) return;
        
        // Makers that fail CheckSpecialtyData have their locator hidden. Of the rest, one is
        // picked at random to show it, and Range excludes Count, so any index is valid.
        var available = new List<GameObject>();

        for(int i = 0; i < specialtyMakerList.Count; ++i)
        {
            if(specialtyMakerList[i].Value.CheckSpecialtyData() == false)
            {
                WidgetHolder holder = GOHelper.GetComponent<WidgetHolder>(specialtyMakerList[i].Value.GetGameObject());
                holder.Hide("Specialty Locator Widget");
            }
            else
            {
                available.Add(specialtyMakerList[i].Value.GetGameObject());
            }
        }

        if(available.Count <= 0) return;

        var target = available[UnityEngine.Random.Range(0, available.Count)];
        WidgetHolder outholder = GOHelper.GetComponent<WidgetHolder>(target);
        var widget = outholder.Show("Specialty Locator Widget") as SpecialtyLocatorWidget;
        widget.attachTo = target.transform;
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        for (int i = 0; i < specialtyMakerList.Count; ++i)
        {
            specialtyMakerList[i].Value.ApplyLuminance(pointLightValue, glowValue);
        }
    }
}
