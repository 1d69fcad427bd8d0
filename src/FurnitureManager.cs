/*
 * Keeps every live FurnitureController in a dictionary keyed by instance id and offers lookup,
 * creation, and bulk show, hide and clear. Controllers are despawned and dropped when the indoor
 * or town scene unloads. It listens for world events and, on SCENE_PREPARING when the previous
 * town id matches the current town, resets every controller's physics.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class FurnitureManager : ManagerBase<FurnitureManager>, EventListener
{
    /// <summary>
    /// Keyed by furniture instance id; an entry with id 0 for a given id type can be taken over by
    /// CreateController.
    /// </summary>
    private Dictionary<InstanceID, FurnitureController> furnitures;

    public override void Awake()
    {
        this.furnitures = new Dictionary<InstanceID, FurnitureController>();
        
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    public override void UnloadIndoor()
    {
        this.ClearAll();
    }

    public override void UnloadTown()
    {
        this.ClearAll();
    }

    /// <summary>
    /// If an entry keyed by this id type with id 0 exists, that controller is reused: its id, data
    /// and grid position are updated and it is moved to the real key. Otherwise a new controller is
    /// made and added, and Dictionary.Add throws if the id is already present.
    /// </summary>
    public FurnitureController CreateController(FurnitureData lData)
    {
        FurnitureController ctrl = this.FindController(new InstanceID(lData.FurnitureID.idType, 0));
        if (ctrl == null)
        {
            ctrl = new FurnitureController(lData);
            this.furnitures.Add(lData.FurnitureID, ctrl);
        }
        else
        {
            ctrl.SetInstanceID(lData.FurnitureID);
            ctrl.SetData(lData);
            ctrl.Relocate(lData.GridPos);
            this.furnitures.Remove(new InstanceID(lData.FurnitureID.idType, 0));
            this.furnitures.Add(lData.FurnitureID, ctrl);
        }
        return ctrl;
    }

    public void DestroyController(InstanceID id)
    {
        FurnitureController ctrl = this.FindController(id);
        if (ctrl != null)
        {
            ctrl.Despawn();
            this.furnitures.Remove(id);
        }
    }

    public void ClearAll()
    {
        // Every controller is despawned before the clear, so their objects and grid footprints are
        // released.
        foreach (KeyValuePair<InstanceID, FurnitureController> i in this.furnitures)
        {
            i.Value.Despawn();
        }
        this.furnitures.Clear();
    }

    public FurnitureController FindController(InstanceID id)
    {
        FurnitureController ctrl = null;
        if (furnitures.TryGetValue(id, out ctrl))
        {
            return ctrl;
        }
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first controller with the given blueprint id; when several
    /// match, dictionary order decides which one.
    /// </summary>
    public FurnitureController FindController(int refId)
    {
        foreach (KeyValuePair<InstanceID, FurnitureController> i in this.furnitures)
        {
            if (i.Value.GetData().FurnitureRef.ID == refId)
            {
                return i.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Skips items with PlaceHeight above zero and forces each remaining model to load so its
    /// action point trait can be read; an item matches when that trait is of the requested type.
    /// </summary>
    public List<FurnitureController> FindControllersWith<TraitPropActionPointType>() 
    {
        List<FurnitureController> foundCtrl = new List<FurnitureController>();
        foreach (KeyValuePair<InstanceID, FurnitureController> i in this.furnitures)
        {
            if (i.Value.IsLoadedCtrlMyself())
            {
                continue;
            }

            i.Value.EnsureModelLoaded();

            TraitPropActionPoint trait = i.Value.GetObject().GetTraitPropActionPoint();
            if (trait != null && 
                (trait is TraitPropActionPointType))

            {
                foundCtrl.Add(i.Value);
            }
        }
        return foundCtrl;
    }

    public void HideAllFurniture()
    {
        foreach (KeyValuePair<InstanceID, FurnitureController> element in furnitures)
        {
            // Partitions are left untouched by both Hide and Show.
            if (element.Value.GetData().FurnitureRef.Type == FurnitureType.Partition)
            {
                continue;
            }

            element.Value.GetGameObject().SetActive(false);
        }
    }

    public void ShowAllFurniture()
    {
        foreach (KeyValuePair<InstanceID, FurnitureController> element in furnitures)
        {
            if(element.Value.GetData().FurnitureRef.Type == FurnitureType.Partition)
            {
                continue;
            }

            element.Value.GetGameObject().SetActive(true);
        }
    }

    private void OnResetWorldPosition()
    {
        foreach (KeyValuePair<InstanceID, FurnitureController> element in furnitures)
        {
            element.Value.ResetPhysics();
        }
    }

    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            switch ((E_WORLD_EVENT)msg.MsgType)
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    {
                        var args = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                        if (args == null)
                        {
                            break;
                        }
                        // Physics is reset only when the previous town equals the current town.
                        if (args.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
                        {
                            this.OnResetWorldPosition();
                        }
                    }
                    break;
            }
        }
        // Returns false in every case.
        return false;
    }
}
