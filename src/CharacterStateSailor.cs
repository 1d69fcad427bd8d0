/*
 * Two sailor states: each marks the character as riding on entry and switches to a fixed clip,
 * idle or rowing, passing both flags as false. Neither state clears the riding flag or moves to
 * another state by itself.
 */
using QuavaRix;
using UnityEngine;

public class SailorStateIdle : CharacterState
{
    public SailorStateIdle()
        : base(E_CHARACTER_STATE.SAILOR_IDLE)
    {
    }
    
    public override void Enter()
    {
        character.onRiding = true;
        character.ChangeCharacterAnimation("idle01", false, false);
    }
}

public class SailorStateRowing : CharacterState
{
    public SailorStateRowing()
        : base(E_CHARACTER_STATE.SAILOR_ROWING)
    {
    }
    
    public override void Enter()
    {
        character.onRiding = true;
        character.ChangeCharacterAnimation("row01", false, false);
    }
}
