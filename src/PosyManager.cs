/*
 * Keeps two registries keyed by InstanceID: one for posy controllers and one for posy advert
 * controllers. It creates, finds and despawns the controllers in them. Each new controller is
 * stored under its own ID. DestroyController uses the ID's type to choose a registry, then
 * despawns the controller and removes it. Awake registers the manager with WorldEventManager. When
 * a town unloads, every controller is despawned and both registries are emptied. When
 * SCENE_PREPARING names the current town as the previous town, every controller's physics is
 * reset.
 */
using System.Collections.Generic;
using UnityEngine;



public class PosyManager : ManagerBase<PosyManager>, EventListener
{
	/// <summary>
	/// The loops below read posies[i].Value, so this list is walked by index as key/value pairs as
	/// well as looked up by key.
	/// </summary>
	private KVList<InstanceID, PosyController> posies = new KVList<InstanceID, PosyController>();
	private KVList<InstanceID, PosyAdvertController> posiesAD = new KVList<InstanceID, PosyAdvertController>();

	//---------------------------------------------------------
	public override void Awake()
	{
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public PosyController CreateController(PosyData pData)
	{
		PosyController ctrl = new PosyController(pData);
		posies.Add(ctrl.ID, ctrl);

		return ctrl;
	}

	public PosyAdvertController CreateAdvertController(GridPos gridPos)
	{
		PosyAdvertController ctrl = new PosyAdvertController(gridPos);
		posiesAD.Add(ctrl.ID, ctrl);

		return ctrl;
	}

	public void DestroyController(InstanceID id)
	{
		// Only the Posy and PosyAdvert ID types are handled, and any other type does nothing.
		if (id.idType == IdentifierType.Posy)
		{
			PosyController ctrl = FindController(id);
			if (ctrl != null)
			{
				// Each controller is despawned before it leaves the registry, so nothing later can
				// find a half-destroyed controller.
				ctrl.Despawn();
				posies.Remove(id);
			}
		}
		else if (id.idType == IdentifierType.PosyAdvert)
		{
			PosyAdvertController advert = FindAdvertController(id);
			if (advert != null)
			{
				advert.Despawn();
				posiesAD.Remove(id);
			}
		}
	}

	private void ClearAll()
	{
		// Both lists are despawned entry by entry first and cleared afterwards, so removing
		// entries never disturbs the index loop.
		for (int i = 0; i < posies.Count; ++i)
			posies[i].Value.Despawn();
		posies.Clear();

		for (int i = 0; i < posiesAD.Count; ++i)
			posiesAD[i].Value.Despawn();
		posiesAD.Clear();
	}

	public PosyController FindController(InstanceID instanceID)
	{
		// An ID of the wrong type returns null without any lookup, so advert IDs never match here.
		if (instanceID.idType == IdentifierType.Posy)
		{
			PosyController ctrl = null;
			if (posies.TryGetValue(instanceID, out ctrl))
				return ctrl;
		}
		return null;
	}

	public PosyAdvertController FindAdvertController(InstanceID instanceID)
	{
		if (instanceID.idType == IdentifierType.PosyAdvert)
		{
			PosyAdvertController advert = null;
			if (posiesAD.TryGetValue(instanceID, out advert))
				return advert;
		}
		return null;
	}

	//---------------------------------------------------------
	private void OnResetWorldPosition()
	{
        for (int i = 0; i < posies.Count; ++i)
            posies[i].Value.ResetPhysics();

        for (int i = 0; i < posiesAD.Count; ++i)
            posiesAD[i].Value.ResetPhysics();
	}

    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;
            switch (type)
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    {
                        // The as cast yields null for a missing or different argument, and then
                        // nothing is reset.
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
}
