/*
 * Shows the contest's top three players in slots drawn from a pool made of this view's children,
 * each row 35 units lower per rank. OnUpdateView rebuilds the board from PlayerList; OnUpdateState
 * then applies the queued topRankChanges in three passes and clears them. ranks maps rank minus
 * one to the slot showing it and is rewritten by UpdateSlot.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class PondFishingRankBoardWidget : PopupBaseType0
{
    /// <summary>
    /// Hidden slots ready for reuse; a full rebuild puts every child of viewTransform here.
    /// </summary>
    Queue<Transform> freeSlots = new Queue<Transform>();
    List<Transform> ranks = new List<Transform>();

    protected override void Awake()
    {
        base.Awake();

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        freeSlots.Clear();
        for (int i = 0; i < viewTransform.childCount; ++i)
        {
            var slot = viewTransform.GetChild(i);
            FreeSlot(slot);
        }

        ranks.Clear();
        for (int i = 0; i < 3; ++i)
            ranks.Add(null);

        var contest = ManagerBase<DataManager>.Instance.GetTown().FishingContest;
        // Stops at the first player with zero total weight, so players without a catch take no
        // slot.
        for (int i = 0; i < Mathf.Min(contest.PlayerList.Count, 3); ++i)
        {
            var player = contest.PlayerList[i];
            if (player.GetTotalWeight() == 0)
                break;

            var slot = freeSlots.Dequeue();
            UpdateSlot(slot, player);
            // Rank 1 sits at y 0, rank 2 at -35, rank 3 at -70.
            slot.localPosition = new Vector3(0f, (player.Rank - 1) * -35);
        }

        // The view already matches the data, so the queued changes are dropped instead of
        // replayed.
        contest.topRankChanges.Clear();
    }

    protected override void OnUpdateState()
    {
        var contest = ManagerBase<DataManager>.Instance.GetTown().FishingContest;
        if (contest.topRankChanges == null || contest.topRankChanges.Count == 0)
            return;

        // Snapshot taken before any pass, because UpdateSlot rewrites ranks and lookups by
        // prevRank must see the slots as they were.
        var _ranks = new List<Transform>(ranks);

        for (int i = 0; i < contest.topRankChanges.Count; ++i)
        {
            var change = contest.topRankChanges[i];
            if (change.prevRank == change.finalRank)
                continue;

            // First pass frees the slots of players leaving the top three, so they are back in the
            // pool before the second pass dequeues.
            if (0 < change.prevRank && change.prevRank < 4 && change.finalRank <= 0)
            {
                var prevSlot = _ranks[change.prevRank - 1];
                FreeSlot(prevSlot);
            }
        }

        for (int i = 0; i < contest.topRankChanges.Count; ++i)
        {
            var change = contest.topRankChanges[i];
            if (change.prevRank == change.finalRank)
                continue;

            // Second pass gives a pooled slot to each player entering the top three.
            if (change.prevRank <= 0 && 0 < change.finalRank && change.finalRank < 4)
            {
                var player = contest.PlayerList.Find(obj => obj.PlayerID == change.avatarID);
                if (player.GetTotalWeight() == 0)
                    continue;

                var slot = GetNewSlot();
                UpdateSlot(slot, player);
                slot.localPosition = new Vector3(0f, (change.finalRank - 1) * -35);
            }
        }

        for (int i = 0; i < contest.topRankChanges.Count; ++i)
        {
            var change = contest.topRankChanges[i];
            if (change.prevRank == change.finalRank)
                continue;

            // Third pass keeps each mover's existing slot and tweens it to its new row over 0.2 s.
            if (0 < change.prevRank && change.prevRank < 4 && 0 < change.finalRank && change.finalRank < 4)
            {
                var player = contest.PlayerList.Find(obj => obj.PlayerID == change.avatarID);
                if (player.GetTotalWeight() == 0)
                    continue;

                var slot = _ranks[change.prevRank - 1];
                UpdateSlot(slot, player);
                LeanTween.moveLocalY(slot.gameObject, (change.finalRank - 1) * -35, 0.2f);
            }
        }

        contest.topRankChanges.Clear();
    }

    private void UpdateSlot(Transform slot, PondFishingPlayerData player)
    {
        // Any running move tween is cancelled before the slot is redrawn or reused.
        LeanTween.cancel(slot.gameObject);
        slot.Find("Icon").GetComponent<UISprite>().spriteName = "CrownNo" + player.Rank + "S";
        slot.Find("Info").GetComponent<UILabel>().text =
            string.Format("{0} ({1})",
                player.Nickname,
                StringUtil.GetWeight((float)player.GetTotalWeight() * 0.001f));
        slot.gameObject.SetActive(true);
        // player.Rank has to be 1 to 3 here for this index to be valid.
        ranks[player.Rank - 1] = slot;
    }

    private void FreeSlot(Transform slot)
    {
        LeanTween.cancel(slot.gameObject);
        slot.gameObject.SetActive(false);
        freeSlots.Enqueue(slot);
    }

    private Transform GetNewSlot()
    {
        return freeSlots.Dequeue();
    }
}
