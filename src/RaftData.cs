using System;
using System.Collections.Generic;
using QuavaRix;

/// <summary>
/// The town's raft order as the client keeps it: the server's state, times, columns and boxes,
/// plus RaftState, the stage the raft fleet at the dock shows (sailing in, anchored, leaving...).
/// Locked is set while a request about the raft is on its way.
/// </summary>
public class RaftData
{
    public RaftData(QuavaRix.Raft raft)
    {
        RaftOrderRefID = raft.RaftOrderRef;
        State = raft.State;
        WillOpenAt = raft.WillOpenAt;
        WillCloseAt = raft.WillCloseAt;
        Columns = raft.Columns ?? new List<RaftColumn>();
        Boxes = raft.Boxes ?? new List<RaftBox>();
        SetDirty();
    }

    public int RaftOrderRefID { get; private set; }

    public QuavaRix.RaftState State { get; set; }

    public DateTime WillOpenAt { get; set; }

    public DateTime WillCloseAt { get; set; }

    public List<RaftColumn> Columns { get; private set; }

    public List<RaftBox> Boxes { get; private set; }

    public global::RaftState RaftState { get; set; }

    public bool Locked { get; set; }

    /// <summary>
    /// Time of the last change of state or boxes, so the dock sees that the boxes must be shown
    /// again.
    /// </summary>
    public DateTime ChangedAt { get; private set; }

    public void SetDirty()
    {
        ChangedAt = DateTime.Now;
    }

    /// <summary>
    /// Stage shown when the raft is first known: a playing raft is anchored (timed out once its
    /// closing time has passed), any other is away (the fleet's check times it out, sending its open
    /// request, once its opening time has passed).
    /// </summary>
    public void SetInitialRaftState()
    {
        DateTime now = NetworkManager.Instance.Now;
        if (State == QuavaRix.RaftState.Playing)
        {
            RaftState = WillCloseAt < now ? global::RaftState.AnchoredTimeOut : global::RaftState.Anchored;
        }
        else
        {
            RaftState = global::RaftState.None;
        }
    }

    /// <summary>
    /// Stage the raft fleet plays next; the dock picks it up on its next check. A new raft (Insert)
    /// or a restocked one (Restock) sails in; any other stage asked for keeps the current one.
    /// </summary>
    public void SetNextRaftState(global::RaftState next)
    {
        if (next == global::RaftState.Insert || next == global::RaftState.Restock)
        {
            RaftState = global::RaftState.Arriving;
        }
        SetDirty();
    }

    /// <summary>
    /// A visitor can help while the raft is playing and not past its closing time, and some box
    /// still asks for help that no one has given.
    /// </summary>
    public bool IsCanHelp()
    {
        if (State != QuavaRix.RaftState.Playing || WillCloseAt < NetworkManager.Instance.Now)
        {
            return false;
        }
        return Boxes.Exists(box => box.BoxState != RaftBoxState.Closed && box.HelpState == RaftBoxHelpState.NeedHelp && box.HelperId == 0);
    }
}
