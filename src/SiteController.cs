/*
 * Binds one site's data to a scene object and its grid cells. Its InstanceID is built from the
 * Site type and the slot ID. The position data uses the site's direction and the blueprint's area
 * and pivot, and the constructor then calls Spawn. OnLoad creates a "+Site" object and passes it
 * the blueprint ID and name. OnPlace positions the object, stamps its Identity and occupies the
 * cells as Site once. OnUnplace hides the object and releases the cells.
 */
using System;
using UnityEngine;

using Pathfinding;



public class SiteController : OutdoorGridObjectController
{
	private SiteData				selfData;
	private SiteObject				selfObject;

	public SiteController(SiteData siteData)
	{
		// Slot 0 gives instance ID 0, and that site never occupies cells in OnPlace.
		instanceID = new InstanceID(IdentifierType.Site, siteData.SlotId);
		selfData = siteData;

		pData = new PosLogicData(true, siteData.GridPos, siteData.Direction);
		pData.SetSizeOffset(siteData.SiteRef.Area, siteData.SiteRef.PivotOffset);

		Spawn();
	}

	public GameObject GetGameObject()
	{
		return selfObject != null ? selfObject.gameObject : null;
	}

	/// <summary>
	/// Only the data is replaced; the InstanceID and position data from the constructor are kept.
	/// </summary>
	public void SetData(SiteData lData)
	{
		selfData = lData;
	}

	public SiteData GetSiteData()
	{
		return selfData;
	}

	protected override void OnLoad()
	{
		GameObject go = ResourceHelper.CreateSite(0, "+Site", GameManager.Scene.WildGroup.transform);
		selfObject = GOHelper.GetComponent<SiteObject>(go);
		selfObject.SetResourceInfo(selfData.SiteRef.ID, selfData.SiteRef.Name);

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
			selfObject.gameObject.SetActive(true);
			Vector2 logicPos = pData.GetLogicPos();
			float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGroundHeight);

			selfObject.isOutdoor = pData.IsOutdoor;
			selfObject.SetPosition(logicPos);
			selfObject.SetHeight(height);
			selfObject.SetDirection(pData.Direction);
			selfObject.ForceUpdatePhysics();

			Identity idty = GOHelper.GetComponent<Identity>(selfObject.gameObject);
			idty.instanceID = instanceID;
			// refID holds the site blueprint ID here, not the slot ID.
			idty.refID		= selfData.SiteRef.ID;
		}

		// The Placed flag keeps repeated OnPlace calls from occupying the cells twice.
		if (instanceID.id != 0 && !Placed)
		{
			OnSetGridOccupant();
			Placed = true;
		}
	}

	protected override void OnUnplace()
	{
		if (selfObject != null)
		{
			selfObject.gameObject.SetActive(false);
		}

		if (Placed)
		{
			OnUnsetGridOccupant();
			Placed = false;
		}
	}

	protected override void OnUnsetGridOccupant()
	{
		// The object is told first when releasing, and the grid is marked first when occupying, so
		// the two mirror each other.
		selfObject.UnsetGridOccupied();

		ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor,
														pData.GridPos,
														pData.Direction,
														selfData.SiteRef.Area,
														selfData.SiteRef.PivotOffset,
														GridOccupants.Site	);
	}

	protected override void OnSetGridOccupant()
	{
		ManagerBase<GridSystem>.Instance.SetOccupied(	pData.IsOutdoor,
														pData.GridPos,
														pData.Direction,
														selfData.SiteRef.Area,
														selfData.SiteRef.PivotOffset,
														GridOccupants.Site	);
		selfObject.SetGridOccupied();
	}

	public void ApplyQualitySetting()
	{
		if (selfObject != null)
		{
			selfObject.ApplyQualitySetting();
		}
	}

	public Vector2 GetEmptyGridPos()
	{
		GridRect gridRect = MathFunctions.GetGridRectBySize(selfData.GridPos.gridX, selfData.GridPos.gridY, selfData.Direction, selfData.SiteRef.Area, selfData.SiteRef.PivotOffset);
		// Random.Range with ints excludes its upper bound, so x runs from xMin + 1 to xMax - 1.
		// For example, xMin 10 and xMax 14 give 11, 12 or 13; y works the same way.
		Vector2 pos = new Vector2(UnityEngine.Random.Range(gridRect.xMin + 1, gridRect.xMax), UnityEngine.Random.Range(gridRect.yMin + 1, gridRect.yMax));

		return pos;
	}

	public void OpenSite()
	{
		if (selfObject != null)
		{
			// The blueprint's area width and height are passed to the object's opening.
			selfObject.OpenSite(selfData.SiteRef.Area.Width, selfData.SiteRef.Area.Height);
		}
	}
}
