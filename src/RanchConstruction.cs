/*
 * Plays the build animation for a ranch scaffold and then hands the ranch over to its finished
 * state. RanchController's OnLoad creates this component, creates the worker controllers, calls
 * SetCtrlInfo and then StartDirecting. The coroutine sinks the "DRT" model 1.5 units, spawns up to
 * four workers on distinct sides, raises the model back to 0 and calls EndDirecting. EndDirecting
 * looks up the same controller through RanchManager, sets its build state to NONE, makes it
 * rebuild its object, and releases the scaffold through ResourceHelper.DestroyRanch.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// RanchConstruction
/// </summary>
public class RanchConstruction : FieldObject
{
    /// <summary>
    /// Passed to ResourceHelper.DestroyRanch on release; RanchController supplies a fixed value
    /// here.
    /// </summary>
    private int ranchRefId;
    /// <summary>
    /// Ranch id used as the RanchManager key, both to fetch workers and to finish the build.
    /// </summary>
    private long ctrlId;
    /// <summary>
    /// Set while the rise runs; OnEnable uses it to finish a rise that deactivation interrupted.
    /// </summary>
    private bool isAnimating;
    /// <summary>
    /// Worker whose height follows the model; reset to -1 at the start of each rise.
    /// </summary>
    private int roofWorkerIndex = -1;

    /// <summary>
    /// Set Controller Information
    /// </summary>
    /// <param name="ranchRefId"></param>
    /// <param name="ctrlId"></param>
    public void SetCtrlInfo(int ranchRefId, long ctrlId)
    {
        this.ranchRefId = ranchRefId;
        this.ctrlId = ctrlId;
    }

    /// <summary>
    /// Start rise animation
    /// </summary>
    /// <param name="areaSize"></param>
    public void StartDirecting(GrSize areaSize)
    {
        // Coroutines cannot start on an inactive object, so the animation is skipped and the build
        // finishes directly.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(RiseFromUnderground(areaSize));
        }
        else
        {
            EndDirecting();
        }
    }

    private void OnEnable()
    {
        // Deactivation stops the coroutine, so a set flag on re-enable means the rise never
        // completed. The build is ended right away.
        if (isAnimating)
        {
            EndDirecting();
        }
    }

    /// <summary>
    /// End rise amimation
    /// </summary>
    private void EndDirecting()
    {
        // The ranch may already be unregistered; the scaffold is still reset and released.
        var ctrl = ManagerBase<RanchManager>.Instance.FindController(ctrlId);
        if (ctrl != null)
        {
            // NONE is written before ChangeRanchObject, so when the controller reloads it takes
            // its non-scaffold path.
            ctrl.GetData().BuildState = RanchBuildState.NONE;
            ctrl.ChangeRanchObject();
        }

        // Resets the model height before the scaffold leaves this component.
        transform.Find("DRT").localPosition = Vector3.zero;
        ResourceHelper.DestroyRanch(ranchRefId, gameObject);
    }

    /// <summary>
    /// Coroutine of rise animation
    /// </summary>
    /// <param name="areaSize"></param>
    /// <returns></returns>
    private IEnumerator RiseFromUnderground(GrSize areaSize)
    {
        // spawn effect
        var fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_UnderConstruct_4b4_Doing");

        isAnimating = true;
        roofWorkerIndex = -1;

        // apply height
        var drt = transform.Find("DRT");
        // Starts 1.5 units low; the rise loop brings y back to 0.
        drt.localPosition = new Vector3(drt.localPosition.x, -1.5f, drt.localPosition.z);

        // play lemur animation
        var lemurs = new List<CreatureController>();
        // These are the lists built by RanchController.CreateCreatureCtrl, holding 2 or 3 workers
        // for a ranch.
        lemurs = ManagerBase<RanchManager>.Instance.FindController(ctrlId).GetLemurs();

        var existPos = new List<int>();
        for (int i = 0; i < lemurs.Count; i++)
        {
            // A distinct side for each worker; with at most 3 workers, FindRandomPos always has a
            // free side left.
            var posResult = FindRandomPos(existPos);
            existPos.Add(posResult);
            SpawnLemur(lemurs[i], i, posResult);

            // Worker index 2, present only when three were created, becomes the roof worker.
            if (i == 2)
            {
                roofWorkerIndex = i;
            }

            // Spaces the worker spawns collisionSpace seconds apart before the rise begins.
            yield return new WaitForSeconds(collisionSpace);
        }

        // rise loop
        while (drt.localPosition.y < 0.0f)
        {
            // Rises at 1 unit per second, so the rise from -1.5 lasts about 1.5 s whatever the
            // frame rate.
            var newHeight = drt.localPosition.y + (1.0f * Time.deltaTime);
            // The clamp to 0 ends the loop on the frame that would overshoot.
            if (newHeight > 0.0f)
            {
                newHeight = 0.0f;
            }

            drt.localPosition = new Vector3(drt.localPosition.x, newHeight, drt.localPosition.z);

            // if roof ready to spawn then boost height
            if (roofWorkerIndex != -1)
            {
                // The roof worker's target height tracks the model's world y each frame.
                lemurs[roofWorkerIndex].CreatureObject.targetHeight = drt.position.y;
                lemurs[roofWorkerIndex].CreatureObject.ForceUpdatePhysics();
            }

            yield return null;
        }

        // The flag is cleared before EndDirecting, so OnEnable will not end the build again.
        isAnimating = false;
        Destroy(fx);
        EndDirecting();
    }

    /// <summary>
    /// Randomise spawned point of lemur
    /// </summary>
    /// <param name="exist"></param>
    /// <returns></returns>
    private int FindRandomPos(List<int> exist)
    {
        while (true)
        {
            // The int Random.Range has an exclusive top, so values run from 0 to 3, one per side.
            var index = UnityEngine.Random.Range(0, 4);
            if (exist.Contains(index))
            {
                continue;
            }

            return index;
        }
    }

    /// <summary>
    /// Spawn and move lemur position
    /// </summary>
    /// <param name="ctrl">Creature Controller</param>
    /// <param name="toolIndex">Tool indicator</param>
    /// <param name="angleIndex">Angle indicator</param>
    private void SpawnLemur(CreatureController ctrl, int toolIndex, int angleIndex)
    {
        // Skips workers that already have a creature object.
        if (ctrl.CreatureObject != null)
        {
            return;
        }

        // compute position
        var angle = Quaternion.AngleAxis(angleIndex * 90, Vector3.up);
        float distanceSpawn = 0.0f, distanceMove = 0.0f;
        // Sides 1 and 3 use 1.8/2.2 instead of 1.5/2.0. The worker appears at distanceMove from
        // the centre and walks in to distanceSpawn.
        if (angleIndex == 0 || angleIndex == 2)
        {
            distanceSpawn = 1.5f;
            distanceMove = 2.0f;
        }
        else if (angleIndex == 1 || angleIndex == 3)
        {
            distanceSpawn = 1.8f;
            distanceMove = 2.2f;
        }

        // Roof worker: it appears at the centre and walks 1 unit out along its side.
        if (toolIndex == 2)
        {
            distanceSpawn = 1.0f;
            distanceMove = 0.0f;
        }

        // Example: angleIndex 2 turns forward by 180 degrees, giving a target 1.5 units behind and
        // a spawn point 2.0 units behind.
        var targetPos = transform.position + angle * Vector3.forward * distanceSpawn;
        var spawnPos = transform.position + (targetPos - transform.position).normalized * distanceMove;

        // actual spawn
        ctrl.Spawn(-1, "lemur01", "lemur", true, MathFunctions.GetLogicPosByPhysicPos(true, spawnPos));
        ctrl.SetAnimWalk("jump_walk01", 2.0f);
        // Walk animation and destination are set right after the spawn, in logic coordinates.
        ctrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, targetPos));

        // tool animation
        ctrl.ChangeState(WorkerConstruct(ctrl.CreatureObject, toolIndex));
    }

    /// <summary>
    /// Animate worker tool
    /// </summary>
    /// <param name="creature"></param>
    /// <param name="toolIndex"></param>
    /// <returns></returns>
    private IEnumerator WorkerConstruct(CreatureObject creature, int toolIndex)
    {
        // wait for ready
        yield return new StateWaitForSeconds(UnityEngine.Random.Range(0.0f, 1.0f));
        // Tools appear only once the worker has stopped at its target, after a random 0–1 s wait.
        while (creature.DistanceToStop > Mathf.Epsilon)
        {
            yield return null;
        }

        var tool1 = string.Empty;
        var tool2 = string.Empty;
        var socket1 = string.Empty;
        var socket2 = string.Empty;
        var animName = string.Empty;
        // Cement tools in both hands for worker 0; hammer and nail variants for workers 1 and 2.
        switch (toolIndex)
        {
            case 0:
                tool1 = "tool_cement01";
                tool2 = "tool_cement02";
                socket1 = "L Hand";
                socket2 = "R Hand";
                animName = "cement01";
                break;
            case 1:
                tool1 = "tool_hammer";
                tool2 = "tool_nail01";
                socket1 = "R Hand";
                animName = "hammering01";
                break;
            case 2:
                tool1 = "tool_hammer";
                tool2 = "tool_nail02";
                socket1 = "R Hand";
                animName = "hammering02";
                break;
        }

        // equip tool
        creature.EquipSocketItem(socket1, -1, tool1);
        // socket2 is set only for worker 0.
        creature.EquipSocketItem(socket2, -1, tool2);

        // apply animation
        creature.PlayAnimation(animName);
    }
}
