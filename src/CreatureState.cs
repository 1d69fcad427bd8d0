using System.Collections;

/// <summary>
/// A state of a CreatureObject (a construction worker, a bird...). The plain form runs the given
/// routine; its tag tells callers what the creature is doing.
/// </summary>
public class CreatureState : StateBaseEx
{
    protected CreatureObject creature;
    private IEnumerator routine;
    private int tag;

    public CreatureState(IEnumerator routine, int tag)
        : base(0)
    {
        this.routine = routine;
        this.tag = tag;
    }

    public void Setup(CreatureObject creature)
    {
        this.creature = creature;
    }

    public override int GetTag()
    {
        return tag;
    }

    public override IEnumerator Run()
    {
        return routine;
    }
}
