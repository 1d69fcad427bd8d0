/*
 * Binds beauty shop interior data to the shared interior base: the constructor stores the data and
 * spawns at once, and the reference id, resource name and bundle number are all read from
 * BuildingInteriorRef.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class BeautyShopInteriorController : InteriorController
{
    protected BeautyShopInteriorData lData;
    
    public BeautyShopInteriorController(BeautyShopInteriorData lData)
        : base(lData.InteriorId)
    {
        this.lData = lData;
        Spawn();
    }

    protected override int RefId
    {
        get
        {
            return lData.BuildingInteriorRef.ID;
        }
    }

    protected override string ResName
    {
        get
        {
            return lData.BuildingInteriorRef.Interior;
        }
    }

    protected override int BundleNumber
    {
        get
        {
            return lData.BuildingInteriorRef.BundleNumber;
        }
    }

    public BeautyShopInteriorData GetInteriorData()
    {
        return this.lData;
    }
}
