/*
 * Tracks one placed furniture piece: its blueprint row, cell, facing and height above the floor,
 * set from either a 3D or a flat position.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class FurnitureData
{
    public InstanceID FurnitureID { get; private set; }

    public Furniture FurnitureRef { get; private set; }

    public GridPos GridPos { get; private set; }

    public Direction Direction { get; private set; }

    public float PlaceHeight { get; private set; }
    public float ObjHeight
    {
        get
        {
            // Object height comes from the blueprint's Area.Z and is 0 without a blueprint.
            if (FurnitureRef != null)
                return FurnitureRef.Area.Z;
            return 0.0f;
        }
    }
    public void Set(InstanceID furnitureID, int furnitureRefID)
    {
        FurnitureID = furnitureID;
        FurnitureRef = BlueprintStorage.Instance.Tables.Furniture[furnitureRefID];
    }

    public void SetPos(GrPos3 pos, Direction direction)
    {
        // X and Y are cast straight to int rather than rounded as in GridPos(Vector2).
        GridPos = new GridPos((int)pos.X, (int)pos.Y);
        Direction = direction;
        PlaceHeight = pos.Z.ToHeightFloat();
    }

    public void SetPos(GridPos girdPos, Direction direction)
    {
        GridPos = girdPos;
        Direction = direction;
        // A flat position puts the piece on the floor at height 0.
        PlaceHeight = 0f;
    }
}
