/*
 * Holds a posy's IDs, count and grid position; SetPos converts a GrPos into a GridPos, and
 * IsOutdoor always returns true.
 */
using QuavaRix;

public class PosyData
{
    public long PosyID { get; set; }
    public int RefID { get; set; }
    public int PosyCount { get; set; }
    public bool IsOutdoor { get { return true; } }
    public GridPos GridPos { get; set; }

    public void Set(long posyID, int refID)
    {
        PosyID = posyID;
        RefID = refID;
    }

    public void SetPos(GrPos pos)
    {
        GridPos = pos.ToGridPos();
    }
}
