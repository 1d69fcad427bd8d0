using BehaviorTree;

/// <summary>
/// The state of TupleVariable that its other half reads.
/// </summary>
public partial class TupleVariable
{
    private IBValue item1;
    private IBValue item2;
    private IBValue item3;
    private IBValue item4;
    private IBValue item5;
}
