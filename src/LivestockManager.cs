/*
 * Holds every livestock controller of the loaded town in one list in creation order. Lookups
 * search the list linearly and return the first match, either by ranch and animal number or by a
 * caller's condition. A world event for the current town resets every controller's physics.
 * Unloading the town despawns all controllers and empties the list.
 */
using System.Collections.Generic;

public class LivestockManager : ManagerBase<LivestockManager>, EventListener
{
	private List<LivestockController> livestocks;

	public override void Awake()
	{
		livestocks = new List<LivestockController>();
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public LivestockController CreateController(IdentifierType type, LivestockData lData)
	{
		LivestockController livestockController = null;
		// Only the Livestock type makes a controller. Any other type returns null and adds nothing
		// to the list.
		if (type != IdentifierType.Livestock)
		{
		}
		else
		{
			livestockController = new LivestockController(lData);
		}
		if (livestockController != null)
		{
			livestocks.Add(livestockController);
		}
		return livestockController;
	}

	public void DestroyController(int ranchNo, short animalNo)
	{
		LivestockController livestockController = FindController(ranchNo, animalNo);
		if (livestockController != null)
		{
			// The controller is despawned before it is removed, so its scene object is freed even
			// though the list no longer holds it.
			livestockController.Despawn();
			livestocks.Remove(livestockController);
		}
	}

	private void ClearAll()
	{
		for (int i = 0; i < livestocks.Count; i++)
		{
			LivestockController livestockController = livestocks[i];
			livestockController.Despawn();
		}
		livestocks.Clear();
	}

	public LivestockController FindController(int ranchNo, short animalNo)
	{
		for (int i = 0; i < livestocks.Count; i++)
		{
			LivestockData data = livestocks[i].GetData();
			// A ranch number and animal number together pick out one animal. The same animal
			// number in another ranch does not match.
			if (data.RanchNo == ranchNo && data.AnimalNo == animalNo)
			{
				return livestocks[i];
			}
		}
		return null;
	}

	public LivestockController FindController(Core.Func<LivestockController, bool> cond)
	{
		foreach (LivestockController livestock in livestocks)
		{
			if (cond(livestock))
			{
				return livestock;
			}
		}
		return null;
	}

	public bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;
			// Only scene changes leaving the current town trigger a reset. The method returns
			// false, so other listeners still get the event.
			if (eventType == E_WORLD_EVENT.SCENE_PREPARING && msg.GetParam(0) is OutdoorSceneChangedEventArgs outdoorSceneChangedEventArgs && outdoorSceneChangedEventArgs.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
			{
				OnResetWorldPosition();
			}
		}
		return false;
	}

	private void OnResetWorldPosition()
	{
		for (int i = 0; i < livestocks.Count; i++)
		{
			LivestockController livestockController = livestocks[i];
			livestockController.ResetPhysics();
		}
	}

	public void ApplyQualitySetting()
	{
		for (int i = 0; i < livestocks.Count; i++)
		{
			LivestockController livestockController = livestocks[i];
			// Each controller rebuilds its shadow, and controllers with no loaded object skip
			// this.
			livestockController.ApplyQualitySetting();
		}
	}
}
