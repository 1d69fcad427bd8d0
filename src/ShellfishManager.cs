/*
 * Owns the live shellfish controllers, keyed by InstanceID, and a pool of free wild-shellfish
 * field slots. It also holds a spawn controller that it ticks on each Update. LoadSlots fills the
 * pool. GetEmptySlot takes a random slot out of it, and DestroyController puts the controller's
 * slot back. Data queued with AddDelayObject becomes a controller through CreateController once
 * the spawn controller finds it ready. Level-up events refresh every shellfish, and scene
 * preparation for the current town resets their physics.
 */
using System.Collections.Generic;
using UnityEngine;



public class ShellfishManager : ManagerBase<ShellfishManager>, EventListener, IUpdatable
{
	private Dictionary<InstanceID, ShellfishController>	ctrls		= new Dictionary<InstanceID, ShellfishController>();
	/// <summary>
	/// Slot indices of WildShellfish field slots that are free to be handed out.
	/// </summary>
	private List<int>									emptySlots	= new List<int>();
	private ShellfishSpawnController					spawnCtrl	= new ShellfishSpawnController();

	public override void Awake()
	{
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	public void Update()
	{
		spawnCtrl.Update();
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public void LoadSlots()
	{
		// Every WildShellfish slot is listed as free here, whether or not a controller already
		// holds it.
		emptySlots.Clear();

		foreach (KeyValuePair<int, FieldSlot> kvp in ManagerBase<DataManager>.Instance.FieldSlots)
		{
			FieldSlot slot = kvp.Value;
			QuavaRix.Blueprint.FieldSlot slotBP = BlueprintStorage.Instance.Tables.FieldSlot[slot.slotIndex];

			if (slotBP.Type == QuavaRix.Blueprint.FieldSlotType.WildShellfish)
			{
				emptySlots.Add(slot.slotIndex);
			}
		}
	}

	public int GetEmptySlot()
	{
		// Random.Range with ints excludes its upper bound, so any index is valid. On an empty list
		// the range gives 0, and emptySlots[0] throws ArgumentOutOfRangeException.
		int idx = UnityEngine.Random.Range(0, emptySlots.Count);
		int slot = emptySlots[idx];
		emptySlots.RemoveAt(idx);

		return slot;
	}

	public ShellfishController CreateController(ShellfishData data)
	{
		ShellfishController ctrl = new ShellfishController(data);
		// Indexer assignment replaces any controller already stored under this ID instead of
		// throwing, as Add would.
		ctrls[ctrl.ID] = ctrl;

		return ctrl;
	}

	public void DestroyController(InstanceID instanceId)
	{
		// Dropping the pending entry first keeps the spawn controller from creating a controller
		// for this ID later.
		spawnCtrl.Remove(instanceId);

		ShellfishController ctrl = FindController(instanceId);
		if (ctrl != null)
		{
			// The slot goes back to the pool before despawning, so GetEmptySlot can hand it out
			// again.
			emptySlots.Add(ctrl.GetData().SlotId);

			ctrl.Despawn();
			ctrls.Remove(instanceId);
		}
	}

	public void AddDelayObject(InstanceID instance, ShellfishData data)
	{
		spawnCtrl.Add(instance, data);
	}

	private void ClearAll()
	{
		spawnCtrl.Clear();

		foreach (KeyValuePair<InstanceID, ShellfishController> kvp in ctrls)
		{
			ShellfishController ctrl = kvp.Value;
			ctrl.Despawn();
		}
		ctrls.Clear();
		// The slot pool is emptied too, so LoadSlots must run again before GetEmptySlot is used.
		emptySlots.Clear();
	}

	public ShellfishController FindController(InstanceID instanceId)
	{
		ShellfishController ctrl = null;
		if (ctrls.TryGetValue(instanceId, out ctrl))
			return ctrl;

		return null;
	}

	/// <summary>
	/// The action must not add or remove controllers, because changing a Dictionary during foreach
	/// throws InvalidOperationException.
	/// </summary>
	public void ForEach(Core.Action<ShellfishController> action)
	{
		foreach (KeyValuePair<InstanceID, ShellfishController> kvp in ctrls)
		{
			action.Invoke(kvp.Value);
		}
	}

	public List<ShellfishController> FindAllController(GridRect gridRect)
	{
		List<ShellfishController> list = new List<ShellfishController>();

		foreach (KeyValuePair<InstanceID, ShellfishController> kvp in ctrls)
		{
			PosLogicData posData = kvp.Value.GetPosData();
			int x = posData.GridPos.gridX;
			int z = posData.GridPos.gridY;

			// A one-cell rect built from the grid position is tested, so only that position
			// counts, not the shellfish's whole area.
			if (gridRect.IsInRect(new GridRect(x, x, z, z)))
				list.Add(kvp.Value);
		}

		return list;
	}

	//---------------------------------------------------------
	public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
			E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;
            switch (type)
            {
				case E_WORLD_EVENT.PLAYER_LEVEL_UP:
					OnLevelUp();
					break;

				case E_WORLD_EVENT.SCENE_PREPARING:
					{
						OutdoorSceneChangedEventArgs prepareEvt = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
						if (prepareEvt != null)
							if (prepareEvt.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
								OnResetWorldPosition();
					}
					break;
            }
        }

        // Returns false for every message, whether or not it was handled.
        return false;
    }

	private void OnLevelUp()
	{
		foreach (KeyValuePair<InstanceID, ShellfishController> kvp in ctrls)
		{
			kvp.Value.OnLevelUp();
		}
	}

    private void OnResetWorldPosition()
    {
        foreach (KeyValuePair<InstanceID, ShellfishController> kvp in ctrls)
        {
            kvp.Value.ResetPhysics();
        }
    }
}
