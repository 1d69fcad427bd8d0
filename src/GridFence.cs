/*
 * Builds a fixed table from keys 0 to 15 to fence attributes, filled once in the constructor and
 * exposed through FenceAttrList.
 */
#pragma warning disable 0108

using System.Collections.Generic;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public class GridFence
{
    /// <summary>
    /// Keys 0 to 15 follow a pattern that repeats every four keys, so key k has the same selectedNo
    /// and selectedDir as key k % 4; for example key 6 and key 2 both map to 2 and South.
    /// </summary>
    Dictionary<int, GridFenceAttr> fenceAttrList = new Dictionary<int, GridFenceAttr>();

    /// <summary>
    /// Each key gets its own GridFenceAttr object, so editing one entry does not change keys that
    /// share the same values.
    /// </summary>
    public GridFence()
    {
        fenceAttrList.Add(0, new GridFenceAttr() { selectedNo = 1, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(1, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.West });
        fenceAttrList.Add(2, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(3, new GridFenceAttr() { selectedNo = 4, selectedDir = Blueprint.Direction.West });

        fenceAttrList.Add(4, new GridFenceAttr() { selectedNo = 1, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(5, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.West });
        fenceAttrList.Add(6, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(7, new GridFenceAttr() { selectedNo = 4, selectedDir = Blueprint.Direction.West });

        fenceAttrList.Add(8, new GridFenceAttr() { selectedNo = 1, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(9, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.West });
        fenceAttrList.Add(10, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(11, new GridFenceAttr() { selectedNo = 4, selectedDir = Blueprint.Direction.West });

        fenceAttrList.Add(12, new GridFenceAttr() { selectedNo = 1, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(13, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.West });
        fenceAttrList.Add(14, new GridFenceAttr() { selectedNo = 2, selectedDir = Blueprint.Direction.South });
        fenceAttrList.Add(15, new GridFenceAttr() { selectedNo = 4, selectedDir = Blueprint.Direction.West });
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so a caller that adds or changes entries
    /// alters the table for every other reader of this instance.
    /// </summary>
    public Dictionary<int, GridFenceAttr> FenceAttrList
    {
        get
        {
            return fenceAttrList;
        }
    }

}
