/*
 * Holds shellfish data waiting to be spawned. Once at least 3 seconds of RealTime have built up,
 * it creates a controller through ShellfishManager for each entry whose state is not NotYet, and
 * drops those entries.
 */
using System.Collections.Generic;

public class ShellfishSpawnController : ObjectController
{
	/// <summary>
	/// Measured in seconds of RealTime.deltaTime.
	/// </summary>
	private const float UpdateInterval = 3;
	private float updateDelta;

	private Dictionary<InstanceID, ShellfishData>	shellfishes = new Dictionary<InstanceID, ShellfishData>();
	private List<InstanceID>						delList = new List<InstanceID>();

	public ShellfishSpawnController()
	{

	}

	public void Clear()
	{
		delList.Clear();
		shellfishes.Clear();
	}

	public void Add(InstanceID instanceId, ShellfishData data)
	{
		// Adding the same ID again replaces the earlier data.
		shellfishes[instanceId] = data;
	}

	public void Remove(InstanceID instanceId)
	{
		shellfishes.Remove(instanceId);
	}

	public void Update()
	{
		updateDelta += RealTime.deltaTime;

		// At 60 fps, about 180 frames pass between checks.
		if (updateDelta < UpdateInterval)
			return;

		foreach (KeyValuePair<InstanceID, ShellfishData> kvp in shellfishes)
		{
			if (kvp.Value.State == ShellfishData.ShellfishState.NotYet)
				continue;

			ManagerBase<ShellfishManager>.Instance.CreateController(kvp.Value);
			// Keys are collected and removed after the loop, because changing a Dictionary during
			// foreach throws.
			delList.Add(kvp.Key);
		}

		for (int i = 0; i < delList.Count; ++i)
			shellfishes.Remove(delList[i]);

		delList.Clear();

		// Time beyond the 3 seconds is discarded rather than carried into the next interval.
		updateDelta = 0;
	}
}
