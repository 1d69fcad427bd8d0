/*
 * Applies a house's interior setup: wallpaper and linoleum materials on the numbered slot children
 * of wall and floor mesh combiners, and partition furniture under numbered partition slots. Slot
 * children are named by one-based, three-digit numbers such as "001", and the records' one-based
 * SlotNo values are shifted to zero-based indices before lookup. Outside the
 * UIStatePlaceIndoorSelectEtc UI state, the bulk setters release the combiners before changing
 * slot materials and combine them again afterwards. Placing or removing a partition also sets or
 * clears an occupant flag on the indoor grid cell under its slot.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class HouseInterior : MonoBehaviour
{
	/// <summary>
	/// Each wall combiner's children are wallpaper slots; their counts, taken in list order, define
	/// the global wallpaper index used by SetWallpaperSlot.
	/// </summary>
	public List<MeshCombiner> walls;
	public List<MeshCombiner> floors;

	public GameObject partitions;
	
	/// <summary>
	/// Only walls that carry their own VFXTransparentWall are handled; each child gets that
	/// parent's forwardEulerOffset and is hidden.
	/// </summary>
	public void InitializeWall()
	{
		for (int i = 0; i < walls.Count; ++i)
        {
			VFXTransparentWall vw = walls[i].GetComponent<VFXTransparentWall>();
			if (vw != null)
            {
				foreach (Transform child in walls[i].transform)
                {
					VFXTransparentWall vc = GOHelper.GetComponent<VFXTransparentWall>(child.gameObject);
					vc.forwardEulerOffset = vw.forwardEulerOffset;
					vc.Hide();
				}
            }
		}
	}

    public void CombineWalls()
    {
		for (int i = 0; i < walls.Count; ++i)
		{
			MeshCombiner mc = walls[i];
			mc.Combine();
		}
	}
		
	/// <summary>
	/// Releases each wall combiner and, for walls with a VFXTransparentWall, restores every child's
	/// wall effect from the parent's component.
	/// </summary>
	public void ReleaseWalls()
	{
		for (int i = 0; i < walls.Count; ++i)
		{
			MeshCombiner mc = walls[i];
			mc.Release();
			VFXTransparentWall vw = walls[i].GetComponent<VFXTransparentWall>();
			if (vw != null)
			{
				foreach (Transform child in walls[i].transform)
				{
					VFXTransparentWall vc = GOHelper.GetComponent<VFXTransparentWall>(child.gameObject);
					vc.Restore(vw);
				}
			}
		}
	}
	
	/// <summary>
	/// Looks up the house by the world scene's interior reference ID and, if the table gives null,
	/// falls back to the current house's reference ID.
	/// </summary>
	Blueprint.House GetHouseRef()
	{
		Blueprint.House houseRef = BlueprintStorage.Instance.Tables.House[ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID];
		if (houseRef == null)
		{
			houseRef = BlueprintStorage.Instance.Tables.House[ManagerBase<DataManager>.Instance.GetHouse().HouseRef.ID];
		}

		return houseRef;
	}

	public void SetWallpaperSlot(int index, Material wallMat, int refId)
	{
		int first = 0;
        int bundle = GetHouseRef().BundleNumber;
		// The AO texture is loaded on each call from the house's bundle, named after this object,
		// and set on the slot material changed below.
		Texture aoTex = ResourceHelper.Load(E_BUNDLE_TYPE.Interior, bundle, "AO/" + transform.name + "_Wall_AO", typeof(Texture)) as Texture;
		for (int i = 0; i < walls.Count; ++i)
		{
			// first counts the slots in the walls before wall i. Example: walls with 4 and 3
			// children and index 5: wall 0 fails 5 < 4 and first becomes 4; wall 1 passes 5 < 7
			// and looks up child "002".
			if (index < first + walls[i].transform.childCount)
			{
				Transform slot = walls [i].transform.Find ((index - first + 1).ToString ("D3"));
				if (slot == null)
					continue;

				Identity id = GOHelper.GetComponent<Identity> (slot.gameObject);
				id.instanceID.idType = IdentifierType.WallPaper;
				// The instance ID stores the one-based slot number, matching the child name.
				id.instanceID.id = index + 1;
				id.refID = refId;

				// AO: Set the Wallpaper material
				MeshRenderer mr = slot.GetComponent<MeshRenderer>();
				if (mr != null)
				{
					mr.material = wallMat;
					mr.material.SetTexture("_OcclusionTex", aoTex);
					VFXTransparentWall vw = mr.GetComponent<VFXTransparentWall>();
					if (vw != null) vw.SetDirty();
				}
				// Only the first wall that holds the index is changed.
				break;
			}

			first += walls[i].transform.childCount;
		}
    }
	
	public void SetWallpaper(List<WallPaper> wallpapers)
	{
        // The house's default wallpaper is used both for an empty list and for any record whose
        // furniture reference is not in the table.
        int defaultRefID = GetHouseRef().WallPaperID;
        if (wallpapers == null || wallpapers.Count == 0)
        {
            Blueprint.Furniture defaultItem = BlueprintStorage.Instance.Tables.Furniture[defaultRefID];
            SetWallpaperAll(defaultItem.BundleNumber, defaultItem.Name, defaultItem.ID);
            return;
        }

		// One UI state check gates both the release here and the recombine after the loop, so the
		// two always stay paired.
		UIStatePlaceIndoorSelectEtc selectEtc = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
        if (selectEtc == null)
        {
            ReleaseWalls();
        }

		for(int i = 0; i < wallpapers.Count; ++i)
        {
			WallPaper rp = wallpapers[i];
			Blueprint.Furniture bp = BlueprintStorage.Instance.Tables.Furniture[rp.FurnitureRef] ?? BlueprintStorage.Instance.Tables.Furniture[defaultRefID];

			Material mat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, bp.BundleNumber, bp.Name, typeof(Material)) as Material;
			// Each record gets its own copy of the loaded material.
			Material newMat = new Material(mat);

			// SlotNo is one-based: SlotNo 1 becomes index 0, which SetWallpaperSlot maps back to
			// child "001".
			SetWallpaperSlot(rp.SlotNo - 1, newMat, bp.ID);
		}

        if (selectEtc == null)
        {
            CombineWalls();
        }
	}

	/// <summary>
	/// Applies one material to every wallpaper slot. A single copy is made and passed for each
	/// global index from 0 up to the total wall child count minus one.
	/// </summary>
	public void SetWallpaperAll(int bundleNumber, string name, int refId)
	{
        UIStatePlaceIndoorSelectEtc selectEtc = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
        if (selectEtc == null)
        {
            ReleaseWalls();
        }

		Material mat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, bundleNumber, name, typeof(Material)) as Material;
        Material newMat = new Material(mat);

		int first = 0;
		for(int i = 0; i < walls.Count; ++i)
		{
			for(int j = 0; j < walls[i].transform.childCount; ++j)
			{
				SetWallpaperSlot(first + j, newMat, refId);
			}
			first += walls [i].transform.childCount;
		}

        if (selectEtc == null)
        {
            CombineWalls();
        }
    }

    public void CombineFloors()
    {
		for (int i = 0; i < floors.Count; ++i)
		{
			MeshCombiner mc = floors[i];
			mc.Combine();
		}
	}
		
	public void ReleaseFloors()
	{
		for (int i = 0; i < floors.Count; ++i)
		{
			MeshCombiner mc = floors[i];
			mc.Release();
		}
	}

    /// <summary>
    /// Unlike wallpaper, the index is not global: every floor combiner is searched for the same
    /// child name, and each match is set.
    /// </summary>
    public void SetLinoleumSlot(int index, Material wallMat, int refId)
	{
        int bundle = GetHouseRef().BundleNumber;
        Texture aoTex = ResourceHelper.Load(E_BUNDLE_TYPE.Interior, bundle, "AO/" + transform.name + "_linoleum_AO", typeof(Texture)) as Texture;
		for(int i = 0; i < floors.Count; ++i)
		{
            Transform slot = floors[i].transform.FindChild((index + 1).ToString("D3"));
            if (slot == null)
                continue;

            MeshRenderer mr = slot.GetComponent<MeshRenderer>();
            Identity id = GOHelper.GetComponent<Identity>(mr.gameObject);
			id.instanceID.idType = IdentifierType.Linoleum;
            // One-based id, matching the child name.
            id.instanceID.id = index + 1;
			id.refID = refId;

			// AO: Set the Linoleum material
            if (mr != null)
			{
                mr.material = wallMat;
                mr.material.SetTexture("_OcclusionTex", aoTex);
			}
		}
	}

    public void SetLinoleum(List<Linoleum> linoleums)
	{
        // Follows the same flow as SetWallpaper, using the house's default linoleum and the floor
        // combiners.
        int defaultRefID = GetHouseRef().LinoleumID;
        if (linoleums == null || linoleums.Count == 0)
        {
            Blueprint.Furniture defaultItem = BlueprintStorage.Instance.Tables.Furniture[defaultRefID];
            SetLinoleumAll(defaultItem.BundleNumber, defaultItem.Name, defaultItem.ID);
            return;
        }

		UIStatePlaceIndoorSelectEtc selectEtc = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
        if (selectEtc == null)
        {
            ReleaseFloors();
        }

		for(int i = 0; i < linoleums.Count; ++i)
        {
			Linoleum rp = linoleums[i];
			Blueprint.Furniture bp = BlueprintStorage.Instance.Tables.Furniture[rp.FurnitureRef] ?? BlueprintStorage.Instance.Tables.Furniture[defaultRefID];

			Material mat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, bp.BundleNumber, bp.Name, typeof(Material)) as Material;
            Material newMat = new Material(mat);

            SetLinoleumSlot(rp.SlotNo - 1, newMat, bp.ID);
		}

        if (selectEtc == null)
        {
            CombineFloors();
        }
	}

    public void SetLinoleumAll(int bundleNumber, string name, int refID)
    {
        UIStatePlaceIndoorSelectEtc selectEtc = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
        if (selectEtc == null)
        {
            ReleaseFloors();
        }

        Material mat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, bundleNumber, name, typeof(Material)) as Material;
        Material newMat = new Material(mat);

        for (int i = 0; i < floors.Count; ++i)
        {
            // j restarts at 0 for each floor because linoleum indices are per-floor child names,
            // which SetLinoleumSlot searches across all floors.
            for (int j = 0; j < floors[i].transform.childCount; ++j)
            {
                SetLinoleumSlot(j, newMat, refID);
            }
        }

        if (selectEtc == null)
        {
            CombineFloors();
        }
    }

	/// <summary>
	/// A null or empty list clears every partition slot and its grid flag. Otherwise, slots with no
	/// matching record are cleared first. Then each record with a non-zero furniture reference
	/// found in the table gets a newly created furniture object placed in its slot.
	/// </summary>
	public void SetPartition(List<Partition> partitionList)
	{
		if(partitionList == null || partitionList.Count == 0)
		{
			// In this branch, slots are visited by child position rather than by name.
			for (int j=0; j < partitions.transform.childCount; ++j)
			{
				NGUITools.DestroyChildren(partitions.transform.GetChild(j));
				SetGridAttrPartition(partitions.transform.GetChild(j), false);
			}
			return;
		}

		for (int j=0; j < partitions.transform.childCount; ++j)
		{
			Transform child = partitions.transform.Find ((j + 1).ToString ("D3"));
			// Records are matched by SlotNo, so a slot whose record has furniture reference 0 is
			// not cleared here and is skipped below, keeping its current content.
			Partition slot = partitionList.Find(obj => obj.SlotNo == j + 1);
			if (slot == null && child != null)
			{
				NGUITools.DestroyChildren(child);
				SetGridAttrPartition(child, false);
			}
		}

		for(int i = 0; i < partitionList.Count; ++i)
		{
			Partition obj = partitionList[i];
			if(obj.FurnitureRef == 0)
				continue;

			Blueprint.Furniture r = BlueprintStorage.Instance.Tables.Furniture[obj.FurnitureRef];
			if (r == null)
				continue;

			GameObject partition = ResourceHelper.CreateFurniture (r.BundleNumber, r.ID, r.Name);
			// SlotNo is one-based; SetPartitionSlot converts it back to the child name.
			SetPartitionSlot (obj.SlotNo - 1, partition, r.ID);
		}
	}

	/// <summary>
	/// Takes a one-based slot number and returns the slot's first child, or null when the slot is
	/// missing or empty.
	/// </summary>
	public GameObject FindPartitionBySlot(int slotNo)
	{
		Transform slot = partitions.transform.Find((slotNo).ToString("D3"));
		if (slot != null && slot.transform.childCount != 0)
			return slot.GetChild(0).gameObject;

		return null;
	}

	public void RemovePartitionBySlot(int slotNo)
	{
		Transform slot = partitions.transform.Find((slotNo).ToString("D3"));
		if (slot != null)
		{
			// The grid flag is read from the slot's own transform, so it does not depend on the
			// children destroyed next.
			SetGridAttrPartition(slot, false);
			NGUITools.DestroyChildren(slot);
		}
	}

    private void SetPartitionSlot(int index, GameObject resource, int refId)
	{
		Transform slot = partitions.transform.Find((index + 1).ToString("D3"));
		if (slot == null)
			return;

		// Any partition already in the slot is destroyed before the new one is attached.
		NGUITools.DestroyChildren (slot);
		SetGridAttrPartition(slot, true);

		Identity id = GOHelper.GetComponent<Identity> (resource);
		id.instanceID.idType = IdentifierType.Partition;
		id.instanceID.id = index + 1;
		id.refID = refId;

		// Parented with zero local position and rotation so it takes the slot's placement.
		resource.transform.parent = slot;
		resource.transform.localPosition = Vector3.zero;
		resource.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Sets or clears a partition flag on the indoor grid cell under a slot, chosen by the slot's Y
	/// rotation. East or West slots use PartitionV at (ceil x, ceil z); North or South slots use
	/// PartitionR at (ceil x, floor z). Example: local position (2.5, 0, 3.5) gives cell (3, 4) for
	/// West and (3, 3) for North. Other directions, or a missing cell, change nothing.
	/// </summary>
	private void SetGridAttrPartition(Transform child, bool isAdd)
	{
		Direction dir = Direction.Undefined;
		float angle = child.localEulerAngles.y;
		dir = MathFunctions.GetDirectionFromAngle(angle);

		if(isAdd == false)
		{
			if(dir == Direction.West || dir == Direction.East)
			{
				GridIndoorPlace grid = ManagerBase<GridSystem>.Instance.GetPlaceGridByGridPos(
					Mathf.CeilToInt(child.localPosition.x), Mathf.CeilToInt(child.localPosition.z));
				if(grid == null)
					return;
				grid.UnsetOccupant(GridOccupants.PartitionV);
			}
			else if(dir == Direction.North || dir == Direction.South)
			{
				GridIndoorPlace grid = ManagerBase<GridSystem>.Instance.GetPlaceGridByGridPos(
					Mathf.CeilToInt(child.localPosition.x), Mathf.FloorToInt(child.localPosition.z));
				if(grid == null)
					return;
				grid.UnsetOccupant(GridOccupants.PartitionR);
			}
		}
		else
		{
			if(dir == Direction.West || dir == Direction.East)
			{
				GridIndoorPlace grid = ManagerBase<GridSystem>.Instance.GetPlaceGridByGridPos(
					Mathf.CeilToInt(child.localPosition.x), Mathf.CeilToInt(child.localPosition.z));
				if(grid == null)
					return;
				grid.SetOccupant(GridOccupants.PartitionV);
			}
			else if(dir == Direction.North || dir == Direction.South)
			{
				GridIndoorPlace grid = ManagerBase<GridSystem>.Instance.GetPlaceGridByGridPos(
					Mathf.CeilToInt(child.localPosition.x), Mathf.FloorToInt(child.localPosition.z));
				if(grid == null)
					return;
				grid.SetOccupant(GridOccupants.PartitionR);
			}
		}
	}

	public void EnableWarp()
	{
		// Passing true includes inactive children, so a disabled warp is still found; only the
		// first one is toggled.
		Warp warpFloor1 = GetComponentInChildren<Warp>(true);
		if (warpFloor1 != null)
			warpFloor1.gameObject.SetActive(true);
	}

	public void DisableWarp()
	{
		Warp warpFloor1 = GetComponentInChildren<Warp>(true);
		if (warpFloor1!= null)
			warpFloor1.gameObject.SetActive(false);
	}
}
