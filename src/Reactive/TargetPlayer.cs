/*
 * Player target with no parameters; ToString gives "Player" and Clone returns a new instance.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetPlayer : TargetBase
    {
        public TargetPlayer() : base(Targets.Player)
        {
        }

        public override string ToString()
        {
            return "Player";
        }

        public override TargetBase Clone()
        {
            return new TargetPlayer();
        }
    }
}
