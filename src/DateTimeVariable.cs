/*
 * Gives behaviour tree scripts time helpers: the network clock's current ticks, the sky manager's
 * night flag, a tick-to-seconds conversion and an hour range test. It wraps no object and has a
 * parameterless public constructor.
 */
using System;
using QuavaRix.Blueprint;
using UnityEngine;
using BehaviorTree;

/// <summary>
/// 行为树DateTime变量
/// </summary>
public class DateTimeVariable : BlackboardVariableBase
{
    public DateTimeVariable() :base(BComplexType.DateTime) { }

    public override IBValue GetProperty(string property)
    {
        if (property == "Now")
        {
            return new LongValue(ManagerBase<NetworkManager>.Instance.Now.Ticks);
        }
        else if(property == "IsNight")
        {
	        return ManagerBase<SkyManager>.Instance.IsNight() ? Const.True : Const.False;
        }
        else
        {
            return base.GetProperty(property);
        }
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if (method == "TickToSeconds")
        {
            if (parameters.Length > 0)
            {
                LongValue tickVar = GetLong(parameters[0]);
                // Example: 25,000,000 ticks at 100 nanoseconds each converts to 2.5 seconds, then
                // narrowed to float.
                returnVal = new FloatValue((float)(new TimeSpan(tickVar.Value).TotalSeconds));
                return MethodResult.Success;
            }
            returnVal = Const.Null;
            return MethodResult.ErrorParam;
        }
        if (method == "BetweenHours")
        {
            if (parameters.Length == 2)
            {
                int startHour = GetInt(parameters[0]).Value;
                int endHour = GetInt(parameters[1]).Value;
                // The hour comes from the device's local clock, DateTime.Now, not from the network
                // clock used by the Now property.
                int now = DateTime.Now.Hour;
                bool isInScope = false;
                // Example: 9 and 17 cover hours 9 through 17, both ends included.
                if (startHour <= endHour)
                {
                    isInScope = startHour <= now && now <= endHour;
                }
                else
                {
                    // A start later than the end wraps past midnight. 22 and 6 cover hours 22 and
                    // 23 plus 0 to 5, so the end hour itself is excluded in this branch.
                    isInScope = (startHour <= now && now <= 24) || (now < endHour);
                }
                returnVal = isInScope ? Const.True : Const.False;
                return MethodResult.Success;
            }
            returnVal = Const.Null;
            return MethodResult.ErrorParam;
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
