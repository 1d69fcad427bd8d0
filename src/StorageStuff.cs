/*
 * Stores stuff items with capacity tracking. Changing a count, the lock, the total, the capacity
 * or the warehouse ref stamps a ChangedAt time using local DateTime.Now, which lets readers detect
 * updates. Capacity checks compare TotalCount with Capacity, and FxTotalCount is a separately held
 * total that ResetFX resynchronises.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using QuavaRix;
using QuavaRix.Blueprint;

public class StorageStuffItemData
{
    short _reservedCount;
    short _count;
    bool _equipped;
    bool _isLocked;

    public StorageStuffItemData()
    {
    }

    public Int16 Count { get { return _count; }
        // Every write, even of the same value, refreshes ChangedAt.
        set { _count = value; ChangedAt = DateTime.Now; } }

    public QuavaRix.Blueprint.Stuff StuffRef { get; set; }

    public bool IsLocked { get { return _isLocked; } set { _isLocked = value; ChangedAt = DateTime.Now; } }

    public DateTime ChangedAt { get; set; }

    /// <summary>
    /// Count is assigned through its setter, so the copy's ChangedAt is the copy time. IsLocked is
    /// not carried over.
    /// </summary>
    public StorageStuffItemData Copy()
    {
        StorageStuffItemData data = new StorageStuffItemData();
        data.Count = this.Count;
        data.StuffRef = this.StuffRef;

        return data;
    }

}

public class StorageStuffData
{
    int _totalCount;
    int _capacity;
    int _wareHouseRef;
    /// <summary>
    /// Starts at MinValue so that any later change compares as newer.
    /// </summary>
    public DateTime ChangedAt = DateTime.MinValue;

    public StorageStuffData()
    {
        Items = new Dictionary<int, StorageStuffItemData>();
    }

    public StorageType StorageType { get; set; }

    public int TotalCount {
        get { return _totalCount; }
        set { _totalCount = value; ChangedAt = DateTime.Now; }
    }

    public int Capacity { get { return _capacity; }
        set { _capacity = value;  ChangedAt = DateTime.Now; } }

    public int WareHouseRef { get { return _wareHouseRef; }
        set { _wareHouseRef = value; ChangedAt = DateTime.Now; } }

    public int FxTotalCount { get; set; }


    public bool CapacityLocked { get; set; }
    public Dictionary<int, StorageStuffItemData> Items { get; private set; }

    /// <summary>
    /// Matches on StuffRef.ID instead of the key and returns whether the first match holds at least
    /// count. For example, holding 3 answers true for 3 and false for 4.
    /// </summary>
    public bool HasItem(int stuffRefID, int count)
    {
        foreach(var pair in Items)
        {
            if (pair.Value.StuffRef.ID == stuffRefID)
                return count <= pair.Value.Count;
        }

        return false;
    }

    public StorageStuffItemData GetItem(int stuffRefID)
    {
        StorageStuffItemData item;
        Items.TryGetValue(stuffRefID, out item);

        return item;
    }

    /// <summary>
    /// matchedItems is never filled here; the result is the keyed entry's count, or 0.
    /// </summary>
    public int FindItemByRefID(int stuffRefID, List<StorageStuffItemData> matchedItems = null)
    {
        int itemCount = 0;
        StorageStuffItemData item = GetItem(stuffRefID);

        if (item != null)
        {
            itemCount = item.Count;
        }

        return itemCount;
    }

    /// <summary>
    /// Without the flag, 10 of 10 gives false. With it, the check allows for one item being
    /// consumed first, so 10 of 10 gives true since 9 is less than 10.
    /// </summary>
    public bool CanAcquireItem(bool whenConsumeOne = false)
    {
        // 한개라도 획득 가능한지 여부. 

        if (whenConsumeOne)
            return (TotalCount - 1) < Capacity;

        return (TotalCount < Capacity);
    }

    public bool CanInsertToStorage(int itemCapacity)
    {
        if (itemCapacity == 0)
            return true; // NOTE: 용량이 0이면 체크할 필요 없는 아이템 => true

        // For example, TotalCount 8 and Capacity 10 accept an item of size 2 but refuse one of
        // size 3.
        return (TotalCount + itemCapacity <= Capacity);
    }

    public StorageStuffData Clone()
    {
        StorageStuffData data = new StorageStuffData();
        foreach (var item in Items)
        {
            var newItem = item.Value.Copy();
            // Copies are keyed by StuffRef.ID, so every item needs a blueprint, and a duplicate id
            // throws.
            data.Items.Add(newItem.StuffRef.ID, newItem);
        }

        // Writing the backing fields directly skips the setters, so the clone's ChangedAt stays
        // MinValue.
        data._totalCount = this.TotalCount;
        data._capacity = this.Capacity;
        data._wareHouseRef = this.WareHouseRef;

        // The clone's display total starts equal to the real total rather than copying
        // FxTotalCount.
        data.FxTotalCount = TotalCount;

        return data;
    }

    public void ResetFX()
    {
        FxTotalCount = TotalCount;
    }

}
