/*
 * Binds a beauty shop interior to its building group ID and interior ID, then caches the
 * BeautyShop blueprint row for that interior ID.
 */
#pragma warning disable 0108
using QuavaRix;
using QuavaRix.Blueprint;

public class BeautyShopInteriorData : InteriorData
{
    public QuavaRix.Blueprint.BeautyShop BuildingInteriorRef { get; private set; }

    public void Set(int buildingGroupId, int buildingRefId)
    {
        base.Set(new InstanceID(IdentifierType.BeautyShop, buildingGroupId), 
            new InstanceID(IdentifierType.BeautyShopInterior, buildingRefId));

        BuildingInteriorRef = BlueprintStorage.Instance.Tables.BeautyShop[buildingRefId];
    }
}
