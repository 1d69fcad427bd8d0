/*
 * Object target configured either by an instance id expression or by a reference expression.
 * Either one comes with an optional offset expression and a distance. ExprToValue resolves
 * whichever expressions are set into instanceID, objectRef, offsetX and offsetY. Clone copies the
 * expressions and distance but not the resolved values.
 */
using UnityEngine;
using BehaviorTree;
using Core;

namespace Reactive
{
    public class TargetObject : TargetBase
    {
        public long instanceID;
        public float offsetX;
        public float offsetY;
        public float distance;
        public IBRefValue objectRef;

        private string instanceIDExpr;
        private string valueExpr;
        private string offsetExpr;

        public TargetObject() : base(Targets.Object)
        {
        }

        /// <summary>
        /// This does not clear valueExpr, so if both setters have run, Clone takes the reference
        /// path.
        /// </summary>
        public void SetInstanceID(string instanceIDExpr, string offsetExpr, float distance)
        {
            this.instanceIDExpr = instanceIDExpr;
            this.offsetExpr = offsetExpr;
            this.distance = distance;
        }

        public void SetReference(string valueExpr, string offsetExpr, float distance)
        {
            this.valueExpr = valueExpr;
            this.offsetExpr = offsetExpr;
            this.distance = distance;
        }

        public override void ExprToValue(Blackboard blackboard)
        {
            if (!string.IsNullOrEmpty(instanceIDExpr))
            {
                instanceID = (blackboard.GetValueFromExpr(instanceIDExpr, 3) as LongValue).Value;
            }

            if (!string.IsNullOrEmpty(valueExpr))
            {
                // If the result is not an IBRefValue, the as cast leaves objectRef null.
                objectRef = blackboard.GetValueFromExpr(valueExpr, 6) as IBRefValue;
            }

            if (!string.IsNullOrEmpty(offsetExpr))
            {
                string offsets = blackboard.GetStringFromExpr(offsetExpr);
                // The offset string is comma-separated "x,y": "1.5,-2" sets offsetX 1.5 and
                // offsetY -2. A single value sets only offsetX and leaves offsetY unchanged.
                string[] values = offsets.Split(new char[] { ',' });
                if (values.Length >= 1)
                {
                    offsetX = float.Parse(values[0]);
                }

                if (values.Length >= 2)
                {
                    offsetY = float.Parse(values[1]);
                }
            }
        }

        public override TargetBase Clone()
        {
            TargetObject target = new TargetObject();
            // valueExpr takes precedence; otherwise the id path is copied, even when
            // instanceIDExpr is null.
            if (string.IsNullOrEmpty(valueExpr))
            {
                target.SetInstanceID(instanceIDExpr, offsetExpr, distance);
            }
            else
            {
                target.SetReference(valueExpr, offsetExpr, distance);
            }
            return target;
        }
    }
}
