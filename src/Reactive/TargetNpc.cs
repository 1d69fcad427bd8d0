using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetNpc : TargetBase
    {
        public int id;
        private string idExpr;

        /// <summary>
        /// Builds from an expression that ExprToValue resolves into id.
        /// </summary>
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
            // Expects idExpr to give an IntValue.
            id = (blackboard.GetValueFromExpr(idExpr, 2) as IntValue).Value;
        }

        public override string ToString()
        {
            return string.Format("NPC={0}", id);
        }

        /// <summary>
        /// Copies only idExpr, so a target made from a fixed id does not keep that id in the copy.
        /// </summary>
        public override TargetBase Clone()
        {
            return new TargetNpc(idExpr);
        }
    }
}
