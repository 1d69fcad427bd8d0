/*
 * Data for one row of the reusable dweller grid: its index, the dweller blueprint, and town
 * dweller data, null for blueprint-only rows.
 */
using UnityEngine;

public class DwellerCellData : IReuseCellData
{
    public DwellerCellData(int index, QuavaRix.Blueprint.Dweller dwellerRef, DwellerData dwellerData = null)
    {
        this.Index = index;
        this.DwellerRef = dwellerRef;
        this.DwellerData = dwellerData;
    }

    public int Index { get; set; }

    public QuavaRix.Blueprint.Dweller DwellerRef { get; set; }

    public DwellerData DwellerData { get; set; }
}
