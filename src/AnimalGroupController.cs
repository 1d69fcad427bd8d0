/*
 * Holds two things for the animal system: a rotation of site slot IDs that hands each animal a
 * habitat, and a waiting list of animal data that is turned into live controllers on a timer. Open
 * slots stay in siteIDs until one fits the resident's level, and then it moves to usedSiteIDs.
 * Once no open slot fits, used slots are reused in turn. Opening a site drops its slot and
 * respawns the animals that lived there through the waiting list, which Update drains every three
 * seconds while the UI is in its normal state.
 */
using AnimalData = QuavaRix.AnimalData;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;


public class AnimalGroupController : ObjectController
{
    /// <summary>
    /// Slots not yet handed out, in the order set by InitializeSiteSlots, minus any removed later.
    /// </summary>
    private Queue<int> siteIDs = new Queue<int>();
    private Queue<int> usedSiteIDs = new Queue<int>();
    /// <summary>
    /// Animals waiting to be spawned, keyed by the InstanceID given to Add; a second Add with the
    /// same key replaces the data.
    /// </summary>
    private Dictionary<InstanceID, AnimalData> delayedAnimals = new Dictionary<InstanceID, AnimalData>();
    /// <summary>
    /// Scratch list for Update, because the dictionary cannot be changed while its values are being
    /// enumerated.
    /// </summary>
    private List<InstanceID> delList = new List<InstanceID>();
    private const float UpdateInterval= 3.0f;
    private float updateDelta;

    public AnimalGroupController()
    {
    }

    #region Site slots
    public void InitializeSiteSlots(List<int> siteIDs)
    {
        usedSiteIDs.Clear();

        // Reorders a copy, so the caller's list is left as it was.
        List<int> mixedSiteIDs = new List<int>(siteIDs);
        mixedSiteIDs.Shuffle();

        this.siteIDs.Clear();
        for (int i = 0; i < mixedSiteIDs.Count; ++i)
            this.siteIDs.Enqueue(mixedSiteIDs[i]);
    }

    private void RemoveSiteSlot(int siteID)
    {
        bool removed = false;
        List<int> rebuilding = new List<int>(Mathf.Max(siteIDs.Count, usedSiteIDs.Count));
        rebuilding.AddRange(siteIDs);
        // List.Remove drops only the first match and keeps the rest in order; the open queue is
        // rebuilt from the list either way.
        removed = rebuilding.Remove(siteID);

        siteIDs.Clear();
        rebuilding.ForEach((id) =>
        {
            siteIDs.Enqueue(id);
        });

        // The used queue is searched only when the slot was not among the open ones.
        if (!removed)
        {
            rebuilding.Clear();
            rebuilding.AddRange(usedSiteIDs);
            rebuilding.Remove(siteID);

            usedSiteIDs.Clear();
            rebuilding.ForEach((id) =>
            {
                usedSiteIDs.Enqueue(id);
            });
        }
    }

    public InstanceID GetNextSiteID()
    {
        int level = ManagerBase<DataManager>.Instance.GetResident().Level;

        if (siteIDs.Count > 0)
        {
            bool found = false;
            int id = 0;
            int count = siteIDs.Count;
            // Each call looks at no more than the queue's starting Count entries and sends sites
            // whose level limit is too high back to the tail. Example with open queue [A lev 5, B
            // lev 1] and level 3: A is requeued, B matches and moves to the used queue, leaving
            // [A].
            do
            {
                id = siteIDs.Dequeue();
                // The ids are the sites' field slots; a slot's Site row is its ReferenceID, as SiteData reads it.
                Site site = BlueprintStorage.Instance.Tables.Site[BlueprintStorage.Instance.Tables.FieldSlot[id].ReferenceID];
                if (site.LevLimit <= level)
                {
                    found = true;
                    break;
                }

                siteIDs.Enqueue(id);
                --count;
            } while (count > 0);

            if (found)
            {
                usedSiteIDs.Enqueue(id);
                return new InstanceID(IdentifierType.Site, id);
            }
        }

        // When no open site fits the level, used sites are handed out again in turn, each going
        // back to the tail of the used queue. With both queues empty, the result is InvalidID.
        if (usedSiteIDs.Count > 0)
        {
            int usedID = usedSiteIDs.Dequeue();
            usedSiteIDs.Enqueue(usedID);
            return new InstanceID(IdentifierType.Site, usedID);
        }

        return InstanceID.InvalidID;
    }

    public void SetSiteOpened(InstanceID siteID)
    {
        // The opened slot leaves both queues first, so GetNextSiteID below cannot hand it back.
        RemoveSiteSlot((int)siteID.id);

        foreach (var iter in ManagerBase<DataManager>.Instance.Animals)
        {
            // Change site where animal habitat.
            if (iter.Value.HabitatID.id == siteID.id)
            {
                // Can be InvalidID when both queues are empty.
                InstanceID nextSiteID = GetNextSiteID();
                iter.Value.HabitatID = nextSiteID;

				// Re-spawn
                ManagerBase<AnimalManager>.Instance.DestroyController(iter.Value.InstanceID);
                // DestroyController also drops the ID from the waiting list, so this Add queues
                // the animal again and it reappears at its new site on a later Update pass.
                this.Add(iter.Value.InstanceID, iter.Value);
            }
        }
    }

    public void KickSuccess(InstanceID siteID, InstanceID animalID)
    {
        foreach (var iter in ManagerBase<DataManager>.Instance.Animals)
        {
            AnimalController ctrl = ManagerBase<AnimalManager>.Instance.FindController(iter.Value.InstanceID);
            if (ctrl != null)
            {
                // The named animal gets the kick success state only if it lives at siteID; every
                // other live animal at that site disappears.
                if (iter.Value.InstanceID == animalID)
                {
                    if (ctrl.GetData().HabitatID.id == siteID.id)
                        ctrl.KickSuccess();
                }
                else if (ctrl.GetData().HabitatID.id == siteID.id)
                    ctrl.Disappear();
            }
        }
    }
    #endregion
    
    public void Clear()
    {
        delList.Clear();
        delayedAnimals.Clear();       
    }

    public void Add(InstanceID instanceId, AnimalData data)
    {
        delayedAnimals[instanceId] = data;
    }

    public void Remove(InstanceID instanceId)
    {
        delayedAnimals.Remove(instanceId);
    }

    public void Update()
    {
        updateDelta += RealTime.deltaTime;

        // Time keeps adding up while the UI is not Normal, so the batch runs on the first call
        // after the state returns to Normal. Example: frames of 1.0, 1.2 and 0.9 seconds reach 3.1
        // and trigger a pass.
        if(updateDelta < UpdateInterval)         
            return;

        UIState state = ManagerBase<UIManager>.Instance.GetCurrentState();
        if(state != UIState.Normal)
            return;

        foreach (var iter in delayedAnimals.Values)
        {
            // Unexposed site.
            if(iter.State == AnimalData.AnimalState.NotYet)
                continue;
 
            // Animals in the NotYet state stay queued for later passes.
            ManagerBase<AnimalManager>.Instance.CreateController(iter);
            // Removal uses the data's own InstanceID, not the key that was given to Add.
            delList.Add(iter.InstanceID);
        }

        for (int i = 0; i < delList.Count; ++i)
            delayedAnimals.Remove(delList[i]);

        delList.Clear();

        updateDelta = 0.0f;        
    }
}
