/*
 * Keeps a character lying on a prop. Run waits 0.3 seconds, marks the lie as completed and calls
 * the lie handler. If the state is left before that, Leave treats it as cancelled, frees the prop
 * and calls the cancel handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateLieIdle : CharacterState
{
    public CharacterStateLieIdle(Core.Action lieHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.LIE_IDLE)
    {
        this.lieHandler = lieHandler;
        this.cancelHandler = cancelHandler;
    }
    
    public override void Enter()
    {
        character.ChangeCharacterAnimation("lie_idle01", reset, false);
    }
    
    public override void Leave()
    {
        if (canceled)
        {
            character.UnoccupyProp();
            if(cancelHandler!= null)
                cancelHandler();            
        }
        base.Leave();
    }
    
    public override IEnumerator Run()
    {
        yield return new StateWaitForSeconds(0.3f);
        canceled = false;
        if (lieHandler != null)
            lieHandler();
    }
    
    private Core.Action lieHandler;
    private Core.Action cancelHandler;
    /// <summary>
    /// Starts true, so any Leave before Run finishes its wait counts as a cancel.
    /// </summary>
    private bool canceled = true;
}
