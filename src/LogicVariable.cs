/*
 * Implements the Logic blackboard variable, whose CallMethod matches an exact, case-sensitive
 * method name against boolean operators, equality and numeric comparisons, and null and zero
 * tests, and passes any other name to the base class. Results come back through returnVal as
 * Const.True or Const.False with MethodResult.OK. Several cases yield Const.Null with
 * MethodResult.ParamMiss: a parameter count the method does not accept, a non-boolean argument to
 * Not, or a comparison that Operators reports as TypeError. Error messages collected from
 * Operators are never logged or returned.
 */
using BehaviorTree;
public class LogicVariable : BlackboardVariableBase
{
    public LogicVariable() : base(BehaviorTree.BComplexType.Logic)
    {

    }

    /// <summary>
    /// Parameters beyond those a method reads are ignored, except for IsNull, IsNotNull, IsZero and
    /// IsNotZero, which demand exactly one.
    /// </summary>
    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if(method == "Not")
        {
            // A parameter that GetBool cannot turn into a boolean reaches the same ParamMiss exit
            // as a missing one, unlike And and Or below, which treat it as false.
            if (parameters.Length >= 1)
            {
                var valueBool = GetBool(parameters[0]); // Param1
                if (valueBool != null)
                {
                    returnVal = valueBool.Value ? Const.False : Const.True;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "And")
        {
            if (parameters.Length >= 2)
            {
                var valueBool1 = GetBool(parameters[0]); // Param1
                // Short-circuits: a false or non-boolean first operand gives False without reading
                // the second, so And(false, x) is False whatever x is.
                if(valueBool1 == null || !valueBool1.Value)
                {
                    returnVal = Const.False;
                    return MethodResult.OK;
                }
                var valueBool2 = GetBool(parameters[1]); // Param2
                // Only a second operand that converts to true makes the result True; a non-boolean
                // second operand counts as false.
                if(valueBool2 != null && valueBool2.Value)
                {
                    returnVal = Const.True;
                    return MethodResult.OK;
                }
                returnVal = Const.False;
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "Or")
        {
            if (parameters.Length >= 2)
            {
                var valueBool1 = GetBool(parameters[0]); // Param1
                // A true first operand returns True at once; non-boolean operands count as false,
                // so Or(x, y) with neither convertible gives False rather than ParamMiss.
                if(valueBool1 != null && valueBool1.Value)
                {
                    returnVal = Const.True;
                    return MethodResult.OK;
                }
                var valueBool2 = GetBool(parameters[1]); // Param2
                if(valueBool2 != null && valueBool2.Value)
                {
                    returnVal = Const.True;
                    return MethodResult.OK;
                }
                returnVal = Const.False;
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "AreEqual")
        {
            if(parameters.Length >= 2)
            {
                string errorMessage = string.Empty;
                // NullValue is settled here before Operators.AreEqual is called: two nulls are
                // equal, and one null against any other value is unequal, so AreEqual(Null, 3)
                // gives False.
                if (parameters[0] is NullValue || parameters[1] is NullValue)
                {
                    if(parameters[0] is NullValue && parameters[1] is NullValue)
                    {
                        returnVal = Const.True;
                    }
                    else
                    {
                        returnVal = Const.False;
                    }
                    return MethodResult.OK;
                }
                var result = Operators.AreEqual(blackboard, parameters[0], parameters[1], "$Logic.AreEqual", ref errorMessage); // Param1, Param2
                // Any result other than TypeError is a valid comparison, with only OK meaning
                // equal; TypeError drops to the ParamMiss exit below.
                if (result != Operators.OpResult.TypeError)
                {
                    returnVal = result == Operators.OpResult.OK ? Const.True : Const.False;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "AreNotEqual")
        {
            if(parameters.Length >= 2)
            {
                if (parameters[0] is NullValue || parameters[1] is NullValue)
                {
                    if(parameters[0] is NullValue && parameters[1] is NullValue)
                    {
                        returnVal = Const.False;
                    }
                    else
                    {
                        returnVal = Const.True;
                    }
                    return MethodResult.OK;
                }
                string errorMessage = string.Empty;
                var result = Operators.AreEqual(blackboard, parameters[0], parameters[1], "$Logic.AreNotEqual", ref errorMessage); // Param1, Param2
                if (result != Operators.OpResult.TypeError)
                {
                    // Inverts the AreEqual outcome, so any result that is neither OK nor TypeError
                    // reads as not equal.
                    returnVal = result != Operators.OpResult.OK ? Const.True : Const.False;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "Greater")
        {
            if(parameters.Length >= 2)
            {
                string errorMessage = string.Empty;
                // Both operands reach CompareNumber as their ToString text rather than as values,
                // and NullValue gets no special case here, so its handling is left to
                // CompareNumber; the three methods below follow the same pattern with a different
                // CompareOp.
                var result = Operators.CompareNumber(blackboard, parameters[0].ToString(), parameters[1].ToString(), Operators.CompareOp.Greater, "$Logic.Greater", ref errorMessage); // Param1, Param2
                if (result != Operators.OpResult.TypeError)
                {
                    returnVal = result == Operators.OpResult.OK ? Const.True : Const.False;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "GreaterOrEqual")
        {
            if(parameters.Length >= 2)
            {
                string errorMessage = string.Empty;
                var result = Operators.CompareNumber(blackboard, parameters[0].ToString(), parameters[1].ToString(), Operators.CompareOp.GreaterOrEqual, "$Logic.GreaterOrEqual", ref errorMessage); // Param1, Param2
                if (result != Operators.OpResult.TypeError)
                {
                    returnVal = result == Operators.OpResult.OK ? Const.True : Const.False;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "Less")
        {
            if(parameters.Length >= 2)
            {
                string errorMessage = string.Empty;
                var result = Operators.CompareNumber(blackboard, parameters[0].ToString(), parameters[1].ToString(), Operators.CompareOp.Less, "$Logic.Less", ref errorMessage); // Param1, Param2
                if (result != Operators.OpResult.TypeError)
                {
                    returnVal = result == Operators.OpResult.OK ? Const.True : Const.False;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "LessOrEqual")
        {
            if(parameters.Length >= 2)
            {
                string errorMessage = string.Empty;
                var result = Operators.CompareNumber(blackboard, parameters[0].ToString(), parameters[1].ToString(), Operators.CompareOp.LessOrEqual, "$Logic.LessOrEqual", ref errorMessage); // Param1, Param2
                if (result != Operators.OpResult.TypeError)
                {
                    returnVal = result == Operators.OpResult.OK ? Const.True : Const.False;
                    return MethodResult.OK;
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "IsNull")
        {
            // Exactly one parameter is required, so IsNull(a, b) gives ParamMiss rather than
            // testing a.
            if(parameters.Length == 1)
            {
                // Tests the runtime type only, without converting the value first.
                if(parameters[0] is NullValue)
                {
                    returnVal = Const.True;
                }
                else
                {
                    returnVal = Const.False;
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "IsNotNull")
        {
            if(parameters.Length == 1)
            {
                if(parameters[0] is NullValue)
                {
                    returnVal = Const.False;
                }
                else
                {
                    returnVal = Const.True;
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "IsZero")
        {
            if(parameters.Length == 1)
            {
                string errorMessage = string.Empty;
                // A NullValue argument is not compared with zero; it leaves this branch and ends
                // in Null with ParamMiss rather than False.
                if(!(parameters[0] is NullValue))
                {
                    // Equality with Const.Zero goes through Operators.AreEqual, so that method's
                    // conversions decide whether a value counts as zero.
                    var result = Operators.AreEqual(blackboard, parameters[0], Const.Zero, "$Logic.IsZero", ref errorMessage);
                    if (result != Operators.OpResult.TypeError)
                    {
                        returnVal = result == Operators.OpResult.OK ? Const.True : Const.False;
                        return MethodResult.OK;
                    }
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "IsNotZero")
        {
            if(parameters.Length == 1)
            {
                string errorMessage = string.Empty;
                if(!(parameters[0] is NullValue))
                {
                    var result = Operators.AreEqual(blackboard, parameters[0], Const.Zero, "$Logic.IsNotZero", ref errorMessage);
                    if (result != Operators.OpResult.TypeError)
                    {
                        returnVal = result != Operators.OpResult.OK ? Const.True : Const.False;
                        return MethodResult.OK;
                    }
                }
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        // Names not matched above, including differently cased ones such as "not", go to the base
        // class.
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
