/*
 * Keeps a registry of a town's fish controllers and creates, finds and releases them. Every
 * controller gets its ID from one shared counter. Plain and pond fish are kept in two separate
 * lists keyed by InstanceID, and the ID's type tag (Fish or PondFish) picks the list on lookup and
 * destroy. Flock controllers draw IDs from the same counter but are not stored, so
 * DestroyController, ClearAll and ApplyQualitySetting do not reach them. Unloading a town releases
 * and forgets every stored controller.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

public class FishManager : ManagerBase<FishManager>
{
	public FishManager()
	{

	}

	/// <summary>
	/// Shared by all three factory methods and not reset by ClearAll, so IDs stay distinct across
	/// kinds and across town unloads within one manager.
	/// </summary>
	private long fishID;
	private KVList<InstanceID, FishController> fishes = new KVList<InstanceID, FishController>();
	private KVList<InstanceID, PondFishController> pondFishes = new KVList<InstanceID, PondFishController>();

	private long GenerateFishID()
	{
		// Pre-increment, so the first ID handed out is 1, then 2, 3 and so on.
		return ++fishID;
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public FishFlockController CreateFishFlockController(Transform corkObject, int targetFishRefID, FishHabitat habitat)
	{
		var fishController = new FishFlockController(GenerateFishID(), corkObject, targetFishRefID, habitat);
		fishController.MakeFlock();
		return fishController;
	}

	// create fish controller and fish object
	public FishController CreateFishController(Fish fishRef, Transform corkObject)
	{
		var fishController = new FishController(GenerateFishID(), fishRef, corkObject);
		fishes.Add(fishController.ID, fishController);
		return fishController;
	}

	// create pond fish controller and pond fish object
	public PondFishController CreatePondFishController(Fish fishRef, Transform corkObject, Vector3 spawnPoint)
	{
		var fishController = new PondFishController(GenerateFishID(), fishRef, corkObject, spawnPoint);
		pondFishes.Add(fishController.ID, fishController);
		return fishController;
	}

	/// <summary>
	/// Dispatches on the ID's type tag. Any other type, or an ID that is not registered, does
	/// nothing. The controller is released before its entry is removed.
	/// </summary>
	public void DestroyController(InstanceID instanceId)
	{
		// FISH
		if (instanceId.idType == IdentifierType.Fish)
		{
			var controller = FindFishController(instanceId);
			if (controller != null)
			{
				controller.Release();
				fishes.Remove(instanceId);
			}
			return;
		}
		else if (instanceId.idType == IdentifierType.PondFish)
		{
			var controller = FindPondFishController(instanceId);
			if (controller != null)
			{
				controller.Release();
				pondFishes.Remove(instanceId);
			}
			return;
		}
	}

	private void ClearAll()
	{
		// Releases every controller in each list first, then empties that list in one step.
		for (var i = 0; i < fishes.Count; ++i)
		{
			fishes[i].Value.Release();
		}
		fishes.Clear();

		for (var i = 0; i < pondFishes.Count; ++i)
		{
			pondFishes[i].Value.Release();
		}
		pondFishes.Clear();
	}

	public FishController FindFishController(InstanceID instanceID)
	{
		FishController controller = null;
		if (fishes.TryGetValue(instanceID, out controller))
		{
			return controller;
		}
		return null;
	}

	public FishController FindFishController(long fishID)
	{
		FishController controller = null;
		// Builds a Fish-tagged key, so a pond fish with the same number does not match here.
		if (fishes.TryGetValue(new InstanceID(IdentifierType.Fish, fishID), out controller))
		{
			return controller;
		}
		return null;
	}

	public PondFishController FindPondFishController(InstanceID instanceID)
	{
		PondFishController controller = null;
		if (pondFishes.TryGetValue(instanceID, out controller))
		{
			return controller;
		}
		return null;
	}

	public PondFishController FindPondFishController(long fishID)
	{
		PondFishController controller = null;
		if (pondFishes.TryGetValue(new InstanceID(IdentifierType.PondFish, fishID), out controller))
		{
			return controller;
		}
		return null;
	}

	public FishController FindNearFish(GameObject corkObject, float range)
	{
		return fishes[0].Value;
	}

	public void ApplyQualitySetting()
	{
		for (var i = 0; i < fishes.Count; ++i)
		{
			fishes[i].Value.ApplyQualitySetting();
		}
		for (var i = 0; i < pondFishes.Count; ++i)
		{
			pondFishes[i].Value.ApplyQualitySetting();
		}
	}
}
