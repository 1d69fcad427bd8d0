/*
 * Lets behaviour tree scripts read blueprint float constants by name and check whether full assets
 * are available. It adds no properties of its own, so every property read falls to the base class.
 */
using System;
using BehaviorTree;
using QuavaRix.Blueprint;


public class GameConfigVariable : BlackboardVariableBase
{

    public GameConfigVariable() : base(BComplexType.WorldScene) { }

    public override IBValue GetProperty(string property)
    {
        return base.GetProperty(property);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "GetConstant")
        {
            if (parameters.Length == 1)
            {
                var key = parameters[0].ToString();
                // The default is Const.Zero, so an unknown constant name still returns Success
                // with zero instead of an error.
                returnVal = Const.Zero;
                // Each ConstantType value's name is compared with the parameter text, and the
                // first match reads its float from BlueprintStorage.
                foreach (ConstantType type in Enum.GetValues(typeof(ConstantType)))
                {
                    if (type.ToString() == key)
                    {
                        returnVal = new FloatValue(BlueprintStorage.Instance.GetConstantFloat(type));
                        break;
                    }
                }
                return MethodResult.Success;
            }
            else
            {
                return MethodResult.ErrorParam;
            }

        }
        if (method == "HasFullAssets")
        {
            // True needs both an avatar level above 6, so 7 or more, and a positive full-assets
            // check from ResourceHelper.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level > 6 && ResourceHelper.IsFullAssetsLoaded())
            {
                returnVal = Const.True;
            }
            else
            {
                returnVal = Const.False;
            }
            return MethodResult.Success;
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
