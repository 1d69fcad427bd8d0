using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the fish swimming in the aquarium interior, keyed by their AquaFish instance id, and
/// releases them all when the interior or the town unloads.
/// </summary>
public class AquaFishManager : ManagerBase<AquaFishManager>
{
    private class AquaFish
    {
        public int refID;
        public GameObject gameObject;
    }

    private readonly Dictionary<InstanceID, AquaFish> fishes = new Dictionary<InstanceID, AquaFish>();

    /// <summary>
    /// Puts the fish in its tank: the fish model under the tank's water volume, at a random point
    /// inside it. A fish already in a tank is moved to the new one.
    /// </summary>
    public void CreateAquaFishController(QuavaRix.Fish fish, BoxCollider water)
    {
        InstanceID id = new InstanceID(IdentifierType.AquaFish, fish.FishNo);
        DestroyController(id);

        GameObject go = ResourceHelper.CreateFish(0, fish.FishRef, "+Fish", water.transform);
        if (go == null)
        {
            return;
        }

        Bounds bounds = water.bounds;
        go.transform.position = new Vector3(
            Random.Range(bounds.min.x, bounds.max.x),
            Random.Range(bounds.min.y, bounds.max.y),
            Random.Range(bounds.min.z, bounds.max.z));

        fishes[id] = new AquaFish { refID = fish.FishRef, gameObject = go };
    }

    /// <summary>
    /// Takes the fish out of its tank; an id with no fish does nothing.
    /// </summary>
    public void DestroyController(InstanceID instanceID)
    {
        AquaFish fish;
        if (fishes.TryGetValue(instanceID, out fish))
        {
            ResourceHelper.DestroyFish(fish.refID, fish.gameObject);
            fishes.Remove(instanceID);
        }
    }

    public override void UnloadIndoor()
    {
        ClearAll();
    }

    public override void UnloadTown()
    {
        ClearAll();
    }

    private void ClearAll()
    {
        foreach (AquaFish fish in fishes.Values)
        {
            ResourceHelper.DestroyFish(fish.refID, fish.gameObject);
        }
        fishes.Clear();
    }
}
