/*
 * Pairs a cell index with a closet cabinet item so a reusable list view can map its cells to data.
 */
using System;
using UnityEngine;

public class ClosetCabinetItemData : IReuseCellData {
	public ClosetCabinetItemData( int index, QuavaRix.ClothCabinetItem data)
	{
		Index = index;
		Data = data;
	}
	#region IReuseCellData implementation
	public int Index {
		get;
		set;
	}

	public QuavaRix.ClothCabinetItem Data {
		get;
		set;
	}
	#endregion
	
}
