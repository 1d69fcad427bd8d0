/*
 * Swims a pond fish up to the fishing cork with a faster swim animation and the movement effect
 * on. On arrival it moves to the leaving state or the shaking state, depending on the flag given
 * to the constructor.
 */
using UnityEngine;

public class PondFishStateBite : PondFishState
{
    private bool failed;

    public PondFishStateBite (bool failed) : base (E_POND_FISH_STATE.BITE)
    {
        this.failed = failed;
    }

    public override void Enter ()
    {
        // The target is set to the cork again in every Update because the cork can move. The
        // height, 0.4 below the cork, is set only here.
        fish.UpdateTargetPosition (fish.corkObject.position);
        fish.SetHeight (fish.corkObject.position.y - 0.4f);

        fish.SetRotateSpeed (5.0f);
        fish.SetAnimationSpeed (2.0f);
        fish.ChangeAnimation ("walk01", true);

        fish.fx_move.SetActive (true);
    }

    public override void Leave ()
    {
        fish.SetAnimationSpeed (1.0f);
        fish.fx_move.SetActive (false);
    }

    public override void Update ()
    {
        fish.UpdateTargetPosition (fish.corkObject.position);

        // The fish counts as arrived when it is within 0.0001 of its target; until then it moves
        // at speed 3.
        if (fish.DistanceToStop <= 0.0001f) {
            if (failed) {
                manager.ChangeState (new PondFishStateDisappear ());
            } else {
                manager.ChangeState (new PondFishStateShake ());
            }
        } else {
            fish.Move (3.0f);
        }
    }
}
