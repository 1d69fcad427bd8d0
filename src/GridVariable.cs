/*
 * Exposes the X and Y cells of a grid to behaviour tree scripts as integer properties, and passes
 * every other name to the base class.
 */
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树Grid变量
/// </summary>
public partial class GridVariable : BlackboardVariableBase
{
    private GridVariable() { }

    public GridVariable(Grid grid) :base(BComplexType.Grid)
    {
        this.grid = grid;
    }

    public override IBValue GetProperty(string property)
    {
        if (property == "X")
        {
            return new IntValue(grid.GridX);
        }
        if (property == "Y")
        {
            return new IntValue(grid.GridY);
        }
        return base.GetProperty(property);
    }
}
