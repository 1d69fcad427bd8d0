/*
 * Drives a house interior: most methods forward to the HouseInterior component on the interior
 * object and do nothing when that object is null. ApplyRoomDeco applies the decoration stored in
 * HouseInteriorData, first initialising the walls, then setting wallpaper, linoleum and
 * partitions, and finally creating a furniture controller for each deco item. The slot setters
 * copy the loaded material before handing it over and fall back to the house blueprint's default
 * when the furniture id gives no blueprint.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class HouseInteriorController : InteriorController
{
    protected HouseInteriorData lData;
    
    public HouseInteriorController(HouseInteriorData lData)
        : base(lData.InteriorId)
    {
        this.lData = lData;
        Spawn();
    }

    /// <summary>
    /// Reference id, resource name and bundle number come from the house blueprint rather than a
    /// building interior reference.
    /// </summary>
    protected override int RefId
    {
        get
        {
            return lData.HouseRef.ID;
        }
    }

    protected override string ResName
    {
        get
        {
            return lData.HouseRef.InteriorName;
        }
    }

    protected override int BundleNumber
    {
        get
        {
            return lData.HouseRef.BundleNumber;
        }
    }

    /// <summary>
    /// Needs interiorObject to be loaded, as it is used without a null check; ApplyRoomDeco is its
    /// only caller.
    /// </summary>
    private void InitializeWall()
    {
        this.interiorObject.GetComponent<HouseInterior>().InitializeWall();
    }

    public void SetWallpaper(List<QuavaRix.WallPaper> wallpapers)
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().SetWallpaper(wallpapers);
        }
    }

    /// <summary>
    /// Looks up the furniture blueprint and passes its bundle, name and id to HouseInterior.
    /// </summary>
    public void SetWallpaperAll(int furnitureRef)
    {
        if (interiorObject != null)
        {
            QuavaRix.Blueprint.Furniture wallpaperRef = BlueprintStorage.Instance.Tables.Furniture[furnitureRef];
            this.interiorObject.GetComponent<HouseInterior>().SetWallpaperAll(wallpaperRef.BundleNumber, wallpaperRef.Name, wallpaperRef.ID);
        }
    }

    public void SetWallpaperBySlot(int slotNo, int furnitureRef)
    {
        if (interiorObject != null)
        {
            var wallpaperRef = BlueprintStorage.Instance.Tables.Furniture[furnitureRef];
            // When the furniture id yields no blueprint, the wallpaper of the house blueprint for
            // the current world scene's interior is used instead.
            if (wallpaperRef == null)
            {
                QuavaRix.Blueprint.House houseRef = BlueprintStorage.Instance.Tables.House[ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID];
                wallpaperRef = BlueprintStorage.Instance.Tables.Furniture[houseRef.WallPaperID];
            }

            // A new Material copied from the loaded one is passed, so changes made to the slot
            // leave the loaded asset untouched. Slots are 1-based here and 0-based in
            // HouseInterior, so slot 1 becomes index 0.
            Material originMat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, wallpaperRef.BundleNumber, wallpaperRef.Name, typeof(Material)) as Material;
            Material mat = new Material(originMat);

            this.interiorObject.GetComponent<HouseInterior>().SetWallpaperSlot(slotNo - 1, mat, wallpaperRef.ID);
        }
    }

    public void SetLinoleum(List<QuavaRix.Linoleum> linoleums)
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().SetLinoleum(linoleums);
        }
    }

    public void SetLinoleumAll(int furnitureRef)
    {
        if (interiorObject != null)
        {
            QuavaRix.Blueprint.Furniture linoleumRef = BlueprintStorage.Instance.Tables.Furniture[furnitureRef];
            
            this.interiorObject.GetComponent<HouseInterior>().SetLinoleumAll(linoleumRef.BundleNumber, linoleumRef.Name, linoleumRef.ID);
        }
    }

    public void SetLinoleumBySlot(int slotNo, int furnitureRef)
    {
        if (interiorObject != null)
        {
            QuavaRix.Blueprint.Furniture linoleumRef = BlueprintStorage.Instance.Tables.Furniture[furnitureRef];
            // Same fallback as for wallpaper, using the house's LinoleumID.
            if (linoleumRef == null)
            {
                QuavaRix.Blueprint.House houseRef = BlueprintStorage.Instance.Tables.House[ManagerBase<DataManager>.Instance.GetWorldScene().InteriorRefID];
                linoleumRef = BlueprintStorage.Instance.Tables.Furniture[houseRef.LinoleumID];
            }
            
            // The material is copied and the slot shifted to 0-based, as for wallpaper.
            Material originMat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, linoleumRef.BundleNumber, linoleumRef.Name, typeof(Material)) as Material;
            Material mat = new Material(originMat);

            this.interiorObject.GetComponent<HouseInterior>().SetLinoleumSlot(slotNo - 1, mat, linoleumRef.ID);
        }
    }

    public void SetPartition(List<QuavaRix.Partition> partitions)
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().SetPartition(partitions);
        }
    }

    /// <summary>
    /// The slot number is passed through unchanged here, unlike in the wallpaper and linoleum slot
    /// setters.
    /// </summary>
    public GameObject FindPartitionBySlot(int slotNo)
    {
        if (interiorObject != null)
        {
            return this.interiorObject.GetComponent<HouseInterior>().FindPartitionBySlot(slotNo);
        }

        return null;
    }

    public void RemovePartitionBySlot(int slotNo)
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().RemovePartitionBySlot(slotNo);
        }
    }

    /// <summary>
    /// Release and Combine each act on the walls first, then the floors.
    /// </summary>
    public void ReleaseLinoleumWallpaper()
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().ReleaseWalls();
            this.interiorObject.GetComponent<HouseInterior>().ReleaseFloors();
        }
    }

    public void CombineLinoleumWallpaper()
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().CombineWalls();
            this.interiorObject.GetComponent<HouseInterior>().CombineFloors();
        }
    }

    public void EnableWarp()
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().EnableWarp();
        }
    }

    public void DisableWarp()
    {
        if (interiorObject != null)
        {
            this.interiorObject.GetComponent<HouseInterior>().DisableWarp();
        }
    }

    public void ApplyRoomDeco()
    {
        // InitializeWall runs before the wallpaper, linoleum and partition lists are applied.
        this.InitializeWall();
        SetWallpaper(this.lData.WallpaperList);
        SetLinoleum(this.lData.LinoleumList);
        SetPartition(this.lData.PartitionList);

        if (this.lData.DecoList != null)
        {
            // Each deco item becomes furniture data with a Furniture instance id from its item
            // number, plus its blueprint, position and direction. It is then handed to
            // FurnitureManager, which may reuse an existing controller keyed by that id type with
            // id 0.
            foreach (QuavaRix.DecoItem decoInfo in this.lData.DecoList)
            {
                FurnitureData decoFurnitureData = new FurnitureData();
                decoFurnitureData.Set(new InstanceID(IdentifierType.Furniture, decoInfo.ItemNo), decoInfo.ItemRef);
                decoFurnitureData.SetPos(decoInfo.Pos, decoInfo.Direction);
                ManagerBase<FurnitureManager>.Instance.CreateController(decoFurnitureData);
            }
        }
    }
}
