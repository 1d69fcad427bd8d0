/*
 * Copies boat state from a Boat, with TradingTimeMinute taken from RewardCoolTime; DepartAt is not
 * set by the constructor.
 */
using QuavaRix;
using System;
using System.Collections.Generic;

public class BoatData
{
	public BoatState BoatState
	{
		get;
		set;
	}

	public DateTime DepartAt
	{
		get;
		set;
	}

	public DateTime RewardAt
	{
		get;
		set;
	}

	public List<BoatBox> BoxList
	{
		get;
		set;
	}

	public List<RewardItem> RewardList
	{
		get;
		set;
	}

	public int TradingTimeMinute
	{
		get;
		set;
	}

	public bool CoolTimeSkipped
	{
		get;
		set;
	}

	public DateTime ChangedAt
	{
		get;
		set;
	}

	public bool Locked
	{
		get;
		set;
	}

	public BoatData(Boat boat)
	{
		BoatState = boat.BoatState;
		RewardAt = boat.RewardAt;
		BoxList = boat.BoxList;
		RewardList = boat.RewardList;
		TradingTimeMinute = boat.RewardCoolTime;
		SetDirty();
	}

	public void SetDirty()
	{
		ChangedAt = DateTime.Now;
	}

	/// <summary>
	/// Updates the first box with a matching BoxNo; with no match nothing changes. ChangedAt is not
	/// stamped here.
	/// </summary>
	public void UpdateBoatBoxItem(BoatChangeBoxState changeSet)
	{
		BoatBox boatBox = BoxList.Find((BoatBox a) => a.BoxNo == changeSet.BoxNo);
		if (boatBox != null)
		{
			boatBox.BoxState = changeSet.BoxState;
			boatBox.HelperId = changeSet.HelperId;
			boatBox.HelpState = changeSet.HelpState;
		}
	}
}
