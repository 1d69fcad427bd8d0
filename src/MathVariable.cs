/*
 * Implements the Math blackboard variable, whose CallMethod maps method names to integer helpers
 * (random, increment, decrement, min, max, clamp), to Operators-based addition and subtraction,
 * and to the distance between two position variables. Unknown names are forwarded to the base
 * class. A wrong parameter count answers Const.Null with ParamMiss.
 */
using BehaviorTree;
public class MathVariable : BlackboardVariableBase
{
    public MathVariable() : base(BehaviorTree.BComplexType.Math)
    {

    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "Random" || method == "Rand")
        {
            if (parameters.Length == 2)
            {
                var valueA = GetInt(parameters[0]); // Param1
                var valueB = GetInt(parameters[1]); // Param2
                // UnityEngine.Random.Range on ints excludes the upper bound, so Random(1, 6)
                // yields 1 to 5 and Random(4, 4) yields 4. A reversed range returns the first
                // value unchanged, so Random(5, 2) gives 5.
                if (valueA.Value <= valueB.Value)
                {
                    returnVal = new IntValue(UnityEngine.Random.Range(valueA.Value, valueB.Value));
                }
                else
                {
                    returnVal = new IntValue(valueA.Value);
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Dec")
        {
            if (parameters.Length == 1)
            {
                var valueA = GetInt(parameters[0]); // Param1
                // Only the returned IntValue carries the decremented value; nothing here writes it
                // back to the parameter, so the caller must store the result.
                returnVal = new IntValue(valueA.Value - 1);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Inc")
        {
            if (parameters.Length == 1)
            {
                var valueA = GetInt(parameters[0]); // Param1
                returnVal = new IntValue(valueA.Value + 1);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Add")
        {
            if (parameters.Length == 2)
            {
                string errorMessage = string.Empty;
                // AddNumber writes the result into returnVal itself. The factor 1 here and -1 in
                // Subtract let one helper serve both operations.
                var result = Operators.AddNumber(blackboard, parameters[0], parameters[1], 1, out returnVal, "$Math.Add", ref errorMessage); // Param1, Param2
                // Unlike the Logic methods, a TypeError is logged to the Unity console before
                // ParamMiss is returned, and returnVal keeps whatever AddNumber assigned.
                if(result == Operators.OpResult.TypeError)
                {
                    UnityEngine.Debug.LogError(errorMessage);
                    return MethodResult.ParamMiss;
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Subtract")
        {
            if (parameters.Length == 2)
            {
                string errorMessage = string.Empty;
                var result = Operators.AddNumber(blackboard, parameters[0], parameters[1], -1, out returnVal, "$Math.Subtract", ref errorMessage); // Param1, Param2, -1
                if(result == Operators.OpResult.TypeError)
                {
                    UnityEngine.Debug.LogError(errorMessage);
                    return MethodResult.ParamMiss;
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Max")
        {
            if (parameters.Length == 2)
            {
                var valueA = GetInt(parameters[0]); // Param1
                var valueB = GetInt(parameters[1]); // Param2
                // Both inputs pass through GetInt, so the result is an IntValue whatever the
                // parameters' original types.
                returnVal = new IntValue(UnityEngine.Mathf.Max(valueA.Value, valueB.Value));
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Min")
        {
            if (parameters.Length == 2)
            {
                var valueA = GetInt(parameters[0]); // Param1
                var valueB = GetInt(parameters[1]); // Param2
                returnVal = new IntValue(UnityEngine.Mathf.Min(valueA.Value, valueB.Value));
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if (method == "Clamp")
        {
            if (parameters.Length == 3)
            {
                var valueA = GetInt(parameters[0]); // Param1
                var valueB = GetInt(parameters[1]); // Param2
                var valueC = GetInt(parameters[2]); // Param3
                // Mathf.Clamp takes value, min and max in that order, so Clamp(15, 0, 10) gives 10
                // and Clamp(-3, 0, 10) gives 0.
                returnVal = new IntValue(UnityEngine.Mathf.Clamp(valueA.Value, valueB.Value, valueC.Value));
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "Distance")
        {
            if (parameters.Length == 2)
            {
                var valueA = parameters[0].GetReference() as PosVariable; // Param1
                var valueB = parameters[1].GetReference() as PosVariable; // Param2
                // Measures in the 2D logic plane through LogicPos, so height is ignored; positions
                // (0,0) and (3,4) give 5 as a FloatValue.
                returnVal = new FloatValue(UnityEngine.Vector2.Distance(valueA.LogicPos, valueB.LogicPos));
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }

}
