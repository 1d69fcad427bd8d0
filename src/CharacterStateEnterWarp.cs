/*
 * Moves a character to one unit back along a warp's forward axis from its physical position, and
 * for the player character triggers the warp on arrival. Only the player runs, and only while more
 * than 4.5 units remain.
 */
using UnityEngine;

public class CharacterStateEnterWarp : CharacterStateMoveBase
{
    bool isRun;
    Warp warp;

    public CharacterStateEnterWarp(Warp warp) : base(E_CHARACTER_STATE.ENTER_WARP)
    {
        this.warp = warp;
    }

    public override void Enter()
    {
        character.UpdateTargetPosition(warp.GetPhysicPos() - warp.transform.forward);
        if (character is PlayerCharacter && character.DistanceToStop > 4.5f)
        {
            walkLength = character.ChangeCharacterAnimation("run01", false, false);
            isRun = true;
        }
        else
        {
            walkLength = character.ChangeCharacterAnimation("walk01", false, false);
            isRun = false;
        }
    }
    
    public override void Update()
    {
        // Switching to walk resets walkTime so that step sounds restart in phase with the new walk
        // clip.
        if(isRun && character.DistanceToStop < 4.5f)
        {
            walkLength = character.ChangeCharacterAnimation("walk01", false, false);
            walkTime = 0;
            isRun = false;
        }

        if (character is PlayerCharacter)
        {
            if(isRun)
            {
                PlayRunSound(Time.deltaTime);
            } else
            {
                PlayWalkSound(Time.deltaTime); 
            }
        }

        // Both the run and walk speeds are scaled by MoveSpeed.
        character.Move(isRun ? character.RunSpeed * character.MoveSpeed : character.WalkSpeed * character.MoveSpeed);
        
        const float epsilon = 0.2f;
        // Arriving within 0.2 units fires the warp for the player, while stopping anywhere short
        // of that returns the character to Idle.
        if (character.DistanceToTarget < epsilon)
        {   
            if (character is NPC)
            {
            }
            else if (character is PlayerCharacter)
            {
                warp.OnWarp();
            }
        }
        else if (character.Stopped)
        {
            manager.ChangeState(new CharacterStateIdle(), false);
        }
    }
}
