/*
 * Simulates an object on a 2D logic plane, where the logic x and y map to world x and z, with a
 * separate height and yaw angle, and copies that state onto the Unity transform. Callers can set a
 * goal with the UpdateTarget* methods or snap to a value with SetPosition, SetHeight and SetAngle.
 * They advance the object with Move or SetForce, then call UpdatePhysics. UpdatePhysics runs
 * gravity while heightChanged is set, turns while the angles differ, and writes the transform only
 * when transformChanged is set. These dirty flags are the state that links the steps. A sphere
 * cast ahead of each move blocks it, and a downward ray lets the object step onto mountable
 * layers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PhysicalObject : MonoBehaviour
{

    #region Physic PublicField

    [HideInInspector]
    public Vector2 currentPosition;
    [HideInInspector]
    public float currentHeight;
    [HideInInspector]
    public float currentAngle;

    /// <summary>
    /// Holds the target exactly as UpdateTargetPosition set it. A blocked move shortens
    /// targetPosition but not this value, so DistanceToTarget keeps measuring to the requested
    /// point.
    /// </summary>
    protected Vector2 targetPositionOrigin;
    [HideInInspector]
    public Vector2 targetPosition;
    [HideInInspector]
    public float targetHeight;
    [HideInInspector]
    public float targetAngle;

    [HideInInspector]
    public bool isOutdoor;
    [HideInInspector]
    public bool useGravity = true;
    [HideInInspector]
    public bool checkGroundCollision = true;
    /// <summary>
    /// Setters and moves raise these dirty flags, and the update steps clear them once the value
    /// has settled.
    /// </summary>
    [HideInInspector]
    public bool heightChanged = false;
    [HideInInspector]
    public bool directionChanged = false;
    [HideInInspector]
    public bool transformChanged = false;

    #endregion Physic PublicField

    #region Physic InternalField

    /// <summary>
    /// gravitySpeed is the downward acceleration per second. rotationSpeed scales the LerpAngle
    /// factor per second.
    /// </summary>
    protected float gravitySpeed = 70f;
    protected float rotationSpeed = 10f;
    protected float currentGravity = 0;
    protected float distanceToStop = 0;
    protected float distanceToTarget = 0;
    protected float distanceToHeight = 0;

    protected Collision collision;

    // Cache
    protected Transform cachedTransform;
    private Identity cachedIdentity;

    #endregion Physic InternalField

    #region Collider Constant

    protected const float sphereCastRadius = 0.4f;
    protected const float collisionSpace = 0.1f;
    protected const float mountableHeight = 0.8f;
    protected const float characterSize = 1.1f;

    #endregion Collider Constant

    #region Calculation

    public float DistanceToStop
    {
        get { return distanceToStop; }
    }

    public float DistanceToTarget
    {
        get { return distanceToTarget; }
    }

    public float DistanceToHeight
    {
        get { return distanceToHeight; }
    }

    public Vector2 CurrentDirection
    {
        get
        {
            var direction = transform.forward;
            // The facing vector is flattened onto world x and z. A forward vector that points
            // straight up gives a zero vector here.
            return (new Vector2(direction.x, direction.z)).normalized;
        }
    }

    public GridPos CurrentGridPos
    {
        get { return MathFunctions.GetGridPosByLogicPos(currentPosition); }
    }

    public bool Stopped
    {
        // distanceToTarget is refreshed only in UpdatePhysicPos and UpdateTargetPosition, so this
        // can lag one update behind Move.
        get { return distanceToTarget <= Mathf.Epsilon; }
    }

    public Identity identity
    {
        get
        {
            if (cachedIdentity == null)
            {
                cachedIdentity = GetComponent<Identity>();
            }
            return cachedIdentity;
        }
    }

    #endregion Calculation

    #region Gravity

    protected virtual void UpdateGravity(bool smooth)
    {
        if (!useGravity)
        {
            return;
        }

        // get current delta time
        float dt = Time.deltaTime;

        // update target height to follow
        if (checkGroundCollision)
        {
            targetHeight = MathFunctions.GetCharacterHeightByLogicPos(isOutdoor, currentPosition, currentHeight, characterSize, LayerDef.maskForAllCollision, gameObject);

            // height check
            if (targetHeight <= -30f)
            {
                if (isOutdoor)
                {   // perform ground raycast
                    targetHeight = MathFunctions.GetRaycastHeightByLogicPos(isOutdoor, currentPosition, LayerDef.maskForAllCollision, gameObject);
                }
                else
                {
                    targetHeight = 0;
                }
            }
        }

        // smoothly fall to target height
        if (smooth)
        {
            // The fall speed grows by dt * 70 each frame, and the height drops by speed * dt. For
            // example, at dt 0.02 the first frame gives a speed of 1.4 and a drop of 0.028.
            float g = dt * gravitySpeed;

            if (currentHeight > targetHeight)
            {
                currentGravity += g;
                currentHeight -= currentGravity * dt;
            }

            // This is a separate check, not an else. It catches a fall that passed the target, and
            // it also snaps an object that is below its target straight up, with no rising motion.
            if (currentHeight <= targetHeight)
            {
                currentGravity = 0;
                currentHeight = targetHeight;
                heightChanged = false;
            }
        }
        else
        {  // hard fall
            currentHeight = targetHeight;
            currentGravity = 0;
            heightChanged = false;
        }

        transformChanged = true;
    }

    #endregion Gravity

    #region Direction

    protected void UpdateDirection(bool smooth)
    {
        if (smooth)
        {
            // A gap under 0.5 degrees snaps to the target, which ends the long tail of the lerp.
            // Otherwise each frame covers dt * 10 of the remaining gap, for example 20% at dt
            // 0.02.
            if (Mathf.Abs(Mathf.DeltaAngle(currentAngle, targetAngle)) < 0.5f)
            {
                currentAngle = targetAngle;
            }
            else
            {
                float delta = Time.deltaTime * rotationSpeed;
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, delta);
            }
        }
        else
        {
            currentAngle = targetAngle;
        }

        // normalize
        currentAngle = (currentAngle + 360.0f) % 360.0f;
        targetAngle = (targetAngle + 360.0f) % 360.0f;

        // Setting directionChanged makes UpdatePhysicPos apply the new rotation to the transform.
        directionChanged = true;
        transformChanged = true;
    }

    #endregion Direction

    #region Physic

    protected virtual void Awake()
    {
        if (cachedTransform == null)
        {
            cachedTransform = transform;
        }
    }

    /// <summary>
    /// Raising all three flags makes the next UpdatePhysics recompute gravity and rewrite the
    /// transform.
    /// </summary>
    private void ResetPhysics()
    {
        heightChanged = true;
        directionChanged = true;
        transformChanged = true;
    }

    protected virtual void UpdatePhysicPos(bool smooth)
    {
        if (cachedTransform == null)
        {
            cachedTransform = transform;
        }

        // The flag is cleared here, and UpdateGravity or UpdateDirection raises it again when
        // something changes.
        transformChanged = false;

        Vector3 currentPhysicPos = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, currentPosition, currentHeight);
        Vector3 curPos = cachedTransform.position;
        Vector3 targetPos = Vector3.zero;
        if (currentPhysicPos != curPos)
        {
            if (smooth)
            {
                // smoothly fly to target position
                float delta = Vector3.Distance(curPos, currentPhysicPos);
                // The step is dt * 20 times the gap, which is 40% of it at dt 0.02. MoveTowards
                // caps the step at the destination, so it never goes past.
                targetPos = Vector3.MoveTowards(curPos, currentPhysicPos, Time.deltaTime * delta * 20.0f);
            }
            else
            { // teleport
                targetPos = currentPhysicPos;
            }

            // update position
            cachedTransform.position = targetPos;

            // The base front direction depends on position, so any move rebuilds the rotation.
            directionChanged = true;
        }
        else
        {
            targetPos = currentPhysicPos;
        }

        if (directionChanged)
        {
            // The base front direction at the new position is turned by currentAngle around the up
            // axis and then applied.
            Vector3 forward = MathFunctions.GetFrontDirByPhysicPos(isOutdoor, targetPos, targetPos + Vector3.forward);
            Quaternion quat = Quaternion.AngleAxis(currentAngle, Vector3.up);
            forward = quat * forward;

            cachedTransform.localRotation = Quaternion.LookRotation(forward, Vector3.up);

            // directionChanged stays set until the angle reaches its target, so the rotation is
            // rewritten every update while the object turns.
            if (Mathf.Abs(Mathf.DeltaAngle(currentAngle, targetAngle)) <= Mathf.Epsilon)
            {
                directionChanged = false;
            }
        }

        // calcuate distance
        distanceToStop = Vector2.Distance(currentPosition, targetPosition);
        distanceToTarget = Vector2.Distance(currentPosition, targetPositionOrigin);
    }

    public virtual void Move(float speed)
    {
        // Climbing cuts speed by speed * max(diff, 0.5), so speed is at least halved. For example,
        // speed 4 with diff 0.3 gives 2. A diff of 1 or more leaves speed at zero or below, and
        // the delta check below then skips the step.
        if (targetHeight > currentHeight)
        {
            float heightPercent = Mathf.Max(targetHeight - currentHeight, 0.5f);
            speed -= speed * heightPercent;
            heightChanged = true;
        }

        if (currentPosition.x == targetPosition.x && currentPosition.y == targetPosition.y)
        {
            return;
        }

        float delta = Time.deltaTime * speed;
        if (delta > 0f)
        {
            Vector2 nextPos = Vector2.MoveTowards(currentPosition, targetPosition, delta);

            // Check Move Collision
            if (CheckCollision(ref nextPos, delta, ref currentPosition, LayerDef.maskForMoveCollision))
            {
                targetPosition = currentPosition;
            }
            else
            {
                currentPosition = nextPos;
            }

            heightChanged = true;
            transformChanged = true;
        }
    }

    /// <summary>
    /// Returns true when the move is blocked. The sphere cast starts 1.2 above the current point
    /// and runs along the front direction for the step length plus move_delta. After a hit, the
    /// code finds a point pushed out from the surface along its normal. If the ground under that
    /// point is on a mountable layer, it writes the point into next_logic_pos. Callers pass
    /// currentPosition there, so the object jumps onto the obstacle.
    /// </summary>
    protected virtual bool CheckCollision(ref Vector2 next_target_pos, float move_delta, ref Vector2 next_logic_pos, int layer_mask)
    {
        Vector3 curPhysicsPos = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, currentPosition, currentHeight);
        Vector3 targetPhysicsPos = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, next_target_pos, currentHeight);
        Vector3 front_dir = MathFunctions.GetFrontDirByPhysicPos(isOutdoor, curPhysicsPos, targetPhysicsPos);

        float physicMoveDelta = Vector3.Distance(curPhysicsPos, targetPhysicsPos);
        curPhysicsPos += Vector3.up * (1.2f);

        RaycastHit hit;
        if (Physics.SphereCast(curPhysicsPos, sphereCastRadius, front_dir, out hit, physicMoveDelta + move_delta, layer_mask))
        {
            Vector3 direction = MathFunctions.GetFrontDirByPhysicPos(isOutdoor, hit.point, hit.point + hit.normal);
            Vector3 physic_move_dest = hit.point + direction * (sphereCastRadius + move_delta + collisionSpace);
            Vector2 logicMoveNext = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, physic_move_dest);

            if (Physics.Raycast(physic_move_dest + Vector3.up, -Vector3.up, out hit, float.PositiveInfinity, LayerDef.maskForAllCollision))
            {
                // In C#, << binds tighter than &, so this tests the hit layer's bit against the
                // mountable mask.
                if ((1 << hit.collider.gameObject.layer & LayerDef.maskForMountableCollision) != 0)
                {
                    // Climb Up When Hit Obstacle
                    next_logic_pos = logicMoveNext;
                }
            }
            return true;
        }
        else
        {
            // When nothing is in the way, the move is allowed only if the ground under the
            // destination is mountable. Any other ground, or no ground at all, ends in the true
            // return below.
            if (Physics.Raycast(targetPhysicsPos + Vector3.up, -Vector3.up, out hit, float.PositiveInfinity, LayerDef.maskForAllCollision))
            {
                if ((1 << hit.collider.gameObject.layer & LayerDef.maskForMountableCollision) != 0)
                {
                    next_target_pos = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, targetPhysicsPos);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// targetAngle is a compass angle measured clockwise from logic +y. For example, a direction of
    /// (1, 0) gives 90, (-1, 0) gives 270 and (0, -1) gives 180. The method returns false on both
    /// paths.
    /// </summary>
    public bool UpdateTargetPosition(Vector2 target_logic_pos)
    {
        targetPosition = target_logic_pos;
        // If the target equals the current position, only targetPosition is stored. The origin,
        // the angle and the distances keep their old values.
        if (currentPosition == targetPosition)
        {
            return false;
        }

        // target position changed
        targetPositionOrigin = targetPosition;

        // Calculate direction based on targetPosition
        if (targetPosition.x > currentPosition.x) // +XZ
        {
            targetAngle = Vector2.Angle(new Vector2(0, 1), (targetPosition - currentPosition));
        }
        else if (targetPosition.x < currentPosition.x) //-XZ
        {
            targetAngle = 360 - Vector2.Angle(new Vector2(0, 1), (targetPosition - currentPosition));
        }
        else if (targetPosition.y > currentPosition.y) //-XZ
        {
            targetAngle = 0;
        }
        else if (targetPosition.y < currentPosition.y) //-XZ
        {
            targetAngle = 180;
        }

        // calcuate distance
        distanceToStop = Vector2.Distance(currentPosition, targetPosition);
        distanceToTarget = Vector2.Distance(currentPosition, targetPositionOrigin);

        return false;
    }

    public bool UpdateTargetPosition(Vector3 targetPhysicPos)
    {
        Vector2 target_logic_pos = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, targetPhysicPos);
        return UpdateTargetPosition(target_logic_pos);
    }

    public bool UpdateTargetPosition(float distance)
    {
        return UpdateTargetPosition(currentPosition + CurrentDirection * distance);
    }

    public bool UpdateTargetPosition(Vector3 targetPhysicPos, float distance)
    {
        if (cachedTransform == null)
        {
            cachedTransform = transform;
        }

        // The direction comes from the transform's world position, and only its x and z parts are
        // used. A target with the same x and z gives a zero vector, so the target becomes the
        // current position.
        var dir = targetPhysicPos - cachedTransform.position;
        var logicDir = new Vector2(dir.x, dir.z).normalized;
        return UpdateTargetPosition(currentPosition + logicDir * distance);
    }

    public void UpdateTargetHeight(float height)
    {
        targetHeight = height;
        heightChanged = true;
    }

    public void UpdateTargetAngle(Vector3 targetPhysicPos)
    {
        Vector2 target_logic_pos = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, targetPhysicPos);
        UpdateTargetAngle(target_logic_pos);
    }

    public void UpdateTargetAngle(Vector2 target_logic_pos)
    {
        targetAngle = MathFunctions.GetTargetAngle(this, target_logic_pos);
        directionChanged = true;
    }

    #endregion Physic

    #region Public Mutator

    public void SetPosition(Vector2 position)
    {
        // Snapping all three positions cancels any movement that was still pending.
        targetPositionOrigin = targetPosition = currentPosition = position;
        heightChanged = true;
    }

    public void SetHeight(float height)
    {
        targetHeight = currentHeight = height;
        heightChanged = true;
    }

    public void SetAngle(float angle)
    {
        targetAngle = currentAngle = angle;
        directionChanged = true;
    }

    #endregion Public Mutator

    #region Public Operation

    public void UpdatePhysics(bool smooth)
    {
        // Objects whose indoor or outdoor flag differs from the current scene mode are not updated
        // at all.
        if (ManagerBase<DataManager>.Instance.IsOutdoor() != isOutdoor)
        {
            return;
        }

        // dynamic gravity simulation
        if (heightChanged)
        {
            UpdateGravity(smooth);
        }

        // dynamic direction simulation
        if (currentAngle != targetAngle)
        {
            UpdateDirection(smooth);
        }

        if (transformChanged)
        {
            // update unity physical gameObject (move & rotate & scale)
            UpdatePhysicPos(smooth);
        }
    }

    public void ForceUpdatePhysics()
    {
        ResetPhysics();
        // With the flags raised and smooth set to false, height, rotation and transform snap at
        // once. Rotation is reapplied even when the angles already match.
        UpdatePhysics(false);
    }

    #endregion Public Operation

    #region Force

    public virtual void SetForce(Vector2 direction, float force)
    {
        // forward position
        Vector2 next_target_pos = currentPosition + direction * force;

        // check collision
        if (CheckCollision(ref next_target_pos, force * 1.5f, ref currentPosition, LayerDef.maskForMoveCollision))
        {
            targetPosition = currentPosition;
        }
        else
        {
            currentPosition = next_target_pos;
        }

        heightChanged = true;
    }

    public virtual void CollisionForce(List<PhysicalObject> collisionList, float radius, Vector2 direction, float force)
    {
        if (collisionList == null || collisionList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < collisionList.Count; ++i)
        {
            PhysicalObject obj = collisionList[i] as PhysicalObject;
            var distance = Vector2.Distance(currentPosition, obj.currentPosition);
            // Only objects within radius of this object are pushed, each by the same direction and
            // force.
            if (distance <= radius)
            {
                obj.SetForce(direction, force);
            }
        }
    }

    #endregion Force

    #region Collider

    private void OnCollisionEnter(Collision collisionInfo)
    {
        PhysicalObject obj = collisionInfo.gameObject.GetComponent<PhysicalObject>();
        if (obj != null)
        {
            if (obj.CompareTag("Player"))
            {
                return;
            }
            // The other object is pushed away from this one by 4 * deltaTime, which is 0.08 at dt
            // 0.02. Player-tagged objects are skipped.
            Vector2 direction = obj.currentPosition - currentPosition;
            direction.Normalize();
            obj.SetForce(direction, 4 * Time.deltaTime);
        }
    }

    private void OnCollisionStay(Collision collisionInfo)
    {
        PhysicalObject obj = collisionInfo.gameObject.GetComponent<PhysicalObject>();
        if (obj != null)
        {
            obj.collision = collisionInfo;
            
            // 只有物件碰物件要有作用, 角色跟物件碰到的時候不要有任何的效果
            if (obj is CharacterBase)
            {
                return;
            }    
            
            Vector2 direction = obj.currentPosition - currentPosition;
            direction.Normalize();
            obj.SetForce(direction, 4 * Time.deltaTime);
        }
    }

    private void OnCollisionLeave(Collision collisionInfo)
    {
        Debug.Log("OnCollisionLeave");
    }

    #endregion Collider

    #region CameraTarget
    /// <summary>
    /// By default both camera points are the transform position, and subclasses may offset them.
    /// </summary>
    public virtual Vector3 GetCameraLookAtPosition()
    {
        return this.transform.position;
    }

    public virtual Vector3 GetTargetLookAtPosition()
    {
        return this.transform.position;
    }

    #endregion CameraTarget
}
