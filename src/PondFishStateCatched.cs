/*
 * Switches a caught pond fish to its in-air color at full opacity and turns off both water
 * effects.
 */
using UnityEngine;

public class PondFishStateCatched : PondFishState
{
    public PondFishStateCatched () : base (E_POND_FISH_STATE.CATCHED)
    {
    }

    public override void Enter ()
    {
        fish.SetColor (GameConfig.FishColorInAir);
        fish.SetAlpha (1.0f);

        fish.fx_move.SetActive (false);
        fish.fx_stream.SetActive (false);
    }
}
