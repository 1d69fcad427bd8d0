/*
 * NPC target whose id is either fixed at construction or resolved in ExprToValue from a blackboard
 * expression, read as an IntValue.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetNpc : TargetBase
    {
        public int id;
        private string idExpr;

        public TargetNpc(string idExpr) : base(Targets.Npc)
        {
            this.idExpr = idExpr;
        }

        public TargetNpc(int npcRefID) : base(Targets.Npc)
        {
            id = npcRefID;
        }

        public override void ExprToValue(Blackboard blackboard)
        {
            // Only null skips evaluation here, so an empty expression string would still be
            // evaluated.
            if (idExpr == null) return;
            id = (blackboard.GetValueFromExpr(idExpr, 2) as IntValue).Value;
        }

        public override string ToString()
        {
            // For example, id 12 gives "NPC=12".
            return string.Format("NPC={0}", id);
        }

        /// <summary>
        /// Copies idExpr, or the fixed id of a target made from one.
        /// </summary>
        public override TargetBase Clone()
        {
            if (idExpr == null) return new TargetNpc(id);
            return new TargetNpc(idExpr);
        }
    }
}
