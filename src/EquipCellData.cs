/*
 * Holds the data for one reusable equipment cell: its position, its bag item and the flags
 * AvatarEquipSlot reads to choose markers and the take-off view.
 */
using System;
using UnityEngine; 
using QuavaRix.Blueprint;
using QuavaRix;

public class EquipCellData : IReuseCellData
{
    public EquipCellData(int index, QuavaRix.ClothBagItem data = null)
    {
        this.Index = index;
        this.Data = data;
    }

    /// <summary>
    /// The one-argument form leaves BagType at its default; all flags start false and are set by
    /// the code that builds the cell.
    /// </summary>
    public EquipCellData(int index, QuavaRix.ClothBagItem data, QuavaRix.Blueprint.ClothBagType type)
    {
        this.Index = index;
        this.Data = data;
        this.BagType = type;
    }

    public int Index
    {
        get;
        set;
    }

    public QuavaRix.ClothBagItem Data
    {
        get;
        set;
    }

    public int UnusedCount
    {
        get;
        set;
    }

    public bool IsEquipped
    {
        get;
        set;
    }

    public bool AvatarEquipped
    {
        get;
        set;
    }

    public bool MannequinEquipped
    {
        get;
        set;
    }

    public bool TakeOffHeadAcc
    {
        get;
        set;
    }

    public bool TakeOffBodyAcc
    {
        get;
        set;
    }

    public bool TakeOffBody
    {
        get;
        set;
    }

    public ClothBagType BagType
    {
        get;
        set;
    }
}
