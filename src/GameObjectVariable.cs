/*
 * Wraps a Unity GameObject for behaviour tree scripts. It converts the object's physical transform
 * into the game's logic coordinates, a mapping that depends on whether the data manager reports an
 * outdoor scene.
 */
using System.Globalization;
using UnityEngine;
using QuavaRix.Blueprint;
using BehaviorTree;

/// <summary>
/// 行为树GameObject变量
/// </summary>
public partial class GameObjectVariable : BlackboardVariableBase
{
    private GameObjectVariable() { }

    public GameObjectVariable(GameObject obj) :base(BComplexType.GameObject)
    {
        this.obj = obj;
    }

    public GameObject GameObject { get { return obj; } }

    public override IBValue GetValue()
    {
        // A destroyed or missing object turns the whole variable into Const.Null, because Unity's
        // overloaded equality treats destroyed objects as null.
        if (obj == null)
        {
            return Const.Null;
        }
        return base.GetValue();
    }

    public override IBValue GetProperty(string property)
    {
        if (property == "Pos")
        {
            Vector3 posPy = obj.transform.position;
            // The logic position and the height are derived separately from the same physical
            // position, using the same outdoor flag.
            Vector2 pos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), posPy);
            float height = MathFunctions.GetWorldHeightByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), posPy);
            return new PosVariable(pos, height);
        }
        if (property == "Forward")
        {
            Vector3 posPy = obj.transform.position;
            Vector2 pos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), posPy);
            // The direction maps both the position and a point one unit along the transform's
            // forward vector into logic space and normalises their difference, so it follows the
            // mapping's axes and scale.
            Vector2 posF = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), posPy + obj.transform.forward);
            Vector2 forward = (posF - pos).normalized;
            // Formatted as "x,y" with the invariant culture, so the decimal separator does not
            // change with locale.
            return new StringValue(string.Format(CultureInfo.InvariantCulture, "{0},{1}", forward.x, forward.y));
        }
        return base.GetProperty(property);
    }
}
