/*
 * Pairs a list position with the PropInfoData that a reusable scroll cell displays.
 */
using UnityEngine;

public class PropCellData : IReuseCellData
{
    public PropCellData(int index, PropInfoData data)
    {
        Index = index;
        Data = data;
    }

    public int Index
    {
        get;
        set;
    }

    public PropInfoData Data
    {
        get;
        set;
    }
}
