/*
 * Holds one reward grid cell's position and the item reference it shows.
 */
using System;
using UnityEngine;

public class DragonBoatCellData : IReuseCellData
{
	public DragonBoatCellData ( int index, int refID )
	{
		Index = index;
		RefID = refID;
	}

	public int Index { get; set; }

	public int RefID { get; private set; }
}
