/*
 * Keeps every RanchController of the loaded town in a list keyed by ranch id and finds them by id,
 * by livestock membership, by predicate or by placement area. An entry keyed 0 acts as a reusable
 * slot: CreateController takes it over, gives it the real id, data and position, and re-keys it.
 * Destroying or clearing despawns controllers before removing them, and unloading a town clears
 * them all. As a world event listener, it resets every ranch's physics when a scene is being
 * prepared after leaving the current town.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using QuavaRix;

public class RanchManager : ManagerBase<RanchManager>, EventListener
{
    /// <summary>
    /// Ranch id to controller; read both by key and by index.
    /// </summary>
    private KVList<long, RanchController> ranches;

    public override void Awake()
    {
        ranches = new KVList<long, RanchController>();
        // Registers for world events at startup; OnMessage handles them.
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    public override void UnloadTown()
    {
        ClearAll();
    }

    public RanchController CreateController(RanchData lData)
    {
        // An existing id-0 entry is reused rather than a new controller being built.
        RanchController rCtrl = FindController(0);
        if (rCtrl == null)
        {
            rCtrl = new RanchController(lData);
            ranches.Add(lData.RanchID, rCtrl);
        }
        else
        {
            rCtrl.SetInstanceID(lData.RanchID);
            rCtrl.SetData(lData);
            // The reused controller's id, data and grid position are updated before it is moved
            // from key 0 to the real id.
            rCtrl.Relocate(lData.GridPos);
            ranches.Remove(0);
            ranches.Add(lData.RanchID, rCtrl);
        }

        return rCtrl;
    }

    public void DestroyController(long id)
    {
        RanchController rCtrl = FindController(id);
        if (rCtrl != null)
        {
            // Despawned before removal, so scene objects don't outlive their entry.
            rCtrl.Despawn();
            ranches.Remove(id);
        }
    }

    private void ClearAll()
    {
        // Despawns each controller, then empties the list.
        for (int i = 0; i < ranches.Count; i++) ranches[i].Value.Despawn();
        ranches.Clear();
    }

    public RanchController FindController(long id)
    {
        RanchController ctrl = null;
        if (ranches.TryGetValue(id, out ctrl))
        {
            return ctrl;
        }
        return null;
    }

    /// <summary>
    /// Find Ranch Controller based on Instance ID
    /// </summary>
    /// <param name="instanceID"></param>
    /// <returns></returns>
    public RanchController FindController(InstanceID instanceID)
    {
        // A Ranch id is looked up directly. A Livestock id scans the ranches for the first whose
        // data holds it. Any other type returns null.
        if (instanceID.idType == IdentifierType.Ranch)
        {
            // directly search Ranch ID then return the ranch
            return FindController(instanceID.id);
        }
        else if (instanceID.idType == IdentifierType.Livestock)
        {
            // if id is livestock then find ranch with contains the Livestock ID
            for (int i = 0; i < ranches.Count; i++)
            {
                var ranch = ranches[i];
                // The livestock id is cast to short for HasLivestock.
                if (ranch.Value.GetData().HasLivestock((short)instanceID.id))
                {
                    return ranch.Value;
                }
            }
        }

        return null;
    }

    public RanchController FindController(Func<RanchController, bool> cond)
    {
        foreach (KeyValuePair<long, RanchController> kvp in ranches)
        {
            // Returns the first controller the predicate accepts, in list order.
            if (cond(kvp.Value)) return kvp.Value;
        }

        return null;
    }

    /// <summary>
    /// Find ranch id at who's in input gridrect and input type
    /// </summary>
    /// <returns></returns>
    public long IsInRectRanchId(GridRect placeArea, RanchType type)
    {
        foreach (KeyValuePair<long, RanchController> kvp in ranches)
        {
            RanchData data = kvp.Value.GetData();
            // Ranches of other types are skipped.
            if (data.RanchRef.Type != type) continue;

            GridRect ranchRec = MathFunctions.GetGridRectBySize(data.GridPos.gridX, data.GridPos.gridY, data.Direction, data.RanchRef.Area, data.RanchRef.PivotOffset);
            // Counts only ranches whose scene object is loaded; returns the first match, or 0 if
            // none.
            if (kvp.Value.GetGameObject() != null && ranchRec.IsInRect(placeArea))
            {
                return data.RanchID;
            }
        }

        return 0;
    }

    private void OnResetWorldPosition()
    {
        for (int i = 0; i < ranches.Count; i++)
            ranches[i].Value.ResetPhysics();
    }

    // Event Response
    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {

            switch ((E_WORLD_EVENT)msg.MsgType)
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    OutdoorSceneChangedEventArgs e = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                    // Resets positions only when the scene being left belonged to the current
                    // town.
                    if (e != null && e.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
                    {
                        OnResetWorldPosition();
                    }
                    break;
            }
        }
        // Returns false in every case.
        return false;
    }

    public void EnsureModelLoaded()
    {
        for (int i = 0; i < ranches.Count; i++)
        {
            // Forwards to each controller, which skips ranches without a finished object.
            ranches[i].Value.EnsureModelLoaded();
        }
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        for (int i = 0; i < ranches.Count; i++)
        {
            ranches[i].Value.ApplyLuminance(pointLightValue, glowValue);
        }
    }
}
