/*
 * Links one animal's data to the scene object that shows it. The constructor registers the animal
 * and spawns it. OnLoad builds a chicken, cow or pig object from the ranch type. UpdatePhysics
 * places that object on a free grid cell of its ranch at ground height. State changes always pass
 * the latest ProduceAt to the object before the object acts on it. OnFree destroys the object and
 * clears the reference, and every public call checks that reference first.
 */
using UnityEngine;

public class LivestockController : OutdoorGridObjectController
{
	private LivestockData lData;

	private LivestockObject livestockObject;

	public LivestockController(LivestockData data)
	{
		// The ID comes from AnimalNo, and LivestockManager also uses AnimalNo in its lookup by
		// ranch and animal number.
		instanceID = new InstanceID(IdentifierType.Livestock, data.AnimalNo);
		lData = data;
		pData = new PosLogicData(true, data.GridPos, QuavaRix.Blueprint.Direction.Undefined);
		pData.SetSizeOffset(new QuavaRix.GrSize
		{
			Width = 1,
			Height = 1
		}, new QuavaRix.Vector2f());
		// An AnimalNo of 0 is not registered with the prop manager.
		if (lData.AnimalNo != 0)
		{
			ManagerBase<DataManager>.Instance.GetPropManage().AddLivedstock(lData.LivestockRef);
		}
		Spawn();
	}

	public void SetData(LivestockData lData)
	{
		this.lData = lData;
	}

	public LivestockData GetData()
	{
		return lData;
	}

	public GameObject GetGameObject()
	{
		return (!(livestockObject != null)) ? null : livestockObject.gameObject;
	}

	public void UpdateState(bool forced = false)
	{
		if (livestockObject != null)
		{
			// ProduceAt is passed to the object before the state update is queued, because the
			// object's UpdateState picks hungry, produced or idle from that value.
			livestockObject.SetLivestockState(lData.ProduceAt);
			livestockObject.EnqueueUpdateState(forced);
		}
	}

	public override void UpdatePhysics(bool floatingInPlaceMode)
	{
		// This runs only when the object exists and the scene's indoor or outdoor mode matches
		// this animal's.
		if (!(livestockObject == null) && ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor)
		{
			Vector2 vector = pData.GetLogicPos();
			RanchController ranchController = ManagerBase<RanchManager>.Instance.FindController(lData.RanchNo);
			if (ranchController != null)
			{
				// If the ranch is not loaded, its physics are reset first so that it can give a
				// valid free cell.
				if (!ranchController.Loaded)
				{
					ranchController.ResetPhysics();
				}
				// With a ranch, the animal's position is a free grid cell given by the ranch, not
				// its stored logic position.
				vector = ranchController.GetEmptyGridPos(instanceID);
			}
			float raycastHeightByLogicPos = MathFunctions.GetRaycastHeightByLogicPos(lData.IsOutdoor, vector, LayerDef.maskForMountableCollision);
			livestockObject.isOutdoor = lData.IsOutdoor;
			livestockObject.SetPosition(vector);
			// The raycast ground height is never allowed below -1.
			livestockObject.SetHeight(Mathf.Max(raycastHeightByLogicPos, -1f));
			if (!floatingInPlaceMode)
			{
				// The integer Range gives a random facing from 0 to 359 degrees. Floating-in-place
				// mode keeps the current angle.
				livestockObject.SetAngle(UnityEngine.Random.Range(0, 360));
			}
			livestockObject.ForceUpdatePhysics();
			// Wander reads this Identity to ask the ranch for a free cell, so it must hold this
			// controller's ID.
			GOHelper.GetComponent<Identity>(livestockObject.gameObject).instanceID = instanceID;
		}
	}

	public void Feed()
	{
		if (livestockObject != null)
		{
			livestockObject.SetLivestockState(lData.ProduceAt);
			livestockObject.OnFeed();
		}
	}

	public void Gather()
	{
		if (livestockObject != null)
		{
			// ProduceAt is refreshed first so that the state chosen after the harvest animation
			// matches the updated data.
			livestockObject.SetLivestockState(lData.ProduceAt);
			livestockObject.OnGather();
		}
	}

	public void Sell()
	{
		ManagerBase<AnimalManager>.Instance.DestroyController(instanceID);
	}

	public void SetUnPlace()
	{
		OnUnplace();
	}

	public void SetPlace()
	{
		OnPlace();
		// Unity stops coroutines when an object is deactivated, so a forced state update after
		// placing starts the state machine and wandering again.
		UpdateState(forced: true);
	}

	protected override void OnLoad()
	{
		GameObject picture = ResourceHelper.CreateAnimal(-1, 0, "+Animal", GameManager.Scene.AnimalGroup.transform);
		// Egg ranches get a chicken, Milk ranches a cow and Pork ranches a pig. All three share
		// the LivestockObject interface used below.
		switch (lData.LivestockRef.Type)
		{
		case QuavaRix.Blueprint.RanchType.Egg:
			livestockObject = GOHelper.GetComponent<ChickenObject>(picture);
			break;
		case QuavaRix.Blueprint.RanchType.Milk:
			livestockObject = GOHelper.GetComponent<CowObject>(picture);
			break;
		case QuavaRix.Blueprint.RanchType.Pork:
			livestockObject = GOHelper.GetComponent<PigObject>(picture);
			break;
		}
		livestockObject.SetResourceInfo(lData.LivestockRef.BundleNumber, lData.LivestockRef.ID, lData.LivestockRef.Name, lData.LivestockRef.BoneName, lData.LivestockRef.WalkSpeed, lData.LivestockRef.RunSpeed, lData.RanchNo);
		livestockObject.SetLivestockState(lData.ProduceAt);
		Loaded = true;
	}

	protected override void OnFree()
	{
		if (livestockObject != null)
		{
			// The object frees its resources before its GameObject is destroyed. The reference is
			// then cleared so that later calls skip it.
			livestockObject.OnFreeResource();
			UnityEngine.Object.Destroy(livestockObject.gameObject);
			livestockObject = null;
		}
		Loaded = false;
	}

	protected override void OnPlace()
	{
		UpdatePhysics(floatingInPlaceMode: false);
		if (livestockObject != null)
		{
			livestockObject.gameObject.SetActive(value: true);
		}
	}

	protected override void OnUnplace()
	{
		if (livestockObject != null)
		{
			livestockObject.gameObject.SetActive(value: false);
		}
	}

	protected override void OnChangeOverlayRenderMode(bool overlayOn)
	{
		if (livestockObject != null)
		{
			livestockObject.SetOverlayRenderMode(overlayOn);
		}
	}

	public void ApplyQualitySetting()
	{
		if (livestockObject != null)
		{
			livestockObject.InitShadow();
		}
	}
}
