/*
 * Builds and owns controllers for site slots that are not yet opened, keyed by InstanceID, and
 * keeps the list of opened slot IDs. LoadSlots takes the opened list. For every other Site-type
 * field slot, it creates SiteData in DataManager.Sites and a controller, and reports that slot ID
 * back through the ref list. SetSiteOpened records a slot and tells its controller to open; the
 * controller stays registered until DestroyController. Scene preparation for the current town
 * resets physics, and quality settings are passed on to each controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SiteManager : ManagerBase<SiteManager>, EventListener
{
	private Dictionary<InstanceID, SiteController> sites = new Dictionary<InstanceID, SiteController>();

	private List<int> openedSites = new List<int>();

	//---------------------------------------------------------
	public override void Awake()
	{
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public void LoadSlots(List<int> openedSiteSlotIDs, ref List<int> closedSiteSlotIDs)
	{
		// The caller's list is kept by reference, so SetSiteOpened and ClearAll change that same
		// list.
		if (openedSiteSlotIDs != null)
			openedSites = openedSiteSlotIDs;
		else
			openedSites.Clear();

		// The ref argument is always replaced with a new list, so anything it held before is
		// dropped.
		closedSiteSlotIDs = new List<int>();

		foreach (KeyValuePair<int, FieldSlot> kvp in ManagerBase<DataManager>.Instance.FieldSlots)
		{
			FieldSlot slot = kvp.Value;
			QuavaRix.Blueprint.FieldSlot slotBP = BlueprintStorage.Instance.Tables.FieldSlot[slot.slotIndex];

			if (slotBP.Type == QuavaRix.Blueprint.FieldSlotType.Site && !openedSites.Contains(slot.slotIndex))
			{
				SiteData data = new SiteData(slot.slotIndex);
				// Any existing DataManager entry for this slot is overwritten.
				ManagerBase<DataManager>.Instance.Sites[slot.slotIndex] = data;
				data.GridPos = slot.GetGridPos ();
				data.Direction = slot.direction;

				SiteController ctrl = new SiteController(data);
				// Dictionary.Add throws on a duplicate ID, for example if LoadSlots runs twice
				// without ClearAll in between.
				sites.Add(ctrl.ID, ctrl);

				closedSiteSlotIDs.Add(slot.slotIndex);
			}
		}
	}

	public void DestroyController(InstanceID instanceId)
	{
		SiteController ctrl = FindController(instanceId);
		if (ctrl != null)
		{
			ctrl.Despawn();
			sites.Remove(instanceId);
		}
	}

	private void ClearAll()
	{
		foreach (KeyValuePair<InstanceID, SiteController> kvp in sites)
		{
			SiteController ctrl = kvp.Value;
			ctrl.Despawn();
		}
		sites.Clear();
		openedSites.Clear();
	}

	public SiteController FindController(InstanceID instanceId)
	{
		SiteController ctrl = null;
		if (sites.TryGetValue(instanceId, out ctrl))
			return ctrl;

		return null;
	}

	public void SetSiteOpened(int slotId)
	{
		// The slot is recorded even if no controller matches it.
		openedSites.Add(slotId);
		foreach (KeyValuePair<InstanceID, SiteController> kvp in sites)
		{
			SiteController ctrl = kvp.Value;
			if (ctrl != null && ctrl.GetSiteData().SlotId == slotId)
			{
				ctrl.OpenSite();
				// Only the first controller with this slot is opened.
				break;
			}
		}
	}

	public GameObject GetNotOpenSite()
	{
		foreach (KeyValuePair<InstanceID, SiteController> kvp in sites)
		{
			// Returns the first controller's object in Dictionary order, or null if there are no
			// controllers or that object is not loaded.
			return kvp.Value.GetGameObject();
		}

		return null;
	}

	//---------------------------------------------------------
	public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
			E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;
            switch (type)
            {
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

    private void OnResetWorldPosition()
    {
        foreach (KeyValuePair<InstanceID, SiteController> kvp in sites)
        {
            kvp.Value.ResetPhysics();
        }
    }

	public void ApplyQualitySetting()
	{
		foreach (KeyValuePair<InstanceID, SiteController> kvp in sites)
		{
			kvp.Value.ApplyQualitySetting();
		}
	}
}
