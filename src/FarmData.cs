/*
 * Tracks one placed farm plot: its blueprint row, cell, facing and helper id, plus the planted
 * crop and the ripening time that SetCrop stores.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Farm = QuavaRix.Blueprint.Farm;

public class FarmData
{
    // extened info
    public long FarmID { get; private set; }
    public Farm FarmRef { get; private set; }
    public GridPos GridPos { get; private set; }
    public Direction Direction { get; private set; }

    public long HelperId { get; private set; }

    public Crop CropRef { get; private set; }

    public DateTime GrowAt { get; private set; }

    public void Set(long farmID, int farmRefID)
    {
        FarmID = farmID;
        FarmRef = BlueprintStorage.Instance.Tables.Farm[farmRefID];
    }

    public void SetPos(GrPos pos, Direction direction)
    {
        GridPos = pos.ToGridPos();
        Direction = direction;
    }

    public void SetCrop(int cropRefID, DateTime growAt)
    {
        CropRef = BlueprintStorage.Instance.Tables.Crop[cropRefID];
        GrowAt = growAt;
    }

    public bool HasCrop()
    {
        // True once SetCrop has assigned a crop row.
        return null != CropRef;
    }

    public bool CanHavest()
    {
        // GrowAt itself counts as ripe; before SetCrop, GrowAt is DateTime.MinValue, so this
        // already returns true.
        return NetworkManager.Instance.Now >= GrowAt;
    }

    public void SetHelper(long helperId)
    {
        HelperId = helperId;
    }
}
