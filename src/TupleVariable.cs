/*
 * Groups two to five blackboard values into one Tuple variable. Each constructor sets as many
 * items as it receives. Both the Item1 to Item5 properties and GetProperty hand back the stored
 * values.
 */
using BehaviorTree;

public partial class TupleVariable : BlackboardVariableBase
{
    private TupleVariable() : base()
    {
    }

    /// <summary>
    /// Items past the constructor's arity are not assigned here, so a two-item tuple's Item3 to
    /// Item5 hold whatever their fields start with.
    /// </summary>
    public TupleVariable(IBValue item1, IBValue item2) : base(BehaviorTree.BComplexType.Tuple)
    {
        this.item1 = item1;
        this.item2 = item2;
    }

    public TupleVariable(IBValue item1, IBValue item2, IBValue item3) : base(BehaviorTree.BComplexType.Tuple)
    {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
    }

    public TupleVariable(IBValue item1, IBValue item2, IBValue item3, IBValue item4) : base(BehaviorTree.BComplexType.Tuple)
    {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
    }

    public TupleVariable(IBValue item1, IBValue item2, IBValue item3, IBValue item4, IBValue item5) : base(BehaviorTree.BComplexType.Tuple)
    {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
        this.item5 = item5;
    }

    public IBValue Item1
    {
        get
        {
            return item1;
        }
    }

    public IBValue Item2
    {
        get
        {
            return item2;
        }
    }

    public IBValue Item3
    {
        get
        {
            return item3;
        }
    }

    public IBValue Item4
    {
        get
        {
            return item4;
        }
    }

    public IBValue Item5
    {
        get
        {
            return item5;
        }
    }

    public override IBValue GetProperty(string property)
    {
        // Names are matched exactly; anything other than Item1 to Item5 goes to the base class, so
        // "item1" or "Item6" is not read from the tuple.
        switch (property)
        {
            case "Item1":
                return item1;
            case "Item2":
                return item2;
            case "Item3":
                return item3;
            case "Item4":
                return item4;
            case "Item5":
                return item5;
            default:
                return base.GetProperty(property);
        }
    }
}
