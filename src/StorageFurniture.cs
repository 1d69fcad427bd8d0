/*
 * Stores owned furniture keyed by reference id, splitting each entry's quantity into unused and
 * used counts. The lookups either total one entry's quantity or count the entries of a furniture
 * type. Clone builds per-item copies under the same RefID keys, while blueprint references stay
 * shared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using QuavaRix.Blueprint;

public class StorageFurnitureItemData
{
    public StorageFurnitureItemData()
    {
    }

    public int RefID { get; set; }
    public Int16 UnusedCount { get; set; }
    public Int16 UsedCount { get; set; }

    public Furniture FurnitureRef { get; set; }

    public bool IsLocked { get; set; }

    /// <summary>
    /// IsLocked is not carried over, so copies start unlocked.
    /// </summary>
    public StorageFurnitureItemData Copy()
    {
        StorageFurnitureItemData data = new StorageFurnitureItemData();
        data.RefID = this.RefID;
        data.FurnitureRef = FurnitureRef;
        data.UnusedCount = UnusedCount;
        data.UsedCount = UsedCount;
        return data;
    }

}

public class StorageFurnitureData
{
    public StorageFurnitureData()
    {
        Items = new Dictionary<int, StorageFurnitureItemData>();
    }

    public StorageType StorageType { get; set; }
    public Dictionary<int, StorageFurnitureItemData> Items { get; private set; }

    public StorageFurnitureItemData GetItem(int furnitureRefId)
    {
        StorageFurnitureItemData item;
        Items.TryGetValue(furnitureRefId, out item);
        return item;
    }

    /// <summary>
    /// Matches on FurnitureRef.ID rather than the key. For example, an entry with 3 unused and 2
    /// placed returns 5, and no match returns 0.
    /// </summary>
    public int FindItemByRefID(int furnitureRefID, StorageFurnitureItemData matchedItem = null)
    {
        foreach( KeyValuePair<int, StorageFurnitureItemData> value in Items)
        {
            if (value.Value.FurnitureRef.ID == furnitureRefID)
            {
                matchedItem = value.Value;
                return value.Value.UnusedCount + value.Value.UsedCount;
            }
        }

        return 0;
    }

    /// <summary>
    /// Counts matching entries, not quantities. For example, two chair entries holding 4 and 1
    /// pieces return 2. Matches are appended to matchedItems without clearing it, and a null list
    /// is allowed.
    /// </summary>
    public int FindItemByType(FurnitureType furnitureType, List<StorageFurnitureItemData> matchedItems)
    {
        int itemRef = 0;
        foreach( var value in Items)
        {
            if(value.Value.FurnitureRef.Type == furnitureType)
            {
                if(matchedItems != null)
                    matchedItems.Add(value.Value);
                itemRef += 1;
            }
        }

        return itemRef;
    }



    public StorageFurnitureData Clone()
    {
        StorageFurnitureData data = new StorageFurnitureData();
        foreach (var item in Items)
        {
            var newItem = item.Value.Copy();
            // Add throws if two entries share a RefID.
            data.Items.Add(newItem.RefID, newItem);
        }
        return data;
    }

}
