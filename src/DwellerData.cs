/*
 * Wraps a server dweller record with its blueprint lookups, action state and a request lock flag.
 */
using QuavaRix;
using QuavaRix.Blueprint;

public class DwellerData // Dweller
{
    /// <summary>
    /// Group and action state come straight from the server record, while the blueprint references
    /// are resolved through SetDweller.
    /// </summary>
    public DwellerData(QuavaRix.Dweller dweller)
    {
        GroupID = dweller.DwellerGroupRef;
        SetDweller(dweller.DwellerRef);
        ActionState = dweller.ActionState;
    }

    public int GroupID
    {
        get;
        private set;
    }

    public Npc NpcRef
    {
        get;
        private set;
    }

    public QuavaRix.Blueprint.Dweller DwellerRef
    {
        get;
        private set;
    }

    public DwellerActionState ActionState { get; set; }
    public long ActionTimeTick { get; set; }

    public bool isRequestLock { get; set; }

    public void SetDweller(int dwellerRefID)
    {
        // The same ID keys both the Dweller and Npc tables, so both references change together.
        DwellerRef = BlueprintStorage.Instance.Tables.Dweller[dwellerRefID];
        NpcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRefID];
    }
}
