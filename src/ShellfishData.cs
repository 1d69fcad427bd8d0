/*
 * Wraps a server Shellfish placed in a field slot. The constructor takes its grid position from
 * that slot and its blueprint from a fixed table row. State compares CreatedAt with server time.
 */
using UnityEngine;

using QuavaRix;
using QuavaRix.Blueprint;

public class ShellfishData
{
    public enum ShellfishState
    {
        NotYet,
        Normal
    }

    public ShellfishData(QuavaRix.Shellfish shellfish, int slotID)
    {
        InstanceID = new InstanceID(IdentifierType.Shellfish, shellfish.ShellfishNo);

        // The blueprint row is always 1000, whatever the incoming shellfish holds.
        ShellfishRef = BlueprintStorage.Instance.Tables.Shellfish[1000];
        SlotId = slotID;
        CreatedAt = shellfish.CreatedAt;

        FieldSlot curSlot = DataManager.Instance.FieldSlots[SlotId];
        // When the slot entry is null, GridPos keeps its default value.
        if (curSlot != null)
        {
            GridPos = curSlot.GetGridPos();
        }
    }

    public InstanceID InstanceID { get; private set; }

    public QuavaRix.Blueprint.Shellfish ShellfishRef { get; private set; }
    public int SlotId { get; private set; }

    public GridPos GridPos { get; private set; }
    public System.DateTime CreatedAt { get; private set; }

    public GrSize Area
    {
        get { return new GrSize() { Width = 1, Height = 1 }; }
    }

    public Vector2f PivotOffset
    {
        get { return new Vector2f(); }
    }

    /// <summary>
    /// A CreatedAt still in the future reads as NotYet. Once Now reaches CreatedAt it reads as
    /// Normal.
    /// </summary>
    public ShellfishState State
    {
        get
        {
            if (CreatedAt > NetworkManager.Instance.Now)
                return ShellfishState.NotYet;

            return ShellfishState.Normal;
        }
    }
}
