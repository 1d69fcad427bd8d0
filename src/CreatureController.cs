/*
 * Wraps one spawned creature for the rest of the game. A spawn method loads the prefab through
 * ResourceHelper, parents it under the scene's animal group, sets up its animation and places it.
 * After that, the animation, movement and state calls forward straight to that CreatureObject. The
 * loaded resource name is kept so that Release can hand the same name back to
 * ResourceHelper.DestroyCreature. A spawn must have found a prefab before any forwarding call,
 * because those calls use the creature field with no null check.
 */
using System;
using System.Collections;
using Core;
using UnityEngine;

public class CreatureController : ObjectController
{
    /// <summary>
    /// Null until a spawn finds a prefab, and null again after Release.
    /// </summary>
    private CreatureObject creature;
    private string resName;

    public CreatureController(long id)
    {
        instanceID = new InstanceID(IdentifierType.Creature, id);
    }

	public CreatureObject CreatureObject
	{
		get { return creature; }
	}

    public void Spawn(int bundleNumber, string resName, string animSetName, bool isOutdoor, Vector2 pos)
    {
        // Stored before the null check, so a failed load still records the name while the creature
        // field keeps its old value.
        this.resName = resName;
        GameObject prefabCreature = ResourceHelper.CreateCreature(bundleNumber, resName);

        if (prefabCreature != null)
        {
            prefabCreature.transform.parent = GameManager.Scene.AnimalGroup.transform;
            creature = GOHelper.GetComponent<CreatureObject>(prefabCreature);
            creature.InitAnimation(bundleNumber, animSetName);

            // Ground height comes from a raycast at the logic position against the ground-height
            // mask. Position and height are set first, and ForceUpdatePhysics then applies them.
            float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(isOutdoor, pos, LayerDef.maskForGroundHeight);

            creature.isOutdoor = isOutdoor;
            creature.SetPosition(pos);
            creature.SetHeight(raycastHeight);
            creature.ForceUpdatePhysics();
        }
    }

    //according to surface or character is attached to body part
    public void SpawnNonPhysics(int bundleNumber, string resName, string animSetName, bool isOutdoor, Transform attachPoint, bool attachAsChild)
    {
        this.resName = resName;
        GameObject prefabCreature = ResourceHelper.CreateCreature(bundleNumber, resName);

        if (prefabCreature != null)
        {
            prefabCreature.transform.parent = GameManager.Scene.AnimalGroup.transform;
            creature = GOHelper.GetComponent<CreatureObject>(prefabCreature);
            creature.InitAnimation(bundleNumber, animSetName);

            Vector2 pos2 = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, attachPoint.position);

            creature.isOutdoor = isOutdoor;
            // Gravity is off so the creature stays at the attach point's world height instead of
            // settling to the ground. The attach point's yaw becomes its facing angle.
            creature.useGravity = false;
            creature.SetPosition(pos2);
            creature.SetHeight(attachPoint.position.y);
            creature.SetAngle(attachPoint.eulerAngles.y);
            creature.ForceUpdatePhysics();

            if (attachAsChild)
            {
                // Reparenting with worldPositionStays true keeps the world pose set above. The
                // prefab's local scale is then reset to one under the attach point.
                creature.transform.SetParent(attachPoint, true);
                prefabCreature.transform.localScale = Vector3.one;
            }
        }
    }

	public void SetAnimIdle(string clipName, bool autoIdle)
    {
        creature.SetAnimIdle(clipName, autoIdle);
    }

    public void SetAnimExtraIdle(string clipName)
    {
        creature.SetAnimExtraIdle(clipName);
    }

    public void SetAnimWalk(string clipName, float walkSpeed)
    {
        creature.SetAnimWalk(clipName, walkSpeed);
    }

    /// <summary>
    /// The default thresholds of 3.0 and 2.0 are passed on unchanged.
    /// </summary>
    public void SetAnimRun(string clipName, float runSpeed, float runThreshold = 3.0f, float walkThreshold = 2.0f)
    {
        creature.SetAnimRun(clipName, runSpeed, runThreshold, walkThreshold);
    }

	public void MoveTo(Vector2 pos, Core.Action stopHandler = null)
    {
        creature.MoveTo(pos, stopHandler);
    }

    public void SetHeight(float height)
    {
        creature.SetHeight(height);
    }

	public float PlayAnimation(string clipName)
    {
        return creature.PlayAnimation(clipName);
    }

    public void ChangeState(CreatureState state)
    {
        creature.ChangeState(state);
    }

    public void ChangeState(IEnumerator routine, int tag = 0)
    {
        creature.ChangeState(routine, tag);
    }

    public void Release()
    {
        // The name from the last spawn picks what is destroyed, and nulling the field makes
        // repeated calls do nothing.
        if (creature != null)
        {
            ResourceHelper.DestroyCreature(resName, creature.gameObject);
            creature = null;
        }
    }
}
