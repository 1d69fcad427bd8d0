/*
 * Moves a character toward either a moving PhysicalObject or a fixed world point, stops
 * minDistance short of it, and ends in Idle. Enter computes the stop point and starts walking.
 * Update recomputes the stop point when the goal drifts, switches between walking and running,
 * moves the character, and plays step sounds for the player. Leave turns the character to face the
 * goal.
 */
using Core;
using UnityEngine;

public class CharacterStateFollow : CharacterStateMoveBase
{
    float minDistance;
    float retargetDistance;

    PhysicalObject target;
    Vector3 staticTargetPos;
    Vector2 targetLogicPos;

    bool isRunning;

    public CharacterStateFollow(PhysicalObject target, float minDistance, float retargetDistance) : base(E_CHARACTER_STATE.FOLLOW)
    {
        this.target = target;
        this.minDistance = minDistance;
        this.retargetDistance = retargetDistance;
    }

    public CharacterStateFollow(Vector3 staticTargetPos, float minDistance, float retargetDistance) : base(E_CHARACTER_STATE.FOLLOW)
    {
        this.target = null;
        this.staticTargetPos = staticTargetPos;
        this.minDistance = minDistance;
        this.retargetDistance = retargetDistance;
    }

    public override void Enter()
    {
        UpdateTargetPosition();
        StartWalking();
    }

    void StartWalking()
    {
        isRunning = false;
        walkLength = character.ChangeCharacterAnimation("walk01", reset, false);
        walkTime = 0f;
    }

    void StartRunning()
    {
        isRunning = true;
        walkLength = character.ChangeCharacterAnimation("run01", false, false);
        walkTime = 0f;
    }

    void UpdateTargetPosition()
    {
        if(target != null)
        {
            targetLogicPos = target.currentPosition;
            // The stop point is minDistance back from the target toward the character: a target at
            // (10,0), a character at (0,0) and minDistance 2 give (8,0).
            targetLogicPos -= (target.currentPosition - character.currentPosition).normalized * minDistance;
            Vector3 targetPhyPos = MathFunctions.GetWorldPhysicPosByLogicPos(character.isOutdoor, targetLogicPos, target.currentHeight);
            character.UpdateTargetPosition(targetPhyPos);
        }
        else
        {
            targetLogicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, staticTargetPos);
            targetLogicPos -= (targetLogicPos - character.currentPosition).normalized * minDistance;
            // A fixed goal gets its ground height by ray cast, while a moving target reuses its
            // own current height.
            Vector3 targetPhyPos = MathFunctions.GetRayCastPhysicPosByLogicPos(character.isOutdoor, targetLogicPos, LayerDef.maskForGroundHeight);
            character.UpdateTargetPosition(targetPhyPos);
        }
    }

    public override void Leave()
    {
        character.UpdateTargetAngle(target != null ? target.currentPosition : MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, staticTargetPos));
    }

    public override void Update()
    {
        if(character.DistanceToStop <= Mathf.Epsilon)
        {
            Vector2 goalPos = target != null ? target.currentPosition : MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, staticTargetPos);
            // If the character ended closer than minDistance minus 0.1, a new stop point is taken
            // instead of finishing the state.
            if((goalPos - character.currentPosition).magnitude < minDistance - 0.1f)
            {
                UpdateTargetPosition();
            }
            else
            {
                manager.ChangeState(new CharacterStateIdle(), false);
                return;
            }
        }
        else if(target != null)
        {
            // Right after a retarget the stop point sits exactly minDistance from the target, so
            // retargetDistance needs to exceed minDistance or this check passes every frame.
            if((targetLogicPos - target.currentPosition).magnitude > retargetDistance)
            {
                UpdateTargetPosition();
            }
        }

        // Running starts above 3 units remaining and stops at 1 or less, so the gait does not flip
        // back and forth around a single threshold.
        if(isRunning)
        {
            if(character.DistanceToStop <= 1f)
            {
                StartWalking();
            }
        }
        else
        {
            if(character.DistanceToStop > 3f && character.RunSpeed > 0f)
            {
                StartRunning();
            }
        }

        character.Move(isRunning ? character.RunSpeed : character.WalkSpeed);

        if(character is PlayerCharacter)
        {
            if(isRunning)
            {
                PlayRunSound(UnityEngine.Time.deltaTime);
            } else
            {
                PlayWalkSound(UnityEngine.Time.deltaTime); 
            }
        }
    }
}
