/*
 * Spawns, tracks and removes wild fish flocks and their fish for the town scene. Every 10
 * real-time seconds, once the player is above level 6 and all assets are loaded, it tries to start
 * a river flock and a sea flock. A new flock appears only when every existing flock of that
 * habitat has passed half of its path. Fish controllers sit in a keyed list, and flocks reach them
 * through this manager by ID. Scene unloads clear everything or hide and show flocks.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

public class WildFishManager : ManagerBase<WildFishManager>, IUpdatable
{
    /// <summary>
    /// One counter numbers both flocks and fish, so no number repeats between them. IDs start at 1
    /// because of the pre-increment.
    /// </summary>
    private long fishID;

    private float lastCheckedAt = 0.0f;

    private KVList<InstanceID, WildFishController> fishes = new KVList<InstanceID, WildFishController> ();
    private List<WildFishFlockController> flocks = new List<WildFishFlockController> ();

    public WildFishManager ()
    {
    }

    long GenerateWildFishID ()
    {
        return ++fishID;
    }

    /// <summary>
    /// Leaving town releases every fish object; flocks are simply dropped because their fish are
    /// already released here.
    /// </summary>
    public override void UnloadTown ()
    {
        ClearAll ();
    }

    /// <summary>
    /// Hiding on outdoor unload and showing again on indoor unload keeps flock state and fish
    /// positions instead of rebuilding them.
    /// </summary>
    public override void UnloadOutdoor ()
    {
        for (int i = 0; i < flocks.Count; i++) {
            flocks [i].Deactivate ();
        }
    }

    public override void UnloadIndoor ()
    {
        for (int i = 0; i < flocks.Count; i++) {
            flocks [i].Activate ();
        }
    }

    public WildFishFlockController CreateWildFishFlockController (FishHabitat habitat)
    {
        // The flock's ID is taken before MakeFlock, so its fish get the following numbers.
        var controller = new WildFishFlockController (GenerateWildFishID (), habitat);
        controller.MakeFlock ();
        flocks.Add (controller);
        return controller;

    }

    public WildFishController CreateWildFishController (long flockID, Fish fishRef, bool leader, BaseSpline.SplineIterator pathIterator, Vector3 positionOffset)
    {
        var controller = new WildFishController (GenerateWildFishID (), flockID, fishRef, leader, pathIterator, positionOffset);
        fishes.Add (controller.ID, controller);
        return controller;
    }

    /// <summary>
    /// An ID that is not a registered fish is treated as a flock ID: that flock's fish are
    /// destroyed first, then the flock is removed from the list.
    /// </summary>
    public void DestroyController (InstanceID instanceId)
    {
        var controller = FindController (instanceId);
        if (controller != null) {
            controller.Release ();
            fishes.Remove (instanceId);
        } else {
            flocks.ForEach ((obj) => {
                if (obj.ID == instanceId) {
                    obj.DestroyFishes ();
                }
            });
            flocks.RemoveAll ((obj) => obj.ID == instanceId);
        }
    }

    void ClearAll ()
    {
        flocks.Clear ();

        for (int i = 0; i < fishes.Count; i++) {
            fishes [i].Value.Release ();
        }
        fishes.Clear ();
    }

    public void Update ()
    {
        if (!GameManager.IsTownActive ()) {
            return;
        }

        // Measured with realtimeSinceStartup, so the 10-second interval ignores time scaling and
        // pauses.
        if ((Time.realtimeSinceStartup - lastCheckedAt) < 10.0f) {
            return;
        }

        lastCheckedAt = Time.realtimeSinceStartup;

        if ((GameManager.Account.Level > 6) && ResourceHelper.IsFullAssetsLoaded ()) {
            TryGenerateFishFlock (FishHabitat.River);
            TryGenerateFishFlock (FishHabitat.Sea);
        }
    }

    /// <summary>
    /// Returns early if any flock of this habitat is under 50% of its path. For example, a river
    /// flock at 0.3 blocks a new river flock, while flocks at 0.6 and 0.8 allow one. With no flock
    /// of the habitat, one is always created.
    /// </summary>
    void TryGenerateFishFlock (FishHabitat habitat)
    {
        for (int i = 0; i < flocks.Count; i++) {
            var flock = flocks [i];

            if (flock.Habitat != habitat) {
                continue;
            }
            if (flock.PathIterator.GetOffsetPercent () < 0.5f) {
                return;
            }
        }

        CreateWildFishFlockController (habitat);
    }

    public WildFishController FindController (InstanceID instanceID)
    {
        WildFishController controller = null;
        if (fishes.TryGetValue (instanceID, out controller)) {
            return controller;
        }
        return null;
    }

    public WildFishController FindController (long fishID)
    {
        WildFishController controller = null;
        // The bare number is wrapped as a wild-fish InstanceID, so a flock number never matches
        // here.
        if (fishes.TryGetValue (new InstanceID (IdentifierType.WildFish, fishID), out controller)) {
            return controller;
        }
        return null;
    }

    public WildFishController FindNearWildFish (GameObject corkObject, float range)
    {
        return fishes [0].Value;
    }

    /// <summary>
    /// Every flock checks the spot itself; only those within 10 units of it scatter.
    /// </summary>
    public void Dismiss (Vector3 spot)
    {
        for (int i = 0; i < flocks.Count; i++) {
            flocks [i].DismissFlock (spot);
        }
    }

    public void ApplyQualitySetting ()
    {
        for (int i = 0; i < fishes.Count; i++) {
            fishes [i].Value.ApplyQualitySetting ();
        }
    }
}
