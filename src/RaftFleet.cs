/*
 * Keeps a set of Raft objects in step with the shared raft data. On reaching an outdoor scene,
 * CheckShipping applies the current state and box contents, then polls once a second: it redraws
 * boxes when the data's change stamp moves, switches rafts when its RaftState differs from the
 * last applied one, and in the own town marks timeouts and sends close or open requests once their
 * times pass. RunRaftState sets every raft except when departing, where only visible rafts leave.
 */
using QuavaRix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RaftFleet : MonoBehaviour, EventListener
{
    public Raft[] rafts;
    /// <summary>
    /// Head is rafts[0] and tail the last element, refreshed on every non-departing state.
    /// </summary>
    public Raft fleetHead;
    public Raft fleetTail;

    private DateTime lastBoxUpdatedAt;
    private bool paused;

	void Start ()
    {
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

    void OnDestroy ()
    {
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
    }

    public void Pause()
    {
        for (int i = 0; i < this.rafts.Length; i++)
        	this.rafts[i].Pause();
    }
    
    public void Resume()
    {
        for (int i = 0; i < this.rafts.Length; i++)
        	this.rafts[i].Resume();
    }

    private RaftState RunRaftState(RaftData raftData)
    {
        // Missing data counts as None, which hides every raft.
        RaftState state = raftData != null ? raftData.RaftState : RaftState.None;

        if (state != RaftState.Departing)
        {
            int rIdx = 0;
            for (int i = 0; i < rafts.Length; i++)
            {
                Raft raft = rafts[i];
                rIdx = i;
                raft.SetState(state);
            }
            this.fleetHead = this.rafts[0];
            // After the loop rIdx is the last index.
            this.fleetTail = this.rafts[rIdx];
        }
        else
        {
            for (int i = 0; i < rafts.Length; i++)
            {
                Raft raft = rafts[i];

                // Departing moves only rafts already active, so hidden ones stay hidden.
                if (raft.gameObject.activeSelf)
                    raft.SetState(state);
            }
        }

        return raftData != null ? raftData.RaftState : RaftState.None;
    }

    private void ApplyBoxState(RaftData raftData)
    {
        if (raftData == null)
            return;
        
        // Only the first raft shows boxes.
        Raft raft = rafts[0];

        for (int boxIndex = 0; boxIndex < 3; ++boxIndex)
        {
            // BoxNo / 10 yields a one-based box number: BoxNo 23 gives 2 and so boxIndex 1. A box
            // shows full unless an opened record exists for it.
            bool open = raftData.Boxes.Find(a => (a.BoxNo / 10) == boxIndex + 1 && a.BoxState == RaftBoxState.Opened) != null;
            raft.SetBoxState(boxIndex, !open);
        }

        // Stored so the loop redraws boxes only when the data's stamp moves.
        this.lastBoxUpdatedAt = raftData.ChangedAt;
    }

    IEnumerator CheckShipping(bool townConfigured)
    {
        RaftData raftData = ManagerBase<DataManager>.Instance.GetRaft();
        RaftState currentState = RaftState.None;

        if (townConfigured == true)
        {
            currentState = RunRaftState(raftData);
            ApplyBoxState(raftData);

            // One second passes before polling starts.
            yield return new WaitForSeconds(1f);
        }
        else
        {
            if (raftData != null)
                currentState = raftData.RaftState;
        }

        while (true)
        {
            raftData = ManagerBase<DataManager>.Instance.GetRaft();

            // Locked data is skipped for the whole tick.
            if (raftData != null && raftData.Locked == false)
            {
                if (this.lastBoxUpdatedAt != raftData.ChangedAt)
                {
                    ApplyBoxState(raftData);
                }

                if (ManagerBase<DataManager>.Instance.IsInMyTown() == true)
                {
                    if (raftData.State == QuavaRix.RaftState.Playing
                        && raftData.WillCloseAt < ManagerBase<NetworkManager>.Instance.Now
                        && raftData.RaftState != RaftState.AnchoredTimeOut)
                    {
                        // The state is set before the request so later ticks do not resend it; the
                        // loop's comparison then applies AnchoredTimeOut, which no Raft.SetState
                        // case handles, so rafts stay put with only their stored state changed.
                        raftData.RaftState = RaftState.AnchoredTimeOut;
                        NetworkHelper.SendRaftClose(0, 0, true);
                    }

                    if (raftData.State == QuavaRix.RaftState.Waiting
                        && raftData.WillOpenAt < ManagerBase<NetworkManager>.Instance.Now
                        && raftData.RaftState != RaftState.NoneTimeOut)
                    {
                        // Same pattern for opening: marked first, so one request per timeout.
                        raftData.RaftState = RaftState.NoneTimeOut;
                        NetworkHelper.SendRaftOpen(null);
                    }
                }

                // RunRaftState returns the data's state, so currentState matches it until the data
                // changes again.
                if (currentState != raftData.RaftState)
                {
                    currentState = this.RunRaftState(raftData);
                }           	
            }

            yield return new WaitForSeconds(1f);
        }       
    }

    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;

            if (eventType == E_WORLD_EVENT.SCENE_CHANGED && ManagerBase<DataManager>.Instance.IsOutdoor())
            {
                // The loop never exits by itself; it ends only when Unity stops this component's
                // coroutines.
                StartCoroutine(CheckShipping(true));
            }
        }

        // Every message returns false.
        return false;
    }
}
