/*
 * Shared base for the behaviour tree's wrapper variables: each instance is at once the variable,
 * its reference and its value, tagged with a complex type ID. Subclasses override GetProperty and
 * CallMethod, handle the names they know and fall through to these versions. Here every property
 * is Const.Null, and every method except GetType gives Const.Null with Undefined.
 */
using System;
using UnityEngine;
using QuavaRix.Blueprint;
using BehaviorTree;

/// <summary>
/// 行为树变量基类
/// </summary>
public abstract partial class BlackboardVariableBase : IBVariable, IBRefValue, IBValue
{
    protected BlackboardVariableBase() { }

    public BlackboardVariableBase(BComplexType varType)
    {
        this.varType = varType;
    }

    public int GetTypeID()
    {
        return (int)varType;
    }

    public bool Equals(IBValue value)
    {
        // Equality is by reference, so two wrappers around the same object are not equal.
        return this == value;
    }

    public IBValue ConvertTo(int typeID)
    {
        // Only a request for the generic Object type succeeds. Any other type, including this
        // variable's own complex type ID, gives Const.Null.
        if(typeID == (int)BaseType.Object)
        {
            return this;
        }
        return Const.Null;
    }
    public IBVariable GetReference()
    {
        return this;
    }
    public virtual IBValue GetValue()
    {
        return this;
    }
    public IBValue GetValue(int typeID)
    {
        // Unlike ConvertTo, this also accepts the variable's own type ID. It goes through the
        // virtual GetValue, so a subclass can still answer Const.Null.
        if (typeID == (int)BaseType.Object || typeID == GetTypeID())
        {
            return GetValue();
        }
        return Const.Null;
    }

    public IBValue GetProperty(string property, int typeID)
    {
        // The property is read first and then converted, so a typed read of a complex wrapper
        // property only succeeds with the Object type ID.
        return GetProperty(property).ConvertTo(typeID);
    }
    public virtual IBValue GetProperty(string property)
    {
        return Const.Null;
    }

    public IBValue SetValue(IBValue value)
    {
        //临时变量不需要支持赋值
        return Const.Null;
    }
    public IBValue SetProperty(string property, IBValue value)
    {
        //临时变量不需要支持赋值
        return Const.Null;
    }

    public virtual MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "GetType")
        {
            returnVal = new StringValue(varType.ToString());
            return MethodResult.Success;
        }
        returnVal = Const.Null;//default do nothing
        return MethodResult.Undefined;
    }

    public BoolValue GetBool(IBValue value)
    {
        // Each helper converts and then casts with as, giving null whenever the converted value is
        // not of the expected class. Callers that read .Value therefore need convertible input.
        return value.ConvertTo((int)BaseType.Bool) as BoolValue;
    }
    public IntValue GetInt(IBValue value)
    {
        return value.ConvertTo((int)BaseType.Int) as IntValue;
    }
    public LongValue GetLong(IBValue value)
    {
        return value.ConvertTo((int)BaseType.Long) as LongValue;
    }
    public FloatValue GetFloat(IBValue value)
    {
        return value.ConvertTo((int)BaseType.Float) as FloatValue;
    }
}
