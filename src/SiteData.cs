/*
 * Resolves a field slot's Site blueprint through the FieldSlot table's ReferenceID. It keeps the
 * slot id, and the placement and active flag are set by callers.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class SiteData
{
    public SiteData(int slotId)
    {
        QuavaRix.Blueprint.FieldSlot curSlot = BlueprintStorage.Instance.Tables.FieldSlot[slotId];
        // When the slot row is null, SiteRef stays null and SlotId is still recorded.
        if (curSlot != null)
        {
            SiteRef = BlueprintStorage.Instance.Tables.Site[curSlot.ReferenceID];
        }
        SlotId = slotId;
    }

    public int SlotId { get; private set; }

    public GridPos GridPos { get; set; }
    public Direction Direction { get; set; }
    public Site SiteRef { get; private set; }

    public bool ActiveObject { get; private set; }

    public void SetActiveObject(bool active)
    {
        ActiveObject = active;
    }

}
