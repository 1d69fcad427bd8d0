/*
 * Building target identified by an instance id. The id is either given directly or resolved from a
 * blackboard expression in ExprToValue.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetBuilding : TargetBase
    {
        public long instanceID;
        private string instanceIDExpr;

        public TargetBuilding(string instanceIDExpr) : base(Targets.Building)
        {
            this.instanceIDExpr = instanceIDExpr;
        }

        public TargetBuilding(long instanceID) : base(Targets.Building)
        {
            this.instanceID = instanceID;
        }

        public override void ExprToValue(Blackboard blackboard)
        {
            if (!string.IsNullOrEmpty(instanceIDExpr))
            {
                // The expression's result is read as a LongValue. A target built with a fixed id
                // skips this step and keeps that id.
                instanceID = (blackboard.GetValueFromExpr(instanceIDExpr, 3) as LongValue).Value;
            }
        }

        /// <summary>
        /// Copies the expression, or the fixed id of a target made from one.
        /// </summary>
        public override TargetBase Clone()
        {
            if (string.IsNullOrEmpty(instanceIDExpr)) return new TargetBuilding(instanceID);
            // The clone's instanceID stays 0 until its own ExprToValue runs.
            return new TargetBuilding(instanceIDExpr);
        }
    }
}
