/*
 * Turns a pond fish away from where it faces, fades it out and then destroys its controller. Over
 * two seconds it swims toward a point 10 units behind itself.
 */
using UnityEngine;

public class PondFishStateDisappear : PondFishState
{
    public PondFishStateDisappear () : base (E_POND_FISH_STATE.DISAPPEAR)
    {
    }

    public override void Enter ()
    {
        fish.UpdateTargetPosition (fish.transform.position + (-fish.transform.forward * 10));
        fish.ChangeAnimation ("walk01", true);
        fish.SetRotateSpeed (5.0f);        
        fish.EnableAlpha ();
    }

    public override void Update ()
    {
        // After 0.6 s the alpha eases from 1 down to 0 over one second, so the fish is fully clear
        // by 1.6 s, before it is removed at 2 s.
        if (stateTime > 0.6f) {
            fish.SetAlpha (1.0f - MathFunctions.TweenCurve (LeanTweenType.easeOutQuad, 0.0f, 1.0f, Mathf.Clamp01 (stateTime - 0.6f)));
        }

        if (stateTime > 2.0f) {
            ManagerBase<FishManager>.Instance.DestroyController (fish.GetComponent<Identity> ().instanceID);
            // The return keeps Move from running on a fish whose controller was just destroyed.
            return;
        }

        fish.Move (3.0f);
    }
}
