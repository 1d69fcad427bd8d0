/*
 * Cell data for one PropStoreSlot: ItemRefId is the row looked up for its StoreItemType, a nonzero
 * PickItemId selects the pick layout, and Selected chooses the focus background.
 */
using System;
using QuavaRix;

public class StoreItemData : IReuseCellData
{
    public StoreItemData(int index, StoreItemType storeItemType, int itemRefId, int pickItemId, bool selected)
    {
        Index = index;
        StoreItemType = storeItemType;
        ItemRefId = itemRefId;
        PickItemId = pickItemId;
        Selected = selected;
    }

    public int Index { get; set; }
    public StoreItemType StoreItemType { get; set; }
    public int ItemRefId { get; set; }
    public int PickItemId { get; set; }
    public bool Selected { get; set; }
}
