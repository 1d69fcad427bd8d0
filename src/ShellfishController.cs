/*
 * Binds one shellfish's data to a scene object and its grid cells. The constructor builds outdoor
 * position data facing South, with the data's area and pivot, and then calls Spawn. OnLoad creates
 * a "+Beach" wild object under WildGroup and passes it the model bundle and name. OnPlace sets the
 * object on the ground at a random angle, stamps its Identity and marks its cells as Relic once.
 * OnUnplace hides the object and frees those cells.
 */
using UnityEngine;



public class ShellfishController : OutdoorGridObjectController
{
	private ShellfishData		selfData;
	private ShellfishObject		selfObject;

	public ShellfishController(ShellfishData data)
	{
		instanceID = data.InstanceID;
		selfData = data;

		// The grid footprint always faces South; the random angle set in OnPlace turns only the
		// visual.
		pData = new PosLogicData(true, data.GridPos, QuavaRix.Blueprint.Direction.South);
		pData.SetSizeOffset(data.Area, data.PivotOffset);

		Spawn();
	}

	public ShellfishData GetData()
	{
		return selfData;
	}

	public GameObject GetGameObject()
	{
		return selfObject != null ? selfObject.gameObject : null;
	}

	protected override void OnLoad()
	{
		// The container object is created with bundle -1, and the real model is loaded later by
		// ShellfishObject from the info set below.
		GameObject go = ResourceHelper.CreateWildObject(-1, "+Beach", GameManager.Scene.WildGroup.transform);
		selfObject = GOHelper.GetComponent<ShellfishObject>(go);
		selfObject.SetResourceInfo(selfData.ShellfishRef.BundleNumber, selfData.ShellfishRef.Name);

		Loaded = true;
	}

	protected override void OnFree()
	{
		if (selfObject != null)
		{
			selfObject.OnFreeResource();
			GameObject.Destroy(selfObject.gameObject);
			selfObject = null;
		}

		Loaded = false;
	}

	protected override void OnPlace()
	{
		if (selfObject != null)
		{
			Vector2 logicPos = pData.GetLogicPos();
			// The height comes from a raycast against ground layers at the logic position.
			float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGroundHeight);

			selfObject.isOutdoor = pData.IsOutdoor;
			selfObject.SetPosition(logicPos);
			selfObject.SetHeight(height);
			// Random.Range with ints excludes its upper bound, so the angle is a whole degree from
			// 0 to 359.
			selfObject.SetAngle( UnityEngine.Random.Range(0, 360) );
			selfObject.ForceUpdatePhysics();
			selfObject.gameObject.SetActive(true);

			Identity idty = GOHelper.GetComponent<Identity>(selfObject.gameObject);
			idty.instanceID = instanceID;
			// refID holds the slot ID, the same value ShellfishManager returns to its free-slot
			// pool.
			idty.refID		= selfData.SlotId;
		}

		// The Placed flag keeps repeated OnPlace calls from occupying the cells twice. A
		// controller with ID 0 never occupies cells.
		if (instanceID.id != 0 && !Placed)
		{
			ManagerBase<GridSystem>.Instance.SetOccupied(	pData.IsOutdoor,
															pData.GridPos,
															pData.Direction,
															selfData.Area,
															selfData.PivotOffset,
															GridOccupants.Relic	);
			Placed = true;
		}
	}

	protected override void OnUnplace()
	{
		if (selfObject != null)
		{
			selfObject.gameObject.SetActive(false);
		}

		// Cells are freed only if OnPlace marked them.
		if (Placed)
		{
			ManagerBase<GridSystem>.Instance.UnsetOccupied(	pData.IsOutdoor,
															pData.GridPos,
															pData.Direction,
															selfData.Area,
															selfData.PivotOffset,
															GridOccupants.Relic	);
			Placed = false;
		}
	}

	public void OnLevelUp()
	{
		if (selfObject != null)
		{
			selfObject.OnLevelUp();
		}
	}

	public void OnPickUpBeach()
	{
		if (selfObject != null)
		{
			selfObject.OnPickUpBeach();
		}
	}
}
