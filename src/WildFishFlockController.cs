/*
 * Builds and steers one wild fish flock. MakeFlock picks a species for the habitat and a spline
 * path from the ground. It then asks the manager to create 3 to 5 fish that share a single path
 * iterator, with the first fish marked as leader. The flock stores only fish IDs and resolves each
 * through the WildFishManager whenever it dismisses, hides, shows or destroys its fish.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

public class WildFishFlockController : ObjectController
{
    private FishHabitat habitat;
    /// <summary>
    /// A single iterator is given to every fish in the flock; only the leader advances it, and the
    /// manager reads its progress to decide when to spawn.
    /// </summary>
    private BaseSpline.SplineIterator pathIterator;

    private List<InstanceID> fishes = new List<InstanceID> ();

    public WildFishFlockController (long flockID, FishHabitat habitat)
    {
        instanceID = new InstanceID (IdentifierType.WildFishFlock, flockID);
        this.habitat = habitat;
    }

    public FishHabitat Habitat {
        get { return habitat; } 
    }

    public BaseSpline.SplineIterator PathIterator {
        get { return pathIterator; }
    }

    public void MakeFlock ()
    {
        var selectableFishes = GetFishSpecies ();
        // After shuffling, only element 0 is used, so every fish in a flock is the same randomly
        // chosen species of the habitat.
        selectableFishes.Shuffle ();

        // Any habitat other than River uses the sea paths.
        if (habitat == FishHabitat.River) {
            var river = GameManager.Scene.Ground.GetComponent<Ground> ();
            var i = UnityEngine.Random.Range (0, river.riverPath.Length);

            // Even path indices run forward and odd ones in reverse. For example, with 4 paths,
            // drawing 3 gives path 3 traversed backwards.
            if (i % 2 == 0) {
                pathIterator = river.riverPath [i].Spline.GetIterator ();
            } else {
                pathIterator = river.riverPath [i].Spline.GetReverseIterator ();
            }
        } else { // FishHabitat.Sea
            var sea = GameManager.Scene.Ground.GetComponent<Ground> ();
            var i = UnityEngine.Random.Range (0, sea.seaPath.Length);

            if (i % 2 == 0) {
                pathIterator = sea.seaPath [i].Spline.GetIterator ();
            } else {
                pathIterator = sea.seaPath [i].Spline.GetReverseIterator ();
            }
        }

        // Spline positions are then taken relative to the ground's "offset" child.
        pathIterator.SetTransform (GameManager.Scene.Ground.transform.Find ("offset"));

        // The integer Range excludes its upper bound, so a flock has 3, 4 or 5 fish.
        var count = UnityEngine.Random.Range (3, 6);

        // With no species for the habitat, the path is still chosen but the flock stays empty.
        if (selectableFishes.Count > 0) {
            for (int i = 0; i < count; i++) {
                // Each fish gets its own random offset of up to 1.2 units in x and z, so the group
                // spreads around the shared path point.
                var positionOffset = GameManager.Scene.Ground.transform.position +
                    new Vector3 (UnityEngine.Random.Range (-1.2f, 1.2f), 0.0f, UnityEngine.Random.Range (-1.2f, 1.2f));
                var controller = ManagerBase<WildFishManager>.Instance.CreateWildFishController (ID.id, selectableFishes [0], i == 0, pathIterator, positionOffset);
                fishes.Add (controller.ID);
            }
        }
    }

    private List<Fish> GetFishSpecies ()
    {
        var list = new List<Fish> ();
        foreach (var entry in BlueprintStorage.Instance.Tables.Fish.Records) {
            if (entry.Value.Habitat == this.habitat) {
                list.Add (entry.Value);
            }
        }
        return list;
    }

    public void DismissFlock (Vector3 spot)
    {
        // The path position is made world-space by adding the ground position before measuring the
        // distance.
        var position = pathIterator.GetPosition () + GameManager.Scene.Ground.transform.position;
        // Only flocks whose current path point is within 10 units of the spot scatter; the false
        // flag makes fish dive backwards instead of forward.
        if (Vector3.Distance (spot, position) < 10.0f) {
            for (int i = 0; i < fishes.Count; ++i) {
                var controller = ManagerBase<WildFishManager>.Instance.FindController (fishes [i]);
                if (controller != null && controller.gameObject != null) {
                    controller.gameObject.GetComponent<WildFishObject> ().ChangeState (new WildFishStateDisappear (false));
                }
            }
        }
    }

    public void DestroyFishes ()
    {
        for (int i = 0; i < fishes.Count; ++i) {
            // Each fish goes through the manager, so its controller is released and unregistered
            // there, not only dropped from this list.
            ManagerBase<WildFishManager>.Instance.DestroyController (fishes [i]);
        }
        fishes.Clear ();
    }

    public void Activate ()
    {
        for (int i = 0; i < fishes.Count; ++i) {
            var controller = ManagerBase<WildFishManager>.Instance.FindController (fishes [i]);
            // A listed fish may already be gone; such fish are skipped, as in Deactivate.
            if (controller != null && controller.gameObject != null) {
                controller.gameObject.SetActive (true);
            }
        }
    }

    public void Deactivate ()
    {
        // This only hides the objects; the IDs stay listed so Activate can show the same fish
        // again.
        for (int i = 0; i < fishes.Count; ++i) {
            var controller = ManagerBase<WildFishManager>.Instance.FindController (fishes [i]);
            if (controller != null && controller.gameObject != null) {
                controller.gameObject.SetActive (false);
            }
        }
    }

    public void ApplyQualitySetting ()
    {
    }
}
