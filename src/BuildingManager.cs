/*
 * Keeps every building controller of the town in one list keyed by instance id, and is where other
 * code creates, finds and destroys them. Each CreateController overload looks for a controller of
 * its type under the id-0 key. If none exists it builds a new one; otherwise it reuses that one,
 * gives it the real id and data, rebuilds its visual and re-keys it in the list. It listens for
 * world events: when a scene is prepared for the same town again, every building resets its
 * physics. It also passes lighting values to all buildings. Unloading the town despawns and drops
 * every controller.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;
using Shop = QuavaRix.Blueprint.Shop;

public class BuildingManager : ManagerBase<BuildingManager>, EventListener
{
    /// <summary>
    /// Keyed by InstanceID; loops below also index it by position.
    /// </summary>
    private KVList<InstanceID, BuildingController> buildings;

    public override void Awake()
    {
        // Registered with the world event manager here so OnMessage receives scene events.
        this.buildings = new KVList<InstanceID, BuildingController>();
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    public override void UnloadTown()
    {
        // 마을 세이브 등 관련 작업후 씬 언로드.
        ClearAll();
    }

    #region -------------------- CREATE CNOTROLLER --------------------
    public ShopController CreateController(ShopData lData)
    {
		// Only a controller still under id 0 is reused; one that already has a real id is not
		// found, and a new controller is created beside it.
		ShopController ctrl = FindController(new InstanceID(IdentifierType.Shop, 0)) as ShopController;
		if (ctrl == null)
		{
			// 만들어진 상점이 없으므로 생성.
			ctrl = new ShopController(lData);
			// A new controller's ID comes from the data, so a data id of 0 stores it under the key
			// a later call will reuse.
			buildings.Add(ctrl.ID, ctrl);
		}
		else
		{
			// The id changes before re-adding because ctrl.ID then carries it; a shop stored under
			// (Shop, 0) given data id 42 ends up stored once under (Shop, 42).
			ctrl.SetInstanceID(lData.BuildingId.id);
			ctrl.SetShopData(lData);
			ctrl.ChangeBuildingObject();

			// Removing the id-0 key before adding keeps one entry per controller, even when the
			// new id is also 0.
			buildings.Remove(new InstanceID(IdentifierType.Shop, 0));
			buildings.Add(ctrl.ID, ctrl);
		}

		return ctrl;
	}

	public HouseController CreateController(HouseData lData)
	{
		// Same reuse pattern as the shop overload; the remaining overloads repeat it for their own
		// type and data setter.
		HouseController ctrl = FindController(new InstanceID(IdentifierType.House, 0)) as HouseController;
		if (ctrl == null)
		{
			// 만들어진 HOUSE가 없으므로 생성.
			ctrl = new HouseController(lData);
			buildings.Add(ctrl.ID, ctrl);
		}
		else
		{
			ctrl.SetInstanceID(lData.BuildingId.id);
			ctrl.SetHouseData(lData);
			ctrl.ChangeBuildingObject();

			buildings.Remove(new InstanceID(IdentifierType.House, 0));
			buildings.Add(ctrl.ID, ctrl);
		}
        
        return ctrl;
    }

    public WareHouseController CreateController(WareHouseData lData)
    {
        WareHouseController ctrl = FindController(new InstanceID(IdentifierType.WareHouse, 0)) as WareHouseController;
        if (ctrl == null)
        {
            // 만들어진 창고가 없으므로 생성.
            ctrl = new WareHouseController(lData);
            buildings.Add(ctrl.ID, ctrl);
        }
        else
        {
            ctrl.SetInstanceID(lData.BuildingId.id);
            ctrl.SetWareHouseData(lData);
            ctrl.ChangeBuildingObject();
            
            buildings.Remove(new InstanceID(IdentifierType.WareHouse, 0));
            buildings.Add(ctrl.ID, ctrl);
        }
        
        return ctrl;
    }

    public SlotBuildingController CreateController(SlotBuildingData lData)
    {
        // 이전에 만들어진 SlotBuildingController가 존재하는지 찾음
        SlotBuildingController ctrl = FindController(new InstanceID(IdentifierType.SlotBuilding, 0)) as SlotBuildingController;
		if (ctrl == null)
		{
			// 만들어진 슬롯 건물이 없으므로.
			ctrl = new SlotBuildingController(lData);
			buildings.Add(ctrl.ID, ctrl);
		}
		else
		{
			ctrl.SetInstanceID(lData.BuildingId.id);
			ctrl.SetSlotBuildingData(lData);
			ctrl.ChangeBuildingObject();

			buildings.Remove(new InstanceID(IdentifierType.SlotBuilding, 0));
			buildings.Add(ctrl.ID, ctrl);
		}
        
        return ctrl;
    }

    public AquariumController CreateController(AquariumData lData)
    {
		AquariumController ctrl = FindController(new InstanceID(IdentifierType.Aquarium, 0)) as AquariumController;
		if (ctrl == null)
		{
			ctrl = new AquariumController(lData);
			buildings.Add(ctrl.ID, ctrl);
		}
		else
		{
			ctrl.SetInstanceID(lData.BuildingId.id);
			ctrl.SetAquariumData(lData);
			ctrl.ChangeBuildingObject();

			buildings.Remove(new InstanceID(IdentifierType.Aquarium, 0));
			buildings.Add(ctrl.ID, ctrl);
		}
        
        return ctrl;
    }

    public LaboratoryController CreateController(LaboratoryData lData)
    {
		LaboratoryController ctrl = FindController(new InstanceID(IdentifierType.Laboratory, 0)) as LaboratoryController;
		if (ctrl == null)
		{
			ctrl = new LaboratoryController(lData);
			buildings.Add(ctrl.ID, ctrl);
		}
		else
		{
			ctrl.SetInstanceID(lData.BuildingId.id);
			ctrl.SetLaboratoryData(lData);
			ctrl.ChangeBuildingObject();

			buildings.Remove(new InstanceID(IdentifierType.Laboratory, 0));
			buildings.Add(ctrl.ID, ctrl);
		}
        
        return ctrl;
    }

    public BeautyShopController CreateController(BeautyShopData lData)
    {
		// The constructor registers a shop with a real id with the prop manager; the reuse branch
		// does no registration here.
		BeautyShopController ctrl = FindController(new InstanceID(IdentifierType.BeautyShop, 0)) as BeautyShopController;
		if (ctrl == null)
		{
			// 만들어진 뷰티샵이 없으므로 생성.
			ctrl = new BeautyShopController(lData);
			buildings.Add(ctrl.ID, ctrl);
		}
		else
		{
			ctrl.SetInstanceID(lData.BuildingId.id);
			ctrl.SetBeautyShopData(lData);
			ctrl.ChangeBuildingObject();

			buildings.Remove(new InstanceID(IdentifierType.BeautyShop, 0));
			buildings.Add(ctrl.ID, ctrl);
		}
        
        return ctrl;
    }
    #endregion ------------------ CREATE CNOTROLLER --------------------

    /// <summary>
    /// Unknown ids are ignored; a found controller is despawned before it is removed.
    /// </summary>
    public void DestroyController(InstanceID buildingId)
    {
        BuildingController ctrl = FindController(buildingId);
        if (ctrl != null)
        {
            ctrl.Despawn();
            buildings.Remove(buildingId);
        }
    }

    /// <summary>
    /// Despawns each controller by position, then clears the list in one step so the index stays
    /// valid during the loop.
    /// </summary>
    private void ClearAll()
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].Value.Despawn();
        }

        buildings.Clear();
    }

    /// <summary>
    /// Returns null instead of throwing when the id is missing.
    /// </summary>
    public BuildingController FindController(InstanceID buildingId)
    {
        BuildingController ctrl = null;
        if (buildings.TryGetValue(buildingId, out ctrl))
        {
            return ctrl;
        }

        return null;
    }

    /// <summary>
    /// For the given type the first controller in list order wins: an exact refID match, or for
    /// beauty shops the same GroupID, or for shops the same ShopType; other types need an exact
    /// match.
    /// </summary>
    public BuildingController FindControllerByRefID(IdentifierType type, int refID)
    {
        foreach(KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            if(type == entry.Value.ID.idType)
            {
                // refID comes from the Identity on the spawned object, so the controller must have
                // a loaded object.
                if (entry.Value.GetGameObject().GetComponent<Identity>().refID == refID)
                {
                    return entry.Value;
                }
                else
                {
                    if (type == IdentifierType.BeautyShop)
                    {
                        // Both rows come from the beauty shop blueprint table, keyed by the
                        // existing and the requested reference id.
                        QuavaRix.Blueprint.BeautyShop Buildata = BlueprintStorage.Instance.Tables.BeautyShop[entry.Value.GetGameObject().GetComponent<Identity>().refID];
                        QuavaRix.Blueprint.BeautyShop newData = BlueprintStorage.Instance.Tables.BeautyShop[refID];

                        if(Buildata != null && newData != null)
                        {
                            if (Buildata.GroupID == newData.GroupID)
                            {
                                return entry.Value;
                            }
                        }
                    }
                    else if(type == IdentifierType.Shop)
                    {
                        Shop Buildata = BlueprintStorage.Instance.Tables.Shop[entry.Value.GetGameObject().GetComponent<Identity>().refID];
                        Shop newData = BlueprintStorage.Instance.Tables.Shop[refID];

                        if (Buildata != null && newData != null)
                        {
                            if (Buildata.ShopType == newData.ShopType)
                            {
                                return entry.Value;
                            }
                        }
                    }

                }
            }
        }

        return null;
    }

    public BuildingController FindSlotBuildingControllerByType(SlotBuildingType buildingType)
    {
        foreach (KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            // Non-slot controllers are skipped; the first slot building whose reference Type
            // matches is returned.
            SlotBuildingController ctrl = entry.Value as SlotBuildingController;
            if (ctrl == null)
            {
                continue;
            }

            if (ctrl.GetData().BuildingRef.Type == buildingType)
            {
                return ctrl;
            }
        }

        return null;
    }

    public AquariumController FindAquariumController()
    {
        // Returns the first aquarium in list order; the finders below work the same way for their
        // types.
        foreach (KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            AquariumController ctrl = entry.Value as AquariumController;
            if (ctrl != null)
            {
                return ctrl;
            }
        }

        return null;
    }

    public LaboratoryController FindLaboratoryController()
    {
        foreach (KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            LaboratoryController ctrl = entry.Value as LaboratoryController;
            if (ctrl != null)
            {
                return ctrl;
            }
        }

        return null;
    }

    public BeautyShopController FindBeautyShopController()
    {
        foreach (KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            BeautyShopController ctrl = entry.Value as BeautyShopController;
            if (ctrl != null)
            {
                return ctrl;
            }
        }

        return null;
    }

    public HouseController FindHouseController()
    {
        foreach (KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            HouseController ctrl = entry.Value as HouseController;
            if (ctrl != null)
            {
                return ctrl;
            }
        }

        return null;
    }

    public WareHouseController FindWareHouseController(StuffType stuffType)
    {
        foreach (KeyValuePair<InstanceID, BuildingController> entry in buildings)
        {
            // Also filters on the warehouse reference's Type, so each stuff type finds its own
            // warehouse.
            WareHouseController ctrl = entry.Value as WareHouseController;
            if (ctrl != null && ctrl.GetData().WareHouseRef.Type == stuffType)
            {
                return ctrl;
            }
        }

        return null;
    }

    public bool OnMessage(EventBase msg)
    {
		// Only SCENE_PREPARING is handled, and only when the previous town id equals the current
		// one; false is returned for every message.
		if ((msg as WorldEvent) != null)
		{
			E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;
			switch(type)
			{
			case E_WORLD_EVENT.SCENE_PREPARING:
				// The first parameter carries the scene-change arguments; any other payload fails
				// the null check and is ignored.
				OutdoorSceneChangedEventArgs args = (msg.GetParam(0) as OutdoorSceneChangedEventArgs);
				if (args != null)
				{
					// 이전 마을이 현재 마을과 같을 경우.
					if (args.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
					{
						OnResetWorldPosition();
					}
				}
				break;
			}
		}

        return false;
    }

	private void OnResetWorldPosition()
	{
		// Calls ResetPhysics on each controller, in list order.
		for (int i = 0; i < buildings.Count; i++)
		{
			buildings[i].Value.ResetPhysics();
		}
	}

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        // Forwards to each controller; those without a building object ignore the values.
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].Value.ApplyLuminance(pointLightValue, glowValue);
        }
    }
}
