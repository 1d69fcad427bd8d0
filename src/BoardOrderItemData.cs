/*
 * Copies one board order slot; MaterialList takes the same list reference as the source order.
 */
using QuavaRix;
using System;
using System.Collections.Generic;

public class BoardOrderItemData
{
	public int SlotNo
	{
		get;
		private set;
	}

	public BoardOrderItemState State
	{
		get;
		set;
	}

	public DateTime CoolEndAt
	{
		get;
		set;
	}

	public List<MaterialItem> MaterialList
	{
		get;
		private set;
	}

	public bool Locked
	{
		get;
		set;
	}

	public bool SpecialOrder
	{
		get;
		private set;
	}

	public BoardOrderItemData(BoardOrderItem order)
	{
		SlotNo = order.SlotNo;
		State = order.State;
		CoolEndAt = order.CoolEndAt;
		MaterialList = order.MaterialList;
		SpecialOrder = order.SpecialOrder;
	}
}
