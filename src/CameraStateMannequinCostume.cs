/*
 * Camera state that looks at the transform given at construction each time it is entered.
 */
using UnityEngine;

public class CameraStateMannequinCostume : CameraState
{
    /// <summary>
    /// Set once in the constructor and reused on every Enter.
    /// </summary>
    private Transform target;

    public CameraStateMannequinCostume(Transform target) : base(E_CAMERA_STATE.MannequinCostume)
    {
        this.target = target;
    }

    public override void Enter()
    {
        base.Enter();
        controller.SetLookAtTarget(target);
    }
}
