/*
 * Waypoint target named by a group string and a numeric id, either fixed at construction or
 * resolved from blackboard expressions. hasExpr records which constructor was used, and both
 * ExprToValue and Clone branch on it.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetWaypoint : TargetBase
    {
        public string group;
        public int id;
        private string groupExpr;
        private string idExpr;
        /// <summary>
        /// Set only by the expression constructor, even when the expressions passed are null.
        /// </summary>
        private bool hasExpr;

        public TargetWaypoint(string groupExpr, string idExpr) : base(Targets.Waypoint)
        {
            this.groupExpr = groupExpr;
            this.idExpr = idExpr;
            this.hasExpr = true;
        }

        public TargetWaypoint(string group, int id) : base(Targets.Waypoint)
        {
            this.group = group;
            this.id = id;
        }

        public override void ExprToValue(Blackboard blackboard)
        {
            if (!hasExpr)
            {
                return;
            }
            // The group expression is always evaluated on this path; only the id expression is
            // optional.
            group = blackboard.GetStringFromExpr(groupExpr);
            if (!string.IsNullOrEmpty(idExpr))
            {
                id = (blackboard.GetValueFromExpr(idExpr, 2) as IntValue).Value;
            }
            else
            {
                // A missing id expression resets id to 0 rather than keeping an earlier value.
                id = 0;
            }
        }

        public override string ToString()
        {
            // For example, group "gate" and id 3 give "(gate:3)".
            return string.Format("({0}:{1})", group, id);
        }

        /// <summary>
        /// A waypoint built from expressions copies only the expressions, so the copy must run
        /// ExprToValue before its group and id are used.
        /// </summary>
        public override TargetBase Clone()
        {
            if (!hasExpr)
            {
                return new TargetWaypoint(group, id);
            }
            return new TargetWaypoint(groupExpr, idExpr);
        }
    }
}
