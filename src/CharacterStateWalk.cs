/*
 * Walks the character toward its stop point, upgrading to Run when the remaining distance is
 * large, and ends in Idle with a final step sound.
 */
using Core;

public class CharacterStateWalk : CharacterStateMoveBase
{
    float idleTimer;

    public CharacterStateWalk() : base(E_CHARACTER_STATE.WALK)
    {
    }

    public override void Enter()
    {
        walkLength = character.ChangeCharacterAnimation("walk01", reset, false);
        idleTimer = 0f;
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
            PlayWalkSound(UnityEngine.Time.deltaTime);
        }

        if (character.DistanceToStop <= 0.0001f)
        {
            // With waypoints left, the character may stand still for up to 0.3 seconds waiting for
            // the next one before the state gives up.
            if (!character.HasWaypoints() || idleTimer > 0.3f)
            {
                manager.ChangeState(new CharacterStateIdle(), false);
                if (character is PlayerCharacter)
                    PlayWalkSound(UnityEngine.Time.deltaTime, forced:true);
                idleTimer = 0;
                return;
            }
            idleTimer += UnityEngine.Time.deltaTime;
        }

        // Speed grows with time and distance. After 1 second with 5 units left, the factor is 1 +
        // 0.1 × 5 = 1.5, and the time part caps at 0.2 after 2 seconds.
        character.Move((character.WalkSpeed * character.MoveSpeed) * (1.0f + UnityEngine.Mathf.Min(stateTime/10.0f, 0.2f) * UnityEngine.Mathf.Max(character.DistanceToStop, 1f)));

        if (character.RunSpeed > 0.0f && character.DistanceToStop * (1f + character.DistanceToHeight * 10.0f) > 4f)
        {
            this.manager.ChangeState(new CharacterStateRun(), false);
        }
    }
}
