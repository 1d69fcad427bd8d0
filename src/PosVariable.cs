/*
 * Holds a 2D logic position plus a height for the blackboard. X, Y and Height are exposed as float
 * properties, and a world position is computed on demand.
 */
using BehaviorTree;
using UnityEngine;

public partial class PosVariable : BlackboardVariableBase
{
    private PosVariable() : base()
    {
    }

    public PosVariable(Vector2 logicPos, float height) : base(BehaviorTree.BComplexType.Pos)
    {
        this.logicPos = logicPos;
        this.height = height;
    }

    public Vector3 PhysicsPos
    {
        get
        {
            // Recomputed on every read from DataManager's current outdoor flag, so the same logic
            // position can map to different world positions as that flag changes.
            return MathFunctions.GetWorldPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), logicPos, height);
        }
    }

    public Vector2 LogicPos
    {
        get
        {
            return logicPos;
        }
    }

    public override IBValue GetProperty(string property)
    {
        if(property == "X")
        {
            return new FloatValue(logicPos.x);
        }
        else if(property == "Y")
        {
            return new FloatValue(logicPos.y);
        }
        else if(property == "Height")
        {
            return new FloatValue(height);
        }
        return base.GetProperty(property);
    }
}
