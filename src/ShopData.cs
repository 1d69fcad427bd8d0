/*
 * Extends BuildingData with a shop's blueprint, its displayed items and their expiry time. It also
 * keeps a changed flag that is tied to locally saved expiry times. In the player's own town, a new
 * display list marks the shop changed unless the expiry matches the saved one and has not passed
 * yet. Clearing ShopChanged writes the current DpExpireAt back to local storage under the shop id.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Shop = QuavaRix.Blueprint.Shop;

public class ShopData : BuildingData
{
    public ShopData()
    {

    }
    
    public Shop ShopRef { get; private set; }
    public List<ShopItem> DpItems { get; private set; }
    public System.DateTime DpExpireAt { get; private set; }
    
    bool isShopChanged;
    public bool ShopChanged
    {
        get { return isShopChanged; }
        // Setting the flag to false persists DpExpireAt through SaveExpireTime. Setting it to true
        // saves nothing.
        set
        {
            isShopChanged = value;
            if (!isShopChanged)
                SaveExpireTime();
        }
    }

    public ShopInteriorData InteriorData { get; private set; }

    /// <summary>
    /// The interior id reuses buildingRefID. SetShopRefID must run after base.Set because it also
    /// calls SetInteriorId and loads the ShopRef that BGM depends on.
    /// </summary>
    public ShopData Set(int shopNo, int buildingRefID, GrPos pos, Direction direction)
    {
        base.Set(new InstanceID(IdentifierType.Shop, shopNo), new InstanceID(IdentifierType.ShopInterior, buildingRefID), pos, direction);
        SetShopRefID(buildingRefID);

        return this;
    }

    public void SetShopRefID(int buildingRefID)
    {
        SetInteriorId(buildingRefID);

        ShopRef = BlueprintStorage.Instance.Tables.Shop[buildingRefID];
        BGM = ShopRef.BGM;
    }

    public void SetInteriorData(ShopInteriorData interiorData)
    {
        InteriorData = interiorData;
    }

    /// <summary>
    /// Items and expiry are always stored, but the change check only runs in the player's own town.
    /// </summary>
    public void SetShopDpItems(List<ShopItem> items, DateTime dpExpireAt)
    {
        DpItems = items;
        DpExpireAt = dpExpireAt;

        if (DataManager.Instance.IsInMyTown() == false)
            return;

        string shopNo = ShopRef.ID.ToString();
        var savedTime = DataManager.Instance.GetLocal().GetShopUpdateTime(shopNo);
        // The times are compared by their ToString text. For example, if the saved and new expiry
        // print the same and lie an hour ahead, the flag stays unchanged. If that expiry has
        // already passed, the shop is marked changed.
        if (dpExpireAt == DateTime.MinValue
            || (savedTime.ToString() == dpExpireAt.ToString() && dpExpireAt > NetworkManager.Instance.Now))
            return;

        // Assigns the field directly so SaveExpireTime is not triggered here.
        isShopChanged = true;
    }

    public void SetShopDpItemState(int slotNo, ShopItemState state, long buyerId)
    {
        if (DpItems == null)
            return;

        // The loop does not stop at the first match, so every item sharing the slot number is
        // updated.
        for (int i = 0; i < DpItems.Count; i++)
        {
            if (DpItems[i].SlotNo != slotNo)
                continue;

            DpItems[i].State = state;
            DpItems[i].BuyerId = buyerId;
        }
    }

    void SaveExpireTime()
    {
        if (DataManager.Instance.IsInMyTown() == false)
            return;

        string shopNo = ShopRef.ID.ToString();
        LocalSavingProperty localSaving = DataManager.Instance.GetLocal();
        localSaving.SetShopUpdateTime(shopNo, DpExpireAt);
    }

}
