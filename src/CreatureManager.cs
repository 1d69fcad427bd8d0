/*
 * Owns every CreatureController in the town. CreateController gives each one a fresh creature-type
 * id and stores it keyed by its InstanceID. Lookups work by that key or by the raw number.
 * Destroying a controller or unloading the town releases the spawned objects before the
 * controllers are dropped.
 */
using UnityEngine;

public class CreatureManager : ManagerBase<CreatureManager>
{
    private long creatureID = 0;

    private KVList<InstanceID, CreatureController> creatures = new KVList<InstanceID, CreatureController>(); // All Ctrl's

	public override void UnloadTown()
	{
		ClearAll();
	}

    long GenerateID()
    {
        // Pre-increment makes the first id 1, and the counter is never reset, so ids are not
        // reused after an unload.
        return ++creatureID;
    }

    public CreatureController CreateController()
    {
        CreatureController ctrl = new CreatureController(GenerateID());
        creatures.Add(ctrl.ID, ctrl);
        return ctrl;
    }

    public void DestroyController(InstanceID instanceID)
    {
        CreatureController ctrl = FindController(instanceID);

        // An unknown id is ignored.
        if (ctrl != null)
        {
            ctrl.Release();
            creatures.Remove(instanceID);
        }
    }

    void ClearAll()
    {
        // Each controller releases its own object before the list is emptied.
        for (int i = 0; i < creatures.Count; i++)
            creatures[i].Value.Release();
        
        creatures.Clear();
    }

    public CreatureController FindController(InstanceID instanceID)
    {
        CreatureController ctrl = null;

        if (creatures.TryGetValue(instanceID, out ctrl))
            return ctrl; 

        return null;
    }

    public CreatureController FindController(long creatureID)
    {
        CreatureController ctrl = null;

        // Rebuilds the same creature-type key the constructor assigns, so a raw number finds its
        // controller.
        InstanceID instanceID = new InstanceID(IdentifierType.Creature, creatureID);

        if (creatures.TryGetValue(instanceID, out ctrl))
            return ctrl;

        return null;
    }

    public void ApplyQualitySetting()
    {
    }
}
