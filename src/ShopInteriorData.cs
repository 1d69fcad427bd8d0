/*
 * Binds a shop interior to its building group ID and interior ID, then caches the Shop blueprint
 * row for that interior ID.
 */
#pragma warning disable 0108
using QuavaRix;
using QuavaRix.Blueprint;

public class ShopInteriorData : InteriorData
{
    public QuavaRix.Blueprint.Shop BuildingInteriorRef { get; private set; }    

    public void Set(int buildingGroupId, int buildingRefId)
    {
        base.Set(new InstanceID(IdentifierType.Shop, buildingGroupId), 
            new InstanceID(IdentifierType.ShopInterior, buildingRefId));

        BuildingInteriorRef = BlueprintStorage.Instance.Tables.Shop[buildingRefId];
    }
}
