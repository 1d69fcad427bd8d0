using UnityEngine;

/// <summary>
/// Cells a prop takes on the town grid: a dimension.x by dimension.y bitmap centred on the prop,
/// one bit per grid cell. GridSystem stamps the set cells with gridOccupant.
/// </summary>
public class PropGrids : MonoBehaviour
{
    public CData.GridBitData data = new CData.GridBitData();

    public Vector2 dimension;

    public GridOccupants gridOccupant = GridOccupants.PathObstacle;

    /// <summary>
    /// Cell index to a local offset from the prop, one unit per cell. With dimension.x 3, x 0 maps
    /// to -1 and x 2 to 1; with dimension.x 4, x 0 maps to -2 and x 3 to 1.
    /// </summary>
    public Vector3 IndexPosToLocalPhysicPos(int x, int y)
    {
        return new Vector3(x - (int)(dimension.x / 2f), 0, y - (int)(dimension.y / 2f));
    }
}
