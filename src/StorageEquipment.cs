/*
 * Stores owned equipment keyed by reference id, each entry holding a count and its blueprint.
 * Clone builds a new dictionary of per-item copies, so editing the clone's entries leaves the
 * originals alone, while blueprint references stay shared.
 */
using System.Collections.Generic;

public class StorageEquipmentItemData
{
    public StorageEquipmentItemData()
    {
    }

    public int RefID { get; set; }
    public short ItemCount { get; set; }

    public QuavaRix.Blueprint.Equipment EquipmentRef { get; set; }

    public bool IsLocked { get; set; }

    /// <summary>
    /// RefID, EquipmentRef and ItemCount are carried over, and IsLocked starts false.
    /// </summary>
    public StorageEquipmentItemData Copy()
    {
        StorageEquipmentItemData data = new StorageEquipmentItemData();
        data.RefID = RefID;
        data.EquipmentRef = EquipmentRef;
        data.ItemCount = ItemCount;
        return data;
    }
}


public class StorageEquipmentData
{
    public StorageEquipmentData()
    {
        Items = new Dictionary<int, StorageEquipmentItemData>();
    }

    public StorageType StorageType { get; set; }
    public Dictionary<int, StorageEquipmentItemData> Items { get; private set; }

    public StorageEquipmentItemData GetItem(int equipmentRefID)
    {
        StorageEquipmentItemData item;
        Items.TryGetValue(equipmentRefID, out item);
        return item;
    }


    /// <summary>
    /// Scans the entries by EquipmentRef.ID instead of the dictionary key and returns the first
    /// match's count, or 0 when there is none. Every entry needs a non-null EquipmentRef.
    /// </summary>
    public int FindItemByRefID(int equipmentRefID, StorageEquipmentItemData matchedItem = null)
    {
        foreach( KeyValuePair<int, StorageEquipmentItemData> value in Items)
        {
            if (value.Value.EquipmentRef.ID == equipmentRefID)
            {
                matchedItem = value.Value;
                return value.Value.ItemCount;
            }
        }

        return 0;
    }


    public StorageEquipmentData Clone()
    {
        StorageEquipmentData data = new StorageEquipmentData();

        foreach (var item in Items)
        {
            var newItem = item.Value.Copy();
            // The copies are re-keyed by their RefID, so a duplicate RefID throws from Add.
            data.Items.Add(newItem.RefID, newItem);
        }
        return data;
    }

}
