/*
 * Drives one warehouse building from its WareHouseData. OnLoad always builds the finished
 * exterior, whatever the build state, tags it with this controller's ids and adds a Barn or Silo
 * component by type. ChangeBuildingObject rebuilds in place while the placement UI targets this
 * warehouse. UnderConstructionWareHouse adds a creature controller that a coroutine removes five
 * seconds later.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using System.Collections;

public class WareHouseController : BuildingController 
{
	private WareHouseData lData;

	public WareHouseController(WareHouseData lData) : base(lData)
	{
        this.lData = lData;
        pData.SetSizeOffset(lData.WareHouseRef.Area, lData.WareHouseRef.PivotOffset);
    }

	protected override int RefId
    {
		get { return lData.WareHouseRef.ID; }
    }

	protected override string ResName
    {
		get { return lData.WareHouseRef.Exterior; }
    }

	protected override GrSize Area
	{
		get { return lData.WareHouseRef.Area; }
	}	

	protected override Vector2f PivotOffset
	{
		get { return lData.WareHouseRef.PivotOffset; }
	}

    public void SetWareHouseData(WareHouseData lData)
    {
        this.lData = lData;
    }

    public WareHouseData GetData()
    {
        return lData;
    }
		
	public override void ChangeBuildingObject()
    {
        UIStatePlaceOutdoorSelect placeState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
		// Same in-place rebuild test as the shop. Here the UI can always follow buildingObject,
		// because OnLoad has no scaffolding branch.
		bool completeAfterPlacing = placeState != null && placeState.GetTargetCtrl() != null && placeState.GetTargetCtrl().ID.id == instanceID.id;

		if (completeAfterPlacing)
		{
			OnFree();
            OnLoad();
            placeState.ChangeCompleteTarget(buildingObject.transform);
	    }
		else
		{
            Despawn();
            Spawn();
		}

        if (buildingObject != null)
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, buildingObject.gameObject);
	}

	public void UnderConstructionWareHouse()
    {
        ChangeBuildingObject();
        CreateCreatureCtrl(true);
		
		// The removal coroutine runs on GameManager.SceneMain and calls RemoveCreatureCtrl after
		// five seconds.
		GameManager.SceneMain.StartCoroutine(DestoryCreature());
    }

	public void SetDelayUnderConstruction()
	{
		// Requires OnLoad to have run, since it writes straight to buildingObject.
		buildingObject.delayUnderconstruct = true;
	}

	IEnumerator DestoryCreature()
	{
		yield return new WaitForSeconds(5.0f);
		RemoveCreatureCtrl();
	}

	protected override void OnLoad()
	{
		GameObject obj = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);

		buildingObject = GOHelper.GetComponent<BuildingObject>(obj);
		buildingObject.SetResourceInfo(lData.WareHouseRef.BundleNumber, lData.WareHouseRef.Exterior, false, false, true);

        Identity iden = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
        iden.instanceID = instanceID;
        iden.refID = RefId;

        // Add Extra Components
        if (lData.WareHouseRef.Type == StuffType.Barn)
            GOHelper.GetComponent<Barn>(obj);
		else if (lData.WareHouseRef.Type == StuffType.Silo)
            GOHelper.GetComponent<Silo>(obj);

		CueBirdNest nest = GOHelper.GetComponent<CueBirdNest>(obj);
		// End
        
		Loaded = true;
    }
}
