/*
 * Holds a visitor's NPC table row, looked up once in the constructor, and a coin amount that
 * callers set.
 */
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public class VisitorData
{
	public VisitorData(int npcRefID)
	{
		NpcRef = BlueprintStorage.Instance.Tables.Npc[npcRefID];
    }

    public Blueprint.Npc NpcRef
    {
        get;
        private set;
    }

    public int Coin
    {
        get;
        set;
    }
}
