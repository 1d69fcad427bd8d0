/*
 * Train target with no parameters; Clone simply returns a new instance.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetTrain : TargetBase
    {
        public TargetTrain() : base(Targets.Train)
        {
        }

        public override TargetBase Clone()
        {
            return new TargetTrain();
        }
    }
}
