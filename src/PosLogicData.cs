/*
 * Holds an object's grid cell, facing and footprint, and converts the cell into a pivot-adjusted
 * position on the logic plane. The positioning constructor copies the cell and direction into the
 * origin fields as well. SetGridPos and SetDirection change only the current values, so the origin
 * keeps what the constructor or SetOriginData last gave it.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class PosLogicData
{
    #region Data

    protected bool isOutdoor;
    protected GridPos gridPos;
    protected Direction direction;

    protected Vector2 placePos;
    protected GrSize areaSize;
    protected Vector2f pivotOffset;

    #region Override

    /// <summary>
    /// The origin fields stay fixed while the current position is changed. Only SetOriginData and
    /// SetOriginHeight write them.
    /// </summary>
    protected GridPos originPos;
    protected Direction origindir;
    protected float originHeight;

    #endregion

    #endregion

    #region Mutator

    public bool IsOutdoor { get { return isOutdoor; } }
    public GridPos GridPos { get { return gridPos; } }
    public Direction Direction { get { return direction; } }

    public Vector2 PlacePos { get { return placePos; } }//for propPlacing
    public GrSize AreaSize { get { return areaSize; } }
    public Vector2f PivotOffset { get { return pivotOffset; } }

    #region Override
    public GridPos OriginPos { get { return originPos; } }
    public Direction OriginDir { get { return origindir; } }
    public float OriginHeight { get { return originHeight; } }
    #endregion

    #endregion

    #region Methodd

    public void SetIsOutdoor(bool isOutdoor) { this.isOutdoor = isOutdoor; }
    public void SetGridPos(GridPos gridPos) { this.gridPos = gridPos; }
    public void SetDirection(Direction direction) { this.direction = direction; }

    public void SetPlacePos(Vector2 placePos) { this.placePos = placePos; }

    #endregion

    public PosLogicData() { }

    public PosLogicData(bool isOutdoor, GridPos gridPos, Direction direction)
    {
        this.isOutdoor = isOutdoor;
        this.gridPos = originPos = gridPos;
        this.direction = origindir = direction;
    }

    #region Public Callback

    /// <summary>
    /// Call SetSizeOffset first, because otherwise GetLogicPos uses the default pivot offset.
    /// </summary>
    public void SetGridPosToPlacePos()
    {
        placePos = GetLogicPos();
    }

    public void SetOriginData(GridPos originPos, Direction origindir)
    {
        this.originPos = originPos;
        this.origindir = origindir;
    }

    public void SetOriginHeight(float height)
    {
        this.originHeight = height;
    }

    public void SetSizeOffset(GrSize areaSize, Vector2f pivotOffset)
    {
        this.areaSize = areaSize;
        this.pivotOffset = pivotOffset;
    }

    public GrPos GetGrPosbyGrid()
    {
        return VectorExtensions.ToProtocolPos(gridPos);
    }

    /// <summary>
    /// The grid cell is converted to a logic position, which is then shifted by the pivot offset
    /// turned to the current direction.
    /// </summary>
    public Vector2 GetLogicPos()
    {
        Vector2 pos = MathFunctions.GetLogicPosByGridPos(gridPos);
        pos = MathFunctions.GetPivotPos(pos.x, pos.y, direction, VectorExtensions.ToUnityVector2(pivotOffset));
        return pos;
    }

    public Vector2 GetRotatedPivotOffset()
    {
        return MathFunctions.RotateOffset(direction, VectorExtensions.ToUnityVector2(pivotOffset));
    }

    #endregion
}
