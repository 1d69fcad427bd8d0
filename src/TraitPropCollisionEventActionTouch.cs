/*
 * Answers Touch and Untouch messages for a listed id by starting or stopping the touch effect
 * components found on this object or its parents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropCollisionEventActionTouch : MonoBehaviour
{
    [Serializable]
    public class PropTouch
    {
        public string id;
    }

    public List<PropTouch> touches;

    void Touch(string id)
    {
        for (int i=0; i<touches.Count; i++)
        {
            var touch = touches[i];
            if (touch.id == id)
            {
                // PseudoTouch is set true only while the Play calls below run and is removed right
                // after, so selectIf expressions evaluated inside those calls can test it but
                // later frames cannot see it.
                ManagerBase<DataManager>.Instance.Blackboard.SetVar(
                    "PseudoTouch", new BehaviorTree.PrimitiveVariable(BehaviorTree.Const.True));

                var fxAnimTouch = GetComponentInParent<TraitPropFXAnimTouch>();
                if (fxAnimTouch != null)
                {
                    fxAnimTouch.Play();
                }
                var fxAnimSeqTouch = GetComponentInParent<TraitPropFXAnimSeqTouch>();
                if (fxAnimSeqTouch != null)
                {
                    fxAnimSeqTouch.Play();
                }

                ManagerBase<DataManager>.Instance.Blackboard.UnsetVar("PseudoTouch");
            }
        }
    }

    void Untouch(string id)
    {
        for (int i=0; i<touches.Count; i++)
        {
            var touch = touches[i];
            if (touch.id == id)
            {
                // Untouch only stops the effects and leaves the blackboard alone.
                var fxAnimTouch = GetComponentInParent<TraitPropFXAnimTouch>();
                if (fxAnimTouch != null)
                {
                    fxAnimTouch.Stop();
                }
                var fxAnimSeqTouch = GetComponentInParent<TraitPropFXAnimSeqTouch>();
                if (fxAnimSeqTouch != null)
                {
                    fxAnimSeqTouch.Stop();
                }
            }
        }
    }
}
