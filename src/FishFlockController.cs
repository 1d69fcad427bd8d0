using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// The fish that gather around a cast cork: the target fish (the species asked for, or a random
/// one of the habitat) and one or two others of the habitat. Dismissing the flock sends every fish
/// but the one kept away; they remove themselves once they have disappeared.
/// </summary>
public class FishFlockController : ObjectController
{
	private Transform corkObject;
	private int targetFishRefID;
	private FishHabitat habitat;

	private List<FishController> fishes = new List<FishController>();

	public FishFlockController(long flockID, Transform corkObject, int targetFishRefID, FishHabitat habitat)
	{
		instanceID = new InstanceID(IdentifierType.FishFlock, flockID);
		this.corkObject = corkObject;
		this.targetFishRefID = targetFishRefID;
		this.habitat = habitat;
	}

	/// <summary>
	/// Spawns the target fish first, then one or two more. A habitat without any species (and no
	/// target asked for) gives an empty flock.
	/// </summary>
	public void MakeFlock()
	{
		var species = new List<Fish>();
		foreach (var entry in BlueprintStorage.Instance.Tables.Fish.Records)
		{
			if (entry.Value.Habitat == habitat)
			{
				species.Add(entry.Value);
			}
		}

		Fish target = targetFishRefID != 0 ? BlueprintStorage.Instance.Tables.Fish[targetFishRefID] : null;
		if (target == null && species.Count > 0)
		{
			target = species[Random.Range(0, species.Count)];
		}
		if (target == null)
		{
			return;
		}

		fishes.Add(ManagerBase<FishManager>.Instance.CreateFishController(target, corkObject));
		// The upper bound is excluded for integers, so one or two more fish join.
		int others = species.Count > 0 ? Random.Range(1, 3) : 0;
		for (int i = 0; i < others; i++)
		{
			fishes.Add(ManagerBase<FishManager>.Instance.CreateFishController(species[Random.Range(0, species.Count)], corkObject));
		}
	}

	/// <summary>
	/// The fish that will bite, or null for an empty flock.
	/// </summary>
	public FishObject GetTargetFish()
	{
		return fishes.Count > 0 ? fishes[0].GetFishObject() : null;
	}

	/// <summary>
	/// Every fish but keep (which may be null) disappears; the flock then holds none.
	/// </summary>
	public void DismissFlock(FishObject keep)
	{
		for (int i = 0; i < fishes.Count; i++)
		{
			FishObject fish = fishes[i].GetFishObject();
			if (fish != null && fish != keep)
			{
				fish.EnqueueChangeState(new FishStateDisappear(false));
			}
		}
		fishes.Clear();
	}
}
