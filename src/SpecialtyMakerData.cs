/*
 * Holds the client state of a specialty maker, together with its own lock flag for ILockable. The
 * state covers the blueprint, grid placement, the hander target with its id and acceptance, the
 * finish time and the product reference and count. Each value has its own setter. HasProduct
 * derives readiness from FinishAt and server time.
 */
using System;
using UnityEngine;


using QuavaRix;
using QuavaRix.Blueprint;

public class SpecialtyMakerData : ILockable
{
    public SpecialtyMakerData()
    {
    }
    
    bool locked;

    public long SpecialtyMakerID { get; private set; }
    public Specialty SpecialtyMakerRef { get; private set; }
    public SpecialtyMakerHanderTargetType HanderTargetType { get; private set; }
    public long HanderId { get; private set; }
    public bool HanderAccept { get; private set; }
    public System.DateTime FinishAt { get; private set; }
    public GridPos GridPos { get; private set;}
    public Direction Direction { get; private set;}

    public int ProductRef { get; private set; } 
    public Int16 ProductCount { get; private set; }

    public void Set(long specialtyMakerID, int specialtyMakerRef)
    {
        SpecialtyMakerID = specialtyMakerID;
        // The blueprint is looked up immediately, so the ref must exist in the Specialty table.
        SpecialtyMakerRef = BlueprintStorage.Instance.Tables.Specialty[specialtyMakerRef];
    }

    public void SetPos(GrPos pos, Direction direction)
    {
        // Converts the GrPos with ToGridPos before storing it.
        GridPos = pos.ToGridPos();
        Direction = direction;
    }

    public void SetFinishAt(System.DateTime finishAt)
    {
        FinishAt = finishAt;
    }

    public void SetHanderTarget(SpecialtyMakerHanderTargetType handerTargetType)
    {
        HanderTargetType = handerTargetType;
    }

    public void SetHanderId(long handerId)
    {
        HanderId = handerId;
    }

    public void SetHanderAccept(bool handerAccept)
    {
        HanderAccept = handerAccept;
    }
    
    /// <summary>
    /// Lock and IsLocked only set and read this flag; nothing else here checks it.
    /// </summary>
    public void Lock(bool locked)
    {
        this.locked = locked;
    }
    public bool IsLocked()
    {
        return locked;
    }

    public bool HasProduct()
    {
        // An unset FinishAt of DateTime default means no product. Otherwise the product is ready
        // only once FinishAt is strictly before Now, so a time equal to Now does not count yet.
        return (FinishAt != default(System.DateTime) && FinishAt < NetworkManager.Instance.Now);
    }

    public void SetProductRef(int refID)
    {
        ProductRef = refID;
    }

    public void SetProductCount(Int16 count)
    {
        ProductCount = count;
    }


}
