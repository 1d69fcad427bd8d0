/*
 * Room target whose slot number is resolved from a blackboard expression, read as an IntValue.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetRoom : TargetBase
    {
        public int slot;
        private string slotExpr;

        public TargetRoom(string slotExpr) : base(Targets.Room)
        {
            this.slotExpr = slotExpr;
        }

        public override void ExprToValue(Blackboard blackboard)
        {
            if (!string.IsNullOrEmpty(slotExpr))
            {
                slot = (blackboard.GetValueFromExpr(slotExpr, 2) as IntValue).Value;
            }
        }

        public override TargetBase Clone()
        {
            // Only the expression is copied, so the clone's slot stays 0 until its ExprToValue
            // runs.
            return new TargetRoom(slotExpr);
        }
    }
}
