/*
 * Holds one town's state as settable properties and works out pond fishing contest status from the
 * network clock. SetPondFishingContest wraps the incoming contest, sorts its records, then picks a
 * join state from the player's own record and the closing time. The query methods compare that
 * contest's times with NetworkManager's Now on every call. ChangeSocialRelation either replaces
 * the relation and favor values or strips only the Friend flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;

public class TownData
{
	public enum PondFishingContestJoinState
	{
		NotJoined = 0,
		Joined = 1,
		Finished = 2,
		HasReward = 3
	}

	public TownData()
    {
    }

    public long ID
    {
        get;
        set;
    }

    public int TownRefID
    {
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }

	public short MapType
	{
        get;
        set;
	}

    public int Level
    {
        get;
        set;
    }

    public AvatarRelation AvatarRelation
    {
        get;
        set;
    }

    public int FieldPoint
    {
        get;
        set;
    }

    public TimeSpan TimeZone
    {
        get;
        set;
    }

    public int DwellerActionCapacity
    {
        get;
        set;
    }

    public List<DwellerData> Dwellers						// 마을에 있는 Dweller 명함정보 리스트 - 별다른 의미 없음
    {
        get;
        set;
    }

    public List<DwellerMission> DwellerMissions
    {
        get;
        set;
    }

    public List<DwellerOrder> DwellerOrders
    {
        get;
        set;
    }

    public PondFishingContestJoinState FishingContestJoinState
    {
        get;
        set;
    }

    public AvatarPondFishingContestReward FishingContestReward
    {
        get;
        set;
    }

    /// <summary>
    /// Only SetPondFishingContest replaces this, and null means there is no contest.
    /// </summary>
    public PondFishingContestData FishingContest
    {
        get;
        private set;
    }

    public QuavaRix.RoadShop RoadShop
    {
        get;
        set;
    }

    public List<NpcTownRoadShopItem> NpcRoadShopItems
    {
        get;
        set;
    }

    public ChatGroupState ChatGroupState 
    {
        get;
        set;
    }

    public int FavorRef
    {
        get;
        set;
    }

    public int FavorPoint
    {
        get;
        set;
    }

    public System.DateTime TownCreatedAt
	{
		get;
		set;
	}

	public void SetPondFishingContest(PondFishingContest contest)
	{
		if (contest != null)
			FishingContest = new PondFishingContestData(contest);
		else
			FishingContest = null;

		// Records are sorted before the state check, without tracking top rank changes; with a
		// null contest this does nothing.
		SortPondFishingRecord(false);

		if (FishingContest != null && FishingContest.MyRecord != null)
		{
			// An open contest gives Joined. Once closed (WillCloseAt at or before Now), an
			// unrewarded record gives HasReward and a rewarded one gives NotJoined.
			if (FishingContest.WillCloseAt > ManagerBase<NetworkManager>.Instance.Now)
				FishingContestJoinState = PondFishingContestJoinState.Joined;
			else if (!FishingContest.MyRecord.Rewarded)
				FishingContestJoinState = PondFishingContestJoinState.HasReward;
			else 
				FishingContestJoinState = PondFishingContestJoinState.NotJoined;
		}
		else
		{
			FishingContestJoinState = PondFishingContestJoinState.NotJoined;
		}
	}

	/// <summary>
	/// True with no contest, or when both the closing and next opening times are strictly before
	/// Now. A contest that closed an hour ago but whose next opening is still ahead gives false.
	/// </summary>
	public bool CanPondFishingStart()
	{
		System.DateTime now = ManagerBase<NetworkManager>.Instance.Now;

		if ( FishingContest == null)
		{
			return true;
		}
		else if ( FishingContest.WillCloseAt < now && FishingContest.WillNextOpenAt < now)
		{
			return true;
		}
		
		return false;
	}

	public bool IsPondFishingStarted()
	{
		System.DateTime now = ManagerBase<NetworkManager>.Instance.Now;

		// Only the closing time is checked, so any contest that has not yet closed counts as
		// started.
		if (FishingContest != null && FishingContest.WillCloseAt > now)
			return true;

		return false;
	}

	public bool HasMyPondFishingRecord()
	{
		// A record whose total weight is zero counts as no record.
		return FishingContest != null && FishingContest.MyRecord != null && FishingContest.MyRecord.GetTotalWeight() > 0;
	}

	public bool IsJoinedPondFishing(long avatarID)
	{
		if (FishingContest == null || FishingContest.PlayerList == null)
			return false;

		return (FishingContest.PlayerList.Find(obj => obj.PlayerID == avatarID) != null);
	}

	public void SortPondFishingRecord(bool trackTopRankChanges)
	{
		if (FishingContest != null)
		{
			FishingContest.SortRecord(trackTopRankChanges);
		}
	}

	public void ChangeSocialRelation(bool addAction, int favorRef, int favorPoint, AvatarRelation relation)
	{
		if (addAction)
		{
			this.AvatarRelation = relation;
			this.FavorRef = favorRef;
			this.FavorPoint = favorPoint;
		}
		else
		{
			// Subtracting the masked value clears only the Friend bits: Friend plus another flag
			// keeps the other flag, and without Friend the subtraction is zero. The favor values
			// are left unchanged on this path.
			this.AvatarRelation -= this.AvatarRelation & AvatarRelation.Friend;
		}
	}
}
