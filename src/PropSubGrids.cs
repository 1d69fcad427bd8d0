/*
 * Keeps a bit grid of occupied sub-cells for a prop, with twice as many cells as dimension on each
 * axis, and converts between cell indices and positions. Unity serialization passes through
 * serializedValues: OnBeforeSerialize flattens data row by row into the list, and
 * OnAfterDeserialize rebuilds data from it. OnDrawGizmos draws each cell as a filled or wire cube.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropSubGrids : MonoBehaviour, ISerializationCallbackReceiver {
    public CData.GridBitData data = new CData.GridBitData();

    /// <summary>
    /// 0.4m x 0.4m
    /// </summary>
    public const float GridSize = 0.4f;
    /// <summary>
    /// 24 = 9.6m, 16 = 6.4m
    /// </summary>
    public Vector2 dimension;

    public Vector2 offset;

    public bool gizmoOff;
    public bool locked;

    public GridOccupants gridOccupant = GridOccupants.PathObstacle;    
    
    [HideInInspector]
    public List<bool> serializedValues;
    public void OnBeforeSerialize ()
    {
        if (serializedValues == null)
        {
            return;
        }

        // If data and dimension disagree, dimension is reset from data. Integer division turns a
        // width of 5 into 2.
        if (dimension.x * 2 != data.Width || dimension.y * 2 != data.Height)
        {
            Debug.LogWarning("PropGrid dimension mismatched.");
            dimension.x = data.Width / 2;
            dimension.y = data.Height / 2;
        }

        serializedValues.Clear();
        for (int y = 0; y < data.Height; ++y)
        {
            for (int x = 0; x < data.Width; ++x)
            {
                serializedValues.Add(data.Get(x, y));
            }
        }
    }

    public void OnAfterDeserialize()
    {
        data.Initialize((int)dimension.x * 2, (int)dimension.y * 2);
        // Restores only when the list holds exactly Width * Height values. Otherwise data keeps
        // what Initialize left.
        if (serializedValues.Count > 0 && serializedValues.Count == dimension.x * dimension.y * 4)
        {
            int i = 0;
            for (int y = 0; y < data.Height; ++y)
            {
                for (int x = 0; x < data.Width; ++x)
                {
                    data.Set(x, y, serializedValues[i]);
                    ++i;
                }
            }
        }
    }

    public Vector3 IndexPosToLocalPhysicPos(int x, int y)
    {
        // Each index step is half a unit. Example: dimension.x 24 and offset 0 map index 0 to -12
        // and index 47 to 11.5.
        return new Vector3(x / 2f - (int)(dimension.x / 2f) + offset.x/2, 0, y / 2f - (int)(dimension.y / 2f) + offset.y/2);
    }

    public Vector2 SubGridPosToIndexPos(float gridX, float gridY)
    {
        // Example: gridX -1.5 with dimension.x 24 gives -3 + 24 = 21.
        return new Vector2(Mathf.RoundToInt(gridX * 2) + (int)dimension.x, Mathf.RoundToInt(gridY * 2) + (int)dimension.y);
    }

    public Vector2 PhysicToSubGridPos(Vector3 pos)
    {
        // Snaps to half-unit steps relative to the transform position and ignores rotation.
        // Example: an x offset of 1.3 doubles to 2.6, rounds to 3, and halves to 1.5.
        return new Vector2(Mathf.RoundToInt((pos.x - transform.position.x) * 2 - offset.x) / 2f, Mathf.RoundToInt((pos.z - transform.position.z) * 2 - offset.y) / 2f);
    }
    
    #region EditorOnly
    void OnDrawGizmos ()
    {
        if (gizmoOff)
            return;

        if (dimension.x == 0 || dimension.y == 0)
            return;

        // Reinitializes data whenever its size no longer matches dimension.
        if (data.Width != dimension.x * 2 || data.Height != dimension.y * 2)
        {
            data.Initialize((int)dimension.x * 2, (int)dimension.y * 2);
        }
        for (int y = 0; y < dimension.y * 2; ++y)
        {
            for (int x = 0; x < dimension.x * 2; ++x)
            {
                bool occupied = data.Get(x, y);
                if (occupied)
                {
                    Gizmos.color = new Color(1, 1, 0, 0.5f);

                    // Local cell positions are rotated by the transform before drawing.
                    Gizmos.DrawCube(transform.position + transform.rotation * IndexPosToLocalPhysicPos(x, y), new Vector3(GridSize, 1, GridSize));
                }
                else
                {
                    Gizmos.color = new Color(1, 1, 1, 0.5f);

                    Gizmos.DrawWireCube(transform.position + transform.rotation * IndexPosToLocalPhysicPos(x, y), new Vector3(GridSize, 1, GridSize));
                }
            }
        }
    }
    #endregion
}
