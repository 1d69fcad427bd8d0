/*
 * Plays a named animation, optionally from a named set, with the character's Talk component
 * disabled. A play-once animation returns to Idle after its length. Otherwise the state keeps the
 * clip running until something else changes state.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatePlayAnim : CharacterState
{
    string animSet = null;
    string animName;
    bool playOnce;

    public CharacterStatePlayAnim(string animName, bool playOnce) : base(E_CHARACTER_STATE.PLAY_ANIM)
    {
        this.animName = animName;
        this.playOnce = playOnce;
    }

    public CharacterStatePlayAnim(string animSet, string animName, bool playOnce) : base(E_CHARACTER_STATE.PLAY_ANIM)
    {
        this.animSet = animSet;
        this.animName = animName;
        this.playOnce = playOnce;
    }

    public override void Enter()
    {
        Talk talk = character.GetComponent<Talk>();
        if (talk != null && talk.enabled)
        {
            talk.enabled = false;
        }   
    }

    public override void Leave()
    {
        Talk talk = character.GetComponent<Talk>();
        // Any disabled Talk is re-enabled here, including one that Enter found already disabled.
        if (talk != null && talk.enabled == false)
        {
            talk.enabled = true;
        }
    }

    public override IEnumerator Run()
    {
        if (playOnce)
        {
            float length = character.ChangeCharacterAnimation(animSet, animName, false, true);
            yield return new StateWaitForSeconds(length);
            manager.ChangeState(new CharacterStateIdle(), false);
        }
        else
        {
            character.ChangeCharacterAnimation(animSet, animName, false, false);
        }
    }
}
