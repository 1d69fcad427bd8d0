/*
 * Defines the interior base that pairs a building ID with an interior ID, a comparer for
 * InstanceID keys, and the house interior that keeps per-slot linoleum, wallpaper and partition
 * lists plus decorations. Set methods replace a whole list, Add methods merge entries by SlotNo,
 * and the Remove and SetAll methods edit the current list in place.
 */
#pragma warning disable 0108
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class InstanceIDKeyComparer : IEqualityComparer<InstanceID>
{
    /// <summary>
    /// Two IDs are equal when both idType and id match; GetHashCode defers to InstanceID's own
    /// hash.
    /// </summary>
    public bool Equals(InstanceID lhs, InstanceID rhs)
    {
        return lhs.idType == rhs.idType && lhs.id == rhs.id;
    }

    public int GetHashCode(InstanceID obj)
    {
        return obj.GetHashCode();
    }
}

public class InteriorData
{
    public InstanceID BuildingId { get; private set; }
    public InstanceID InteriorId { get; private set; }

    /// <summary>
    /// Virtual so subclasses can extend it; each subclass shown builds both IDs in its own Set
    /// overload and passes them here.
    /// </summary>
    public virtual void Set(InstanceID buildingId, InstanceID interiorId)
    {
        BuildingId = buildingId;
        InteriorId = interiorId;
    }
}

public class HouseInteriorData : InteriorData
{
    public QuavaRix.Blueprint.House HouseRef { get; private set; }
    public List<QuavaRix.Linoleum> LinoleumList { get; private set; }
    public List<QuavaRix.WallPaper> WallpaperList { get; private set; }
    public List<QuavaRix.Partition> PartitionList { get; private set; }
    public List<QuavaRix.DecoItem> DecoList { get; private set; }    

    public void Set(long buildingGroupID, int houseRefID)
    {
        base.Set(new InstanceID(IdentifierType.House, buildingGroupID),
            new InstanceID(IdentifierType.HouseInterior, houseRefID));

        HouseRef = BlueprintStorage.Instance.Tables.House[houseRefID];
    }
    
    public void SetDecoItems(List<QuavaRix.DecoItem> items)
    {
        // A null argument yields an empty list, so later Find and Add calls have a list to work
        // on; a non-null list is kept by reference, not copied.
        DecoList = items ?? new List<QuavaRix.DecoItem>();
    }

    public void SetLinoleums(List<QuavaRix.Linoleum> items)
    {
        LinoleumList = items ?? new List<QuavaRix.Linoleum>();
    }

    public void AddLinoleums(List<QuavaRix.Linoleum> items)
    {
        if (LinoleumList == null)
            LinoleumList = new List<Linoleum>();

        for (var i = 0; i < items.Count; i++)
        {
            // Merge by slot: an unknown SlotNo is appended, a known one only has its FurnitureRef
            // overwritten. Example: existing slot 3 with ref 10 plus incoming slot 3 with ref 20
            // leaves one slot 3 with ref 20.
            var slot = LinoleumList.Find(obj => obj.SlotNo == items[i].SlotNo);
            if (slot == null)
            {
                LinoleumList.Add(items[i]);
            }
            else
            {
                slot.FurnitureRef = items[i].FurnitureRef;
            }
        }
    }

    public void SetAllLinoleumByRef(int linoleumRef)
    {
        if (LinoleumList == null)
            return;

        // Appends one entry for each slot from 1 to HouseRef.LinoleumSlotCount; entries already in
        // the list are not cleared first. Does nothing while the list is null.
        for(int i = 1; i <= HouseRef.LinoleumSlotCount; ++i)
        {
            LinoleumList.Add(new Linoleum() {
                SlotNo = (short)i,
                FurnitureRef = linoleumRef
            });
        }
    }

    public void RemoveLinoleumByRef(int linoleumRef)
    {
        if (LinoleumList == null)
            return;

        for(int i = 0; i< LinoleumList.Count; ++i)
        {
            // Matching slots stay in the list with FurnitureRef 0 rather than being removed.
            if (LinoleumList[i].FurnitureRef == linoleumRef)
                LinoleumList[i].FurnitureRef = 0;
        }
    }

    public void RemoveAllLinoleums()
    {
        LinoleumList.Clear();
    }

    public void SetWallpapers(List<QuavaRix.WallPaper> items)
    {
        WallpaperList = items ?? new List<QuavaRix.WallPaper>();
    }

    public void AddWallpapers(List<QuavaRix.WallPaper> items)
    {
        if (WallpaperList == null)
            WallpaperList = new List<WallPaper>();

        for (var i = 0; i < items.Count; i++)
        {
            // Same slot merge as AddLinoleums.
            var slot = WallpaperList.Find(obj => obj.SlotNo == items[i].SlotNo);
            if (slot == null)
            {
                WallpaperList.Add(items[i]);
            }
            else
            {
                slot.FurnitureRef = items[i].FurnitureRef;
            }
        }
    }

    public void SetAllWallpaperByRef(int wallpaperRef)
    {
        if (WallpaperList == null)
            return;

        // Slots numbered 1 to WallPaperSlotCount are appended without clearing existing entries.
        for (int i = 1; i <= HouseRef.WallPaperSlotCount; ++i)
        {
            WallpaperList.Add(new WallPaper()
            {
                SlotNo = (short)i,
                FurnitureRef = wallpaperRef
            });
        }
    }

    public void RemoveWallpaperByRef(int wallpaperRef)
    {
        if (WallpaperList == null)
            return;

        for (int i = 0; i < WallpaperList.Count; ++i)
        {
            if (WallpaperList[i].FurnitureRef == wallpaperRef)
                WallpaperList[i].FurnitureRef = 0;
        }
    }

    public void RemoveAllWallpapers()
    {
        WallpaperList.Clear();
    }

    public void SetParitions(List<Partition> items)
    {
        PartitionList = items ?? new List<QuavaRix.Partition>();
    }

    public void AddParitions(List<Partition> items)
    {
        if (PartitionList == null)
            PartitionList = new List<Partition>();

        for (var i = 0; i < items.Count; i++)
        {
            // Unlike linoleum and wallpaper, an incoming FurnitureRef of 0 removes the partition
            // slot instead of storing an empty ref.
            if (items[i].FurnitureRef == 0)
            {
                //파티션슬롯 제거
                RemoveParitionSlot(items[i].SlotNo);
            }
            else
            {
                var slot = PartitionList.Find(obj => obj.SlotNo == items[i].SlotNo);
                if (slot == null)
                {            
                    PartitionList.Add(items[i]);
                }
                else
                {
                    slot.FurnitureRef = items[i].FurnitureRef;
                }
            }
        }
    }

    public void RemoveParitionSlot(short slotNo)
    {
        if (PartitionList == null)
            return;

        // Slot number 0 is ignored; only the first entry with the slot number is removed.
        if (slotNo == 0)
            return;

        var slot = PartitionList.Find(obj => obj.SlotNo == slotNo);

        if (slot == null)
            return;

        PartitionList.Remove(slot);
    }

    public void RemoveParitionByRef(int paritionRef)
    {
        if (PartitionList == null)
            return;

        // Matches are collected first so the list is not changed during the scan; every partition
        // with the ref is removed, not blanked.
        List<QuavaRix.Partition> removeList = new List<Partition>();
        
        for (int i = 0; i < PartitionList.Count; ++i)
        {
            if (PartitionList[i].FurnitureRef == paritionRef)
                removeList.Add(PartitionList[i]);
        }

        for(var i = 0; i < removeList.Count; i++)
        {
            PartitionList.Remove(removeList[i]);
        }
    }

    public void RemoveAllParitions()
    {
        PartitionList.Clear();
    }
}
