/*
 * The calm phase of a hooked pond fish. It follows the cork very closely for a random time, then
 * hands over to the resisting state. That state switches back to this one in turn, so a hooked
 * fish keeps alternating between the two. The looping fish sound is started only when the fish has
 * no sound target yet, so one loop carries across these states and the shaking state.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class PondFishStateNotResist : PondFishState
{
    private float nonResistTime;

    public PondFishStateNotResist () : base (E_POND_FISH_STATE.NOT_RESIST)
    {
        // Random.Range with floats includes both ends, so the calm phase lasts from the blueprint
        // minimum to the maximum seconds.
        nonResistTime = UnityEngine.Random.Range (
            BlueprintStorage.Instance.GetConstantFloat (ConstantType.PondFishingFishNonResistTimeMin),
            BlueprintStorage.Instance.GetConstantFloat (ConstantType.PondFishingFishNonResistTimeMax)
        );
    }

    public override void Enter ()
    {
        fish.SetRotateSpeed (10.0f);
        fish.SetAnimationSpeed (2.0f);
        fish.ChangeAnimation ("walk01", true);

        fish.fx_move.SetActive (true);

        // The sound object is parented to the fish so the 3D loop follows it; the null check stops
        // each new state from adding another loop.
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
        fish.SetAnimationSpeed (1.0f);
    }

    public override void Update ()
    {
        fish.UpdateTargetPosition (fish.corkObject.position);
        fish.targetHeight = fish.corkObject.position.y;

        // Speed 100 per second effectively snaps the fish onto the cork position and height every
        // frame.
        fish.Move (100.0f);

        if (nonResistTime < stateTime) { 
            fish.ChangeState (new PondFishStateResist ());
        }
    }
}
