/*
 * Describes one placed facility: its instance ID and blueprint, grid position and facing, and
 * build state and time. The build time is compared with the network clock to tell a facility still
 * building from one waiting for completion, and the Locked flag implements ILockable.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;

//
// 시설 데이터
//

public enum FacilityPlAction // Player Action
{
    None,
    Move,
    Rotate,
    Buy
}

public class FacilityData : ILockable
{
    public FacilityData() { }

    public long FacilityID
    {
        get;
        private set;
    }

    public QuavaRix.Blueprint.Facility FacilityRef
    {
        get;
        private set;
    }

    public GridPos GridPos
    {
        get;
        private set;
    }

    public Direction Direction
    {
        get;
        private set;
    }

    public DateTime BuildAt
    {
        get;
        private set;
    }

    public FacilityState FacilityState
    {
        get;
        private set;
    }
    
    public FacilityBuildState BuildState
    {
        get;
        set;
    }

    public bool Locked
    {
        get;
        private set;
    }

    public void Set(long facilityID, int refID)
    {
        FacilityID = facilityID;
        FacilityRef = BlueprintStorage.Instance.Tables.Facility[refID];
    }

    public void SetPos(GrPos pos, Direction direction)
    {
        // Both coordinates are cast to int to form the grid position.
        this.GridPos = new GridPos((int)pos.X, (int)pos.Y);
        Direction = direction;
    }

    public void SetState(FacilityState state, DateTime buildAt)
    {
        FacilityState = state;
        BuildAt = buildAt;
    }

    public bool IsWaitForBuild()
    {
        // Still building while BuildAt is in the future; at or after BuildAt the same state means
        // building has finished but is not yet completed. Example: BuildAt 10:00 and Now 09:59
        // give true here, while Now 10:00 makes IsWaitForBuildComplete true instead.
        return (FacilityState == FacilityState.Wait_For_Build && BuildAt > NetworkManager.Instance.Now);
    }

    public bool IsWaitForBuildComplete()
    {
        return (FacilityState == FacilityState.Wait_For_Build && BuildAt <= NetworkManager.Instance.Now);
    }

    public void Lock(bool locked)
    {
        Locked = locked;
    }

    public bool IsLocked()
    {
        return Locked;
    }
}
