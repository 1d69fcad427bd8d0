/*
 * Base for character states, holding the character and the reset flag that the state manager
 * assigns through Setup.
 */
using Core;
using UnityEngine;

public class CharacterState : StateBaseEx
{
    protected CharacterBase character;
    protected bool reset;

    protected CharacterState(E_CHARACTER_STATE state) : base((int)state)
    {
    }

    public void Setup(CharacterBase character, bool reset)
    {
        this.character = character;
        this.reset = reset;
    }
}
