/*
 * Stores one byte value per cell of a rectangular indoor grid, serialized and converted between
 * index, grid and physical positions in the same way as IndoorEdges. In the editor, each non-zero
 * cell is drawn as a solid cube coloured by its value, and each zero cell as a wireframe cube.
 */
using UnityEngine;
using System.Collections.Generic;
using CData;

    public class IndoorGrids : MonoBehaviour, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Width and depth of each gizmo cube, which leaves a 0.3 gap between neighbouring cells
        /// spaced one unit apart.
        /// </summary>
        public const float GridSize = 0.7f;

        public Vector2 dimension;
        public Vector2 offset;

        public bool gizmoOff = false;
        public bool locked = false;

        /// <summary>
        /// Indexed directly by the cell value. Entry 0 is the wireframe colour, and values 1 to 6
        /// each have their own fill colour.
        /// </summary>
        public List<Color> color = new List<Color>()
        {
            new Color(1, 1, 1, 0.5f),
            new Color(1, 1, 0, 0.5f),
            new Color(1, 0.6666667f, 0, 0.5f),
            new Color(1, 0.39215687f, 0, 0.5f),
            new Color(1, 0.27450982f, 0, 0.5f),
            new Color(0, 1, 0.92156863f, 0.5f),
            new Color(0, 0.78431374f, 1, 0.5f)
        };

        public GridByteData data = new GridByteData();

        public int currentValue = 1;

        [HideInInspector]
        public List<byte> serializedValues = null;

        /// <summary>
        /// The data's size overrides dimension if they differ. The bytes are then flattened row by
        /// row (y outer, x inner), which is the order OnAfterDeserialize reads them back.
        /// </summary>
        public void OnBeforeSerialize()
        {
            if (serializedValues == null) return;

            if (dimension.x != data.Width || dimension.y != data.Height)
            {
                Debug.LogWarning("IndoorGrid dimension mismatched.");
                dimension.x = data.Width;
                dimension.y = data.Height;
            }

            serializedValues.Clear();

            for (int y = 0; y < data.Height; y++)
            {
                for (int x = 0; x < data.Width; x++)
                {
                    serializedValues.Add(data.Get(x, y));
                }
            }
        }

        public void OnAfterDeserialize()
        {
            data.Initialize((int)dimension.x, (int)dimension.y);
            // A count that does not equal width × height is ignored as a whole, rather than partly
            // applied.
            if (serializedValues.Count > 0 && serializedValues.Count == dimension.x * dimension.y)
            {
                int i = 0;

                for (int y = 0; y < data.Height; y++)
                {
                    for (int x = 0; x < data.Width; x++)
                    {
                        data.Set(x, y, serializedValues[i]);
                        ++i;
                    }
                }
            }
        }

        public Vector3 IndexPosToPhysicPos(int x, int y)
        {
            return new Vector3(x - offset.x, 0, y - offset.y);
        }

        public Vector2 GridPosToIndexPos(int gridX, int gridY)
        {
            return new Vector2(gridX + offset.x, gridY + offset.y);
        }

        public Vector3 GridPosToPhysicPos(int gridX, int gridY)
        {
            return new Vector3(gridX, 0, gridY);
        }

        public Vector2 PhysicToGridPos(Vector3 pos)
        {
            return new Vector2(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z));
        }

        void OnDrawGizmos()
        {
            if (gizmoOff) return;
            if (dimension.x == 0 || dimension.y == 0) return;

            // Reinitializes the data when the dimension is edited, so data.Get below stays within
            // the current size.
            if (data.Width != dimension.x || data.Height != dimension.y)
            {
                data.Initialize((int)dimension.x, (int)dimension.y);
            }

            for (int y = 0; y < dimension.y; y++)
            {
                for (int x = 0; x < dimension.x; x++)
                {
                    byte attribute = data.Get(x, y);

                    if (attribute > 0)
                    {
                        Gizmos.color = color[attribute];
                        Gizmos.DrawCube(transform.rotation * IndexPosToPhysicPos(x, y), new Vector3(GridSize, 1, GridSize));
                    }
                    else
                    {
                        Gizmos.color = color[0];
                        Gizmos.DrawWireCube(transform.rotation * IndexPosToPhysicPos(x, y), new Vector3(GridSize, 1, GridSize));
                    }
                }
            }
        }
    }
