/*
 * Turns a server fishing-contest snapshot into client data and orders it for display. SetData
 * copies every player into PondFishingPlayerData with PrevRank equal to Rank. SortRecord then
 * finds the local player's entry, sorts fish and players, and can record how the top three
 * changed. topRankChanges is never cleared here, so its entries build up across SortRecord calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using QuavaRix;

public class PondFishingPlayerData
{
    public long PlayerID { get; set; }
    public int Rank { get; set; }
    public int PrevRank { get; set; }
    public int RewardFame { get; set; }
    public string Nickname { get; set; }
    public List<int> FishSizeList { get; set; }
	public bool Rewarded { get; set; }

    /// <summary>
    /// Sums FishSizeList, so [3, 5] gives 8 and an empty list gives 0.
    /// </summary>
    public int GetTotalWeight()
    {
        int totalWeight = 0;
        for (int ix = 0; ix < FishSizeList.Count; ++ix)
        {
            totalWeight += FishSizeList[ix];
        }
        return totalWeight;
    }
}

public class PondFishingContestData
{
    public DateTime WillCloseAt;
    public DateTime WillNextOpenAt;
    public List<PondFishingPlayerData> PlayerList;
    public PondFishingPlayerData MyRecord;
    public DateTime UpdatedAt;

    public class PondFishingRankChange
    {
        public long avatarID;
        public int prevRank;
        public int finalRank;
    }
    /// <summary>
    /// A prevRank or finalRank of -1 marks a player who was not among the first three on that side
    /// of the sort.
    /// </summary>
    public List<PondFishingRankChange> topRankChanges = new List<PondFishingRankChange>();

    private PondFishingContestData()
    {
    }

    public PondFishingContestData(PondFishingContest contest)
    {
        SetData(contest);
    }

    public void SetData(PondFishingContest contest)
    {
        WillCloseAt = contest.WillCloseAt;
        WillNextOpenAt = contest.WillNextOpenAt;
        // PlayerList is rebuilt on every call, so SortRecord must run again afterwards to point
        // MyRecord at the new objects.
        PlayerList = new List<PondFishingPlayerData>();
        if (contest.PlayerList != null)
        {
            for (int ix = 0; ix < contest.PlayerList.Count; ++ix)
            {
                PondFishingPlayer player = contest.PlayerList[ix];
                PlayerList.Add(new PondFishingPlayerData
                {
                    PlayerID = player.PlayerId,
                    Rank = player.Rank,
                    PrevRank = player.Rank,
                    Nickname = player.Nickname,
                    FishSizeList = player.FishSizeList,
                    RewardFame = player.RewardFame,
                    Rewarded = player.Rewarded
                });
            }
        }
    }

    public void SortRecord(bool trackTopRankChanges)
    {
        if (PlayerList == null)
        {
            return;
        }

        // MyRecord is found before sorting; it refers to the same object, so the later sort leaves
        // it valid, and it is null when the local avatar is absent.
        long avatarID = ManagerBase<DataManager>.Instance.GetMyAvatarID();
        MyRecord = PlayerList.Find(obj => obj.PlayerID == avatarID);

        if (trackTopRankChanges)
        {
            // Gives the first three in pre-sort order a finalRank of -1; those still in the top
            // three after sorting get a real finalRank below, so a -1 left behind means the player
            // dropped out.
            for (int ix = 0; ix < Math.Min(PlayerList.Count, 3); ++ix)
            {
                var player = PlayerList[ix];
                var pair = topRankChanges.Find(obj => obj.avatarID == player.PlayerID);
                if (pair != null)
                {
                    pair.finalRank = -1;
                }
                else
                {
                    topRankChanges.Add(new PondFishingRankChange() {
                        avatarID = player.PlayerID,
                        prevRank = player.PrevRank,
                        finalRank = -1
                    });
                }
                player.PrevRank = player.Rank;
            }
        }

        for (int ix = 0; ix < PlayerList.Count; ++ix)
        {
            // Puts the largest fish first; every FishSizeList must be non-null, or this throws.
            PlayerList[ix].FishSizeList.Sort((v1, v2) => {
                return v2 - v1;
            });
        }

        PlayerList.Sort((obj1, obj2) => {
            // Rank 0 sorts as 100, which puts unranked players after ranks 1–99; for example,
            // ranks [0, 2, 1] become [1, 2, 0].
            int rank1 = obj1.Rank == 0 ? 100 : obj1.Rank;
            int rank2 = obj2.Rank == 0 ? 100 : obj2.Rank;
            return rank1 - rank2;
        });

        if (trackTopRankChanges)
        {
            for (int ix = 0; ix < Math.Min(PlayerList.Count, 3); ++ix)
            {
                var player = PlayerList[ix];
                var pair = topRankChanges.Find(obj => obj.avatarID == player.PlayerID);
                if (pair != null)
                {
                    pair.finalRank = player.Rank;
                }
                else
                {
                    // A player new to the top three gets a prevRank of -1.
                    topRankChanges.Add(new PondFishingRankChange() {
                        avatarID = player.PlayerID,
                        prevRank = -1,
                        finalRank = player.Rank
                    });
                }
                player.PrevRank = player.Rank;
            }
        }

        UpdatedAt = DateTime.Now;
    }
}

public class PondFishingPaperData
{
    public DateTime ExpireAt { get; set; }
    public List<PondFishingPaperItem> Items { get; set; }
}
