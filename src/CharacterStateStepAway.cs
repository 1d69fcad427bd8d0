/*
 * Moves a character to a point minDistance from a moving PhysicalObject or a fixed world point, on
 * the character's side of it, and ends in Idle. A new point is only committed when its grid cell
 * is walkable, and committing it sets decideAwayPosition. Update re-picks the point when the
 * character stops too close or the target drifts past retargetDistance. It also chooses walk or
 * run, moves the character, and plays step sounds for the player. Leave turns the character to
 * face the target.
 */
using Core;
using UnityEngine;

public class CharacterStateStepAway : CharacterStateMoveBase
{
    /// <summary>
    /// IDLE is the default value of the state field, so a fresh instance counts as neither walking
    /// nor running.
    /// </summary>
    enum StepAwayState
    {
        IDLE,
        WALK,
        RUN,
    }

    float minDistance;
    float retargetDistance;

    PhysicalObject target;
    Vector3 staticTargetPos;
    Vector2 targetLogicPos;

    /// <summary>
    /// Set once any walkable point has been committed, which lets Update end the state as soon as
    /// the character stops.
    /// </summary>
    bool decideAwayPosition;
    StepAwayState state;

    public CharacterStateStepAway(PhysicalObject target, float minDistance, float retargetDistance) : base(E_CHARACTER_STATE.STEP_AWAY)
    {
        this.target = target;
        this.minDistance = minDistance;
        this.retargetDistance = retargetDistance;
    }

    public CharacterStateStepAway(Vector3 staticTargetPos, float minDistance, float retargetDistance) : base(E_CHARACTER_STATE.STEP_AWAY)
    {
        this.target = null;
        this.staticTargetPos = staticTargetPos;
        this.minDistance = minDistance;
        this.retargetDistance = retargetDistance;
    }

    public override void Enter()
    {
        UpdateTargetPosition();
        // With no distance to cover, for example when the point was not walkable, the state stays
        // IDLE and no walk clip starts.
        if (character.DistanceToStop > Mathf.Epsilon)
            StartWalking();
    }

    void StartWalking()
    {
        // The guard keeps the clip and walkTime from restarting when the character is already
        // walking.
        if (state != StepAwayState.WALK)
        {
            state = StepAwayState.WALK;
            walkLength = character.ChangeCharacterAnimation("walk01", reset, false);
            walkTime = 0f;
        }
    }

    void StartRunning()
    {
        if (state != StepAwayState.RUN)
        {
            state = StepAwayState.RUN;
            walkLength = character.ChangeCharacterAnimation("run01", false, false);
            walkTime = 0f;
        }
    }

    void UpdateTargetPosition()
    {
        if (target != null)
        {
            targetLogicPos = target.currentPosition;
            // A character standing closer than minDistance is pushed outward: a target at (0,0), a
            // character at (1,0) and minDistance 3 give (3,0).
            targetLogicPos -= (target.currentPosition - character.currentPosition).normalized * minDistance;
            Vector3 worldPos = MathFunctions.GetWorldPhysicPosByLogicPos(character.isOutdoor, targetLogicPos, target.currentHeight);

            GridPos gridPos = MathFunctions.GetGridPosByPhysicPos(character.isOutdoor, worldPos);
            Grid grid = ManagerBase<GridSystem>.Instance.GetGridByGridPos(character.isOutdoor, gridPos.gridX, gridPos.gridY, true);
            
            // An unwalkable point leaves the previous stop point in place.
            if(grid.IsWalkable())
            {
                decideAwayPosition = true;
                character.UpdateTargetPosition(worldPos);
            }
        }
        else
        {
            targetLogicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, staticTargetPos);
            targetLogicPos -= (targetLogicPos - character.currentPosition).normalized * minDistance;
            Vector3 worldPos = MathFunctions.GetRayCastPhysicPosByLogicPos(character.isOutdoor, targetLogicPos, LayerDef.maskForGroundHeight);
            
            GridPos gridPos = MathFunctions.GetGridPosByPhysicPos(character.isOutdoor, worldPos);
            Grid grid = ManagerBase<GridSystem>.Instance.GetGridByGridPos(character.isOutdoor, gridPos.gridX, gridPos.gridY, true);
            
            if(grid.IsWalkable())
            {
                decideAwayPosition = true;
                character.UpdateTargetPosition(worldPos);
            }
        }
    }

    public override void Leave()
    {
        if (target != null)
            character.UpdateTargetAngle(target.currentPosition);
        else
            character.UpdateTargetAngle(MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, staticTargetPos));
    }

    public override void Update()
    {
        // 이동을 끝냈을 때
        if (character.DistanceToStop <= Mathf.Epsilon)
        {
            // 타겟 위치가 회피거리 내라면 회피 도착지점을 다시 정해준다.
            Vector2 awayFromPos;
            if (target != null)
                awayFromPos = target.currentPosition;
            else
                awayFromPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, staticTargetPos);
            // The 0.1 units of slack stop a character that landed almost exactly at minDistance
            // from re-picking its point.
            if ((awayFromPos - character.currentPosition).magnitude < minDistance - 0.1f)
            {
                UpdateTargetPosition();
            }
            // 회피도착지점 결정됬거나, 0.1초 이상 머물면 상태 종료
            else if (decideAwayPosition || stateTime > 0.1f)
            {
                manager.ChangeState(new CharacterStateIdle(), false);
                return;
            }
        }
        else if (target != null)
        {
            if ((targetLogicPos - target.currentPosition).magnitude > retargetDistance)
            {
                UpdateTargetPosition();
            }
        }

        /** 일단 떨어져있으면 뛰는 상태 게속 유지. 가까워지면 걷기 */
        if(state != StepAwayState.WALK)
        {
            if(character.DistanceToStop > Mathf.Epsilon && character.DistanceToStop <= 1f)
            {
                StartWalking();
            }
        }
        else if (state != StepAwayState.RUN)
            {
                if(character.DistanceToStop > 3f && character.RunSpeed > 0f)
                {
                    StartRunning();
                }
            }

        // Any state other than RUN moves at WalkSpeed.
        character.Move(state == StepAwayState.RUN ? character.RunSpeed : character.WalkSpeed);

        if (character is PlayerCharacter)
        {
            if(state == StepAwayState.RUN)
            {
                PlayRunSound(UnityEngine.Time.deltaTime);
            }
            else
            {
                PlayWalkSound(UnityEngine.Time.deltaTime);
            }
        }
    }
}
