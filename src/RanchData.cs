using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

/// <summary>
/// A placed ranch: identity, grid position, facing, build timer and the numbers of the livestock
/// kept in it; Locked is set while a request about it is on its way. The livestock themselves
/// are held by DataManager, keyed by ranch and animal number.
/// </summary>
public class RanchData : ILockable
{
    /// <summary>
    /// State names used by the ranch actions: a Building ranch waits for its construction.
    /// </summary>
    public static class State
    {
        public const RanchState Building = RanchState.WaitForBuild;
    }

    public RanchData() { }

    public long RanchID
    {
        get;
        private set;
    }

    public QuavaRix.Blueprint.Ranch RanchRef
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

    public RanchState RanchState
    {
        get;
        private set;
    }

    public RanchBuildState BuildState
    {
        get;
        set;
    }

    public bool Locked
    {
        get;
        private set;
    }

    public List<short> Livestocks
    {
        get { return livestocks; }
    }

    private List<short> livestocks = new List<short>();

    /// <summary>
    /// Only sets identity and blueprint. Position and build state need SetPos and SetState.
    /// </summary>
    public void Set(int ranchID, int refID)
    {
        RanchID = ranchID;
        RanchRef = BlueprintStorage.Instance.Tables.Ranch[refID];
    }

    public void SetPos(GrPos pos, Direction direction)
    {
        this.GridPos = new GridPos((int)pos.X, (int)pos.Y);
        Direction = direction;
    }

    public void SetState(RanchState state, DateTime buildAt)
    {
        RanchState = state;
        BuildAt = buildAt;
    }

    /// <summary>
    /// Both checks use network time. For a ranch waiting for its build exactly one of them is
    /// true, and BuildAt equal to now counts as ready to complete.
    /// </summary>
    public bool IsWaitForBuild()
    {
        return (RanchState == RanchState.WaitForBuild && BuildAt > NetworkManager.Instance.Now);
    }

    public bool IsWaitForBuildComplete()
    {
        return (RanchState == RanchState.WaitForBuild && BuildAt <= NetworkManager.Instance.Now);
    }

    /// <summary>
    /// A number already kept is not added twice.
    /// </summary>
    public void AddLivestock(short livestockNo)
    {
        if (!livestocks.Contains(livestockNo))
        {
            livestocks.Add(livestockNo);
        }
    }

    public void RemoveLivestock(short livestockNo)
    {
        livestocks.Remove(livestockNo);
    }

    public bool HasLivestock(short livestockNo)
    {
        return livestocks.Contains(livestockNo);
    }

    /// <summary>
    /// Full once it keeps as many livestock as its blueprint allows.
    /// </summary>
    public bool IsFull()
    {
        return livestocks.Count >= RanchRef.MaxLivestockQty;
    }

    /// <summary>
    /// The first kept livestock (in the order they were added) that matches, or null.
    /// </summary>
    public LivestockData FindLivestock(Predicate<LivestockData> match)
    {
        List<LivestockData> found = FindLivestocks(match);
        return found.Count > 0 ? found[0] : null;
    }

    public List<LivestockData> FindLivestocks(Predicate<LivestockData> match)
    {
        List<LivestockData> found = new List<LivestockData>();
        foreach (short livestockNo in livestocks)
        {
            LivestockData data = ManagerBase<DataManager>.Instance.GetLivestock((int)RanchID, livestockNo);
            if (data != null && match(data))
            {
                found.Add(data);
            }
        }
        return found;
    }

    public int CalcLivestockCountHasProduct()
    {
        return FindLivestocks(data => data.HasProduct()).Count;
    }

    public int CalcHungryLivestockCount()
    {
        return FindLivestocks(data => data.IsHungry()).Count;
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
