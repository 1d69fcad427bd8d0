/*
 * Holds one bag item with its cell index for a reusable list view, plus an unused count and an
 * equipped flag that callers set.
 */
using System;
using UnityEngine;

using QuavaRix;

public class EquipCellDataEx : IReuseCellData {
	public EquipCellDataEx( int index, ClothBagItem data )
	{
		Index = index;
		Data = data;
	}

	#region IReuseCellData implementation
	public int Index {
		get;
		set;
	}

	public QuavaRix.ClothBagItem Data {
		get;
		set;
	}

	public int UnusedCount {
		get;
		set;
	}

	public bool IsEquipped {	
		get;
		set;
	}
	#endregion

}
