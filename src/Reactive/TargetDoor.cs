/*
 * Door target with no parameters; Clone returns a new instance.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetDoor : TargetBase
    {
        public TargetDoor() : base(Targets.Door)
        {
        }

        public override TargetBase Clone()
        {
            return new TargetDoor();
        }
    }
}
