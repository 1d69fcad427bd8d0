/*
 * Keeps a registry of interior controllers keyed by instance id. Each CreateController overload
 * builds the controller for one kind of interior data and registers it under the controller's own
 * ID. Removal despawns a controller before dropping its entry, and unloading either the town or
 * the indoor scene despawns and clears every controller. Lighting and colour changes are sent to
 * every registered controller in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteriorManager : ManagerBase<InteriorManager>
{
    /// <summary>
    /// Read by position in the loops below and by key in lookups and removals.
    /// </summary>
    KVList<InstanceID, InteriorController> interiors = new KVList<InstanceID, InteriorController>();

    public override void UnloadTown()
    {
        ClearAll();
    }

    public override void UnloadIndoor()
    {
        ClearAll();
    }

    public HouseInteriorController CreateController(HouseInteriorData lData)
    {
        // Registers the controller but does not call Spawn on it.
        HouseInteriorController controller = new HouseInteriorController(lData);
        interiors.Add(controller.ID, controller);
        return controller;
    }

    public ShopInteriorController CreateController(ShopInteriorData lData)
    {
        ShopInteriorController controller = new ShopInteriorController(lData);
        interiors.Add(controller.ID, controller);
        return controller;
    }

    public AquariumInteriorController CreateController(AquariumInteriorData lData)
    {
        AquariumInteriorController controller = new AquariumInteriorController(lData);
        interiors.Add(controller.ID, controller);
        return controller;
    }

    public BeautyShopInteriorController CreateController(BeautyShopInteriorData lData)
    {
		BeautyShopInteriorController controller = new BeautyShopInteriorController(lData);
        interiors.Add(controller.ID, controller);
        return controller;
    }

    /// <summary>
    /// An id with no registered controller is ignored; otherwise the controller is despawned first,
    /// so its object is freed before the entry is dropped.
    /// </summary>
    public void DestroyController(InstanceID instanceId)
    {
        InteriorController interior = FindController(instanceId);
        if (interior != null)
        {
            interior.Despawn();
            interiors.Remove(instanceId);
        }
    }

    /// <summary>
    /// Despawn runs on every entry before Clear drops all keys at once.
    /// </summary>
    void ClearAll()
    {
        for (int i = 0; i < interiors.Count; i++)
        {
            interiors[i].Value.Despawn();
        }
        interiors.Clear();
    }

    /// <summary>
    /// Only the controller registered under instanceId is despawned and removed. Keys are
    /// gathered first so the list is not changed during the loop.
    /// </summary>
    public void Remove(InstanceID instanceId)
    {
        InteriorController target = FindController(instanceId);
        List<InstanceID> keys = new List<InstanceID>();
        for (int i = 0; i < interiors.Count; i++)
        {
            var kv = interiors[i];
            // Compares each entry by reference against the controller found for the id; when none
            // is registered, target is null and every entry is skipped.
            if (target == null || kv.Value != target)
            {
                continue;
            }
            kv.Value.Despawn();
            keys.Add(kv.Key);
        }
        for (int i = 0; i < keys.Count; i++)
        {
            interiors.Remove(keys[i]);
        }
    }

    public InteriorController FindController(InstanceID instanceId)
    {
        InteriorController controller = null;
        if (interiors.TryGetValue(instanceId, out controller))
        {
            return controller;
        }
        return null;
    }

    /// <summary>
    /// Returns the first controller in list order whose type is T or derives from it, or null when
    /// none matches, since T is constrained to a class.
    /// </summary>
    public T FindController<T>() where T : InteriorController
    { 
        foreach (var kv in interiors)
        {
            T controller = kv.Value as T;
            if (controller != null)
            {
                return controller;
            }
        }
        return default(T);
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        for (int i = 0; i < interiors.Count; i++)
        {
            interiors[i].Value.ApplyLuminance(pointLightValue, glowValue);
        }
    }

    public void ApplyYardDiffuseColor(Color diffuseColor)
    {
        for (int i = 0; i < interiors.Count; i++)
        {
            interiors[i].Value.ApplyYardDiffuseColor(diffuseColor);
        }
    }
}
