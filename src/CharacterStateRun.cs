/*
 * Runs the character toward its stop point and drops to Walk once it gets close.
 */
using Core;

public class CharacterStateRun : CharacterStateMoveBase 
{
    public CharacterStateRun() : base(E_CHARACTER_STATE.RUN)
    {
    }

    public override void Enter()
    {
        walkLength = character.ChangeCharacterAnimation("run01", reset, false);
        character.SetAnimationSpeed(character.MoveSpeed);
    }

    public override void Leave()
    {
        character.SetAnimationSpeed(1f);
    }

    public override void Update()
    {
        if (character is PlayerCharacter)
        {
            PlayRunSound(UnityEngine.Time.deltaTime);
        }

        float runBonusWeight = 1.0f;
        if (character.DistanceToStop > 16f)
        {
           runBonusWeight = 1.35f;
        }

        // Speed ramps from walk speed to run speed over the first third of a second, so at
        // stateTime 0.1 it is 30 percent of the way. More than 16 units out, the speed is also
        // multiplied by 1.35.
        character.Move(UnityEngine.Mathf.Lerp(character.WalkSpeed, character.RunSpeed, UnityEngine.Mathf.Clamp01(stateTime * 3f)) * character.MoveSpeed * runBonusWeight);

        // Height difference enlarges the distance: 1.2 units with a height of 0.05 counts as 1.8,
        // so running continues. Walk switches back to Run above 4, which leaves a gap between the
        // two thresholds.
        if (character.DistanceToStop * (1f + character.DistanceToHeight * 10.0f) <= 1.5f)
        {
            this.manager.ChangeState(new CharacterStateWalk(), false);
        }
    }
}
