/*
 * Spawns a creature at this prop's position and angle when played, plays its start clip and idle
 * clips, and runs a sequence that plays its end clip and stops the prop. The controller in ctrl is
 * created lazily in Play and destroyed in both Stop and OnFreePool. The sequence is
 * WaitForPlaying, handed to the controller through ChangeState, which ends by calling Stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TraitPropFXCreature : TraitPropFX
{
    public string modelName;
    public string animSetName;
    public string clipStart;
    public string clipEnd;
    public List<string> clipIdles;
    
    /// <summary>
    /// Controller owned by this prop; null means no creature is spawned.
    /// </summary>
    private CreatureController ctrl;

    protected override void OnFreePool()
    {
        if (ctrl != null)
        {
            ManagerBase<CreatureManager>.Instance.DestroyController(ctrl.ID);
            ctrl = null;
        }
        base.OnFreePool();
    }

    [ContextMenu("Play")]
    public override void Play()
    {
        base.Play();
        if (ctrl == null)
        {
            ctrl = ManagerBase<CreatureManager>.Instance.CreateController();
        }

        bool network = true;
        // The same network flag goes to both the position conversion and Spawn, so the two agree
        // on the coordinate space.
        Vector2 pos = MathFunctions.GetLogicPosByPhysicPos(network, this.transform.position);
        ctrl.Spawn(0, modelName, animSetName, network, pos);
        ctrl.CreatureObject.SetAngle(this.transform.eulerAngles.y);
        ctrl.CreatureObject.ForceUpdatePhysics();

        // clipIdles must hold at least one entry: index 0 becomes the main idle and every later
        // entry an extra idle.
        ctrl.SetAnimIdle(clipIdles[0], true);
        for (int i = 1; i < clipIdles.Count; i++)
        {
            ctrl.SetAnimExtraIdle(clipIdles[i]);
        }

        ctrl.PlayAnimation(clipStart);
        ctrl.ChangeState(WaitForPlaying(15f), 0);
    }

    IEnumerator WaitForPlaying(float length)
    {
        yield return new StateWaitForSeconds(length);

        // Waits until the creature is back on its main idle (index 0) before the end clip starts.
        while (ctrl.CreatureObject.IdleIndex != 0)
        {
            yield return null;
        }

        float animLength = ctrl.PlayAnimation(clipEnd);
        // Clears the idle clip before the end clip plays; Stop follows after the end clip's
        // returned length.
        ctrl.SetAnimIdle(string.Empty, false);
        yield return new StateWaitForSeconds(animLength);

        this.Stop();
    }

    [ContextMenu("Stop")]
    public override void Stop()
    {
        base.Stop();
        if (globalCoordination)
        {
            ManagerBase<PropFXManager>.Instance.SetInactive(this);
        }

        if (ctrl != null)
        {
            ManagerBase<CreatureManager>.Instance.DestroyController(ctrl.ID);
            ctrl = null;
        }
    }
}
