/*
 * The shaking state of a pond fish after a successful bite. It only makes sure the looping 3D fish
 * sound is playing; Leave does nothing.
 */
using UnityEngine;

public class PondFishStateShake : PondFishState
{
    public PondFishStateShake () : base (E_POND_FISH_STATE.SHAKE)
    {
    }

    public override void Enter ()
    {
        // The sound object may already exist from an earlier state, in which case no second loop
        // is started.
        if (fish.soundTarget == null) {
            fish.soundTarget = new GameObject ();
            fish.soundTarget.transform.SetParent (fish.transform);

            ManagerBase<SoundManager>.Instance.PlayGameObject (
                AudioGroup.Object, 
                "3D-Fish-Loop", 
                0.7f, 
                true,
                fish.soundTarget
            );
        }
    }

    public override void Leave ()
    {
    }
}
