/*
 * Stores one byte per cell of a rectangular indoor grid, packing an edge attribute (none, wall or
 * blocked) for each of the four sides into two bits apiece. Unity serialization flattens the grid
 * row by row into serializedValues and rebuilds it only when the count matches the dimension.
 * Static helpers read and write a single side's bits without disturbing the others. Index, grid
 * and physical positions are converted using offset. In the editor, each cell's four edges are
 * drawn as thin slabs, solid when an attribute is set and wireframe when it is not.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using CData;

    public class IndoorEdges : MonoBehaviour, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Values equal the two-bit codes stored per side. The code 3 has no member and reads back
        /// as None.
        /// </summary>
        public enum EdgeAttr
        {
            None = 0,
            Wall,
            Blocked,
        }

        /// <summary>
        /// Thickness of an edge slab in the gizmo. Each slab is placed (1 − 0.15) / 2 = 0.425 from
        /// the cell centre, so it sits flush with the cell's unit border.
        /// </summary>
        public const float EdgeSize = 0.15f;

        /// <summary>
        /// Grid width (x) and height (y), stored as floats and cast to int when the data is
        /// initialized.
        /// </summary>
        public Vector2 dimension;
        public Vector2 offset;

        public bool gizmoOff = false;
        public bool locked = false;

        public GridByteData data = new GridByteData();

        public EdgeAttr currentAttribute = 0;

        /// <summary>
        /// Indexed by the EdgeAttr value: 1 is wall, 2 is blocked, and 0 is used for wireframe
        /// edges with no attribute.
        /// </summary>
        public List<Color> color = new List<Color>()
        {
            new Color(0.7f, 0.7f, 0.7f, 0.5f),
            new Color(0.627451f, 0, 1, 0.5f),
            new Color(1, 0, 0.3137255f, 0.5f),
        };

        [HideInInspector]
        public List<byte> serializedValues = null;
        
        /// <summary>
        /// If dimension no longer matches the data, the data wins. The values are then written row
        /// by row, so cell (x, y) lands at index y × Width + x: in a 3 × 2 grid, cell (2, 1) is at
        /// index 5.
        /// </summary>
        public void OnBeforeSerialize()
        {
            if (serializedValues == null) return;

            if (dimension.x != data.Width || dimension.y != data.Height)
            {
                Debug.LogWarning("IndoorEdge dimension mismatched.");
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
            // The data is initialized at the stored dimension first. The saved bytes are copied
            // only when their count matches width × height exactly; otherwise the grid stays as
            // Initialize leaves it.
            data.Initialize((int)dimension.x, (int)dimension.y);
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

        /// <summary>
        /// Each side owns two bits of the byte: North bits 7–6 (0xC0), South bits 5–4 (0x30), West
        /// bits 3–2 (0x0C) and East bits 1–0 (0x03). Any other direction gets 0.
        /// </summary>
        public static byte GetDirectionMask(Direction direction)
        {
            switch (direction)
            {
            case Direction.North:
                return (byte)(0x03 << 6);
            case Direction.South:
                return (byte)(0x03 << 4);
            case Direction.West:
                return (byte)(0x03 << 2);
            case Direction.East:
                return (byte)(0x03 << 0);
            }

            return 0;
        }

        /// <summary>
        /// Masks out the side's two bits and shifts them down. For example, for the byte 0x61 (0110
        /// 0001), North gives 01 (Wall), South gives 10 (Blocked), West gives 00 (None) and East
        /// gives 01 (Wall).
        /// </summary>
        public static EdgeAttr GetAttribute(byte value, Direction direction)
        {
            int attr = value & GetDirectionMask(direction);

            switch (direction)
            {
            case Direction.North:
                attr >>= 6;
                break;
            case Direction.South:
                attr >>= 4;
                break;
            case Direction.West:
                attr >>= 2;
                break;
            case Direction.East:
                break;
            }

            if (attr == 0x01) return EdgeAttr.Wall;
            if (attr == 0x02) return EdgeAttr.Blocked;

            return EdgeAttr.None;
        }

        /// <summary>
        /// Clears the side's two bits, then ORs in the shifted attribute. For example, setting
        /// North to Blocked on 0xFF gives (0xFF &amp; 0x3F) | 0x80 = 0xBF, and the other three
        /// sides keep their bits.
        /// </summary>
        public static byte SetAttribute(byte value, Direction direction, EdgeAttr attr)
        {
            byte mask = GetDirectionMask(direction);
            byte attrMask = 0;

            switch (direction)
            {
            case Direction.North:
                attrMask = (byte)((byte)attr << 6);
                break;
            case Direction.South:
                attrMask = (byte)((byte)attr << 4);
                break;
            case Direction.West:
                attrMask = (byte)((byte)attr << 2);
                break;
            case Direction.East:
                attrMask = (byte)((byte)attr << 0);
                break;
            }

            return (byte)((value & (~mask)) | attrMask);
        }

        /// <summary>
        /// Index and grid positions differ by offset, and GridPosToIndexPos is the inverse. With
        /// offset (3, 2), grid (0, 0) becomes index (3, 2), which maps back to physical (0, 0, 0).
        /// </summary>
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
            // Mathf.RoundToInt rounds halves to the even number, so x = 2.5 becomes 2 and x = 3.5
            // becomes 4.
            return new Vector2(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z));
        }

        void OnDrawGizmos()
        {
            if (gizmoOff) return;
            if (dimension.x == 0 || dimension.y == 0) return;
            
            // Reinitializes the data when the inspector dimension changes, so the drawing loop
            // below never reads outside the data.
            if (data.Width != dimension.x || data.Height != dimension.y)
            {
                data.Initialize((int)dimension.x, (int)dimension.y);
            }

            for (int y = 0; y < dimension.y; y++)
            {
                for (int x = 0; x < dimension.x; x++)
                {
                    byte attributeValue = data.Get(x, y);

                    EdgeAttr attr = GetAttribute(attributeValue, Direction.North);

                    if (attr != EdgeAttr.None)
                    {
                        Gizmos.color = color[(int)attr];
                        // Each cell is rotated by this object's rotation around the origin,
                        // without adding its position. North is drawn on the −z side of the cell
                        // and South on the +z side.
                        Gizmos.DrawCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3(0, 0, -(1 - EdgeSize) / 2), new Vector3(0.7f, 1.1f, EdgeSize));
                    }
                    else
                    {
                        Gizmos.color = color[0];
                        Gizmos.DrawWireCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3(0, 0, -(1 - EdgeSize) / 2), new Vector3(0.7f, 1.1f, EdgeSize));
                    }

                    attr = GetAttribute(attributeValue, Direction.South);

                    if (attr != EdgeAttr.None)
                    {
                        Gizmos.color = color[(int)attr];
                        Gizmos.DrawCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3(0, 0, (1 - EdgeSize) / 2), new Vector3(0.7f, 1.1f, EdgeSize));
                    }
                    else
                    {
                        Gizmos.color = color[0];
                        Gizmos.DrawWireCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3(0, 0, (1 - EdgeSize) / 2), new Vector3(0.7f, 1.1f, EdgeSize));
                    }

                    attr = GetAttribute(attributeValue, Direction.East);

                    if (attr != EdgeAttr.None)
                    {
                        Gizmos.color = color[(int)attr];
                        // East is drawn on the −x side and West on the +x side. Side slabs are
                        // rotated 90° in size (0.15 × 1.1 × 0.7).
                        Gizmos.DrawCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3(-(1 - EdgeSize) / 2, 0, 0), new Vector3(EdgeSize, 1.1f, 0.7f));
                    }
                    else
                    {
                        Gizmos.color = color[0];
                        Gizmos.DrawWireCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3(-(1 - EdgeSize) / 2, 0, 0), new Vector3(EdgeSize, 1.1f, 0.7f));
                    }

                    attr = GetAttribute(attributeValue, Direction.West);

                    if (attr != EdgeAttr.None)
                    {
                        Gizmos.color = color[(int)attr];
                        Gizmos.DrawCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3((1 - EdgeSize) / 2, 0, 0), new Vector3(EdgeSize, 1.1f, 0.7f));
                    }
                    else
                    {
                        Gizmos.color = color[0];
                        Gizmos.DrawWireCube(transform.rotation * IndexPosToPhysicPos(x, y) + new Vector3((1 - EdgeSize) / 2, 0, 0), new Vector3(EdgeSize, 1.1f, 0.7f));
                    }
                }
            }
        }
    }
