/*
 * The struggling phase of a hooked pond fish. Like the calm phase, it pins the fish to the cork,
 * with a faster animation, and it adds a water-bounce effect above the cork. The effect is spawned
 * in Enter, moved in Update and destroyed in Leave, so each visit owns its own copy. After a
 * random time drawn from blueprint constants, it returns to the calm state.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class PondFishStateResist : PondFishState
{
    /// <summary>
    /// Water-bounce effect object created in Enter; Update dereferences it, so Enter must run
    /// before the first Update.
    /// </summary>
    private GameObject fx;
    private Color color;

    private float resistTime;

    public PondFishStateResist () : base (E_POND_FISH_STATE.RESIST)
    {
        resistTime = UnityEngine.Random.Range (
            BlueprintStorage.Instance.GetConstantFloat (ConstantType.PondFishingFishResistTimeMin), 
            BlueprintStorage.Instance.GetConstantFloat (ConstantType.PondFishingFishResistTimeMax)
        );
    }

    public override void Enter ()
    {
        fish.SetRotateSpeed (10.0f);
        fish.SetAnimationSpeed (3.0f);
        fish.ChangeAnimation ("walk01", true);

        fish.fx_move.SetActive (true);

        fx = ResourceHelper.SpawnPrefab (E_BUNDLE_TYPE.FX, 0, "FX_fish_WaterBounceA01", null);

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

        GameObject.Destroy (fx);
    }

    public override void Update ()
    {
        // The effect stays 0.5 units above the cork wherever the cork drifts.
        fx.transform.position = fish.corkObject.position + Vector3.up * 0.5f;

        fish.UpdateTargetPosition (fish.corkObject.position);
        fish.targetHeight = fish.corkObject.position.y;

        fish.Move (100.0f);

        // The duration is drawn once per state object, so each swap back and forth picks a new
        // random length.
        if (resistTime < stateTime) {
            fish.ChangeState (new PondFishStateNotResist ());
        }
    }
}
