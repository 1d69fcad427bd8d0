using BehaviorTree;

/// <summary>
/// The state of BlackboardVariableBase that its other half reads.
/// </summary>
public abstract partial class BlackboardVariableBase
{
    private BComplexType varType;
}
