/*
 * Keeps the facility controllers for the loaded town, keyed by facility ID. A controller stored
 * under key 0 is a placeholder: CreateController gives it the real data and moves it to the real
 * key instead of building a new one. Controllers are despawned on removal or town unload, and
 * their physics is reset when a scene change starts from the current town.
 */
using UnityEngine;

public class FacilityManager : ManagerBase<FacilityManager>, EventListener
{
	private KVList<long, FacilityController> factories;

	public override void Awake()
	{
		factories = new KVList<long, FacilityController>();
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public FacilityController CreateController(FacilityData lData)
	{      
		// Key 0 holds a placeholder controller, if one exists, to be reused for this facility.
		FacilityController facility = FindController(0);     

		if (facility == null)
		{
			facility = new FacilityController(lData);
			factories.Add(lData.FacilityID, facility);
		}
		else
		{
			facility.SetInstanceID(lData.FacilityID);
            facility.SetFacilityData(lData);
            facility.Relocate(lData.GridPos);

			// Rekeys the placeholder so lookups by the real facility ID find it.
			factories.Remove(0);

			factories.Add(lData.FacilityID, facility);
		}            

		return facility;
	}

	public void DestroyController(long id)
	{
		FacilityController factory = FindController(id);

		if (factory != null)
		{
			factory.Despawn();
			factories.Remove(id);
		}
	}

	private void ClearAll()
	{
		for (int i = 0; i < factories.Count; ++i)
		{
			factories[i].Value.Despawn();
		}

		factories.Clear();
	}

	public FacilityController FindController(long id)
	{
		FacilityController facility = null;
		if (factories.TryGetValue(id, out facility)) return facility;

		return null;
	}

	/// <summary>
	/// Linear search that returns the first controller with that reference ID, or null.
	/// </summary>
	public FacilityController FindControllerByRefID(int facilityRefID)
	{
		foreach (var iter in factories)
		{
			if (iter.Value.GetData().FacilityRef.ID == facilityRefID)
			{
				return iter.Value;
			}
		}

		return null;
	}

    private void OnResetWorldPosition()
    {
        for (int i = 0; i < factories.Count; ++i)
        {
            factories[i].Value.ResetPhysics();
        }
    }

	public bool OnMessage(EventBase msg)
	{
        if (msg is WorldEvent)
        {
            switch ((E_WORLD_EVENT)msg.MsgType)
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    OutdoorSceneChangedEventArgs evtArgs = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                    if (evtArgs != null)
                    {
                        // Positions are only reset when the town being left is the town currently
                        // loaded.
                        if (evtArgs.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
                        {
                            OnResetWorldPosition();
                        }
                    }
                    break;
            }
        }

		// Always false, for every message, including the handled ones.
		return false;
	}
	public void ApplyLuminance(float pointLightValue, float glowValue)
	{
		for (int i = 0; i < factories.Count; i ++)
		{
			factories[i].Value.ApplyLuminance(pointLightValue, glowValue);
		}
	}
}
