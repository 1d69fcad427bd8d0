/*
 * Keeps the FactoryController objects for the current town, keyed by factory id, and forwards
 * scene-wide changes to them. It listens to world events: SCENE_PREPARING, when the town being
 * left is the current one, resets each controller's physics, and PLAYER_LEVEL_UP resets each
 * controller's product state. UnloadTown despawns and drops every controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactoryManager : ManagerBase<FactoryManager>, 
	EventListener
{
	private KVList<long, FactoryController> factories;

	public FactoryManager()
	{
	}
	
	public override void Awake()
	{
		factories = new KVList<long, FactoryController>();
		
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}
	
	public override void UnloadTown()
	{
		ClearAll();
	}

	public FactoryController CreateController(FactoryData lData)
	{
		// A controller held under id 0 is reused: it takes the new id, data and grid position and
		// is moved to the FactoryID key. Otherwise a new controller is added under FactoryID.
		FactoryController ctrl = FindController(0L);
		if (ctrl == null)
		{
			ctrl = new FactoryController(lData);

			factories.Add(lData.FactoryID, ctrl);
		}
		else
		{
			ctrl.SetInstanceID(lData.FactoryID);
			ctrl.SetFactoryData(lData);
			ctrl.Relocate(lData.GridPos);

			factories.Remove(0L);
			factories.Add(lData.FactoryID, ctrl);
		}

		return ctrl;
	}
	
	public void DestroyController(long id)
	{
		FactoryController ctrl = FindController(id);
		if (ctrl != null)
		{
			// Despawned before removal, so its scene objects are released while the controller is
			// still reachable.
			ctrl.Despawn();
			factories.Remove(id);
		}
	}
	
	private void ClearAll()
	{
		for (int i = 0; i < factories.Count; i++)
		{
			factories[i].Value.Despawn();
		}
		factories.Clear();
	}
	
	public FactoryController FindController(long id)
	{
		FactoryController ctrl = null;
		if (factories.TryGetValue(id, out ctrl))
			return ctrl;
		return null;
	}

	public FactoryController FindControllerByRefID(int factoryRefID)
	{
		// Returns the first controller whose data has this reference id, or null when none
		// matches.
		foreach (KeyValuePair<long, FactoryController> pair in factories)
		{
			if (pair.Value.GetData().FactoryRef.ID == factoryRefID)
				return pair.Value;
		}
		return null;
	}

	private void OnResetWorldPosition()
	{
		for (int i = 0; i < factories.Count; i++)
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
				OutdoorSceneChangedEventArgs param = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
				if (param != null && param.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
				{
					OnResetWorldPosition();
				}
				break;
			case E_WORLD_EVENT.PLAYER_LEVEL_UP:
				foreach (KeyValuePair<long, FactoryController> pair in factories)
				{
					pair.Value.ResetProductState();
				}
				break;
			}
		}
		
		// Always returns false, for each event type.
		return false;
	}

	public void ApplyLuminance(float pointLightValue, float glowValue)
	{
		for (int i = 0; i < factories.Count; i++)
		{
			factories[i].Value.ApplyLuminance(pointLightValue, glowValue);
		}
	}
}
