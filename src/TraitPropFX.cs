/*
 * Base for pooled prop effects: while pooled in with globalCoordination set it is registered with
 * PropFXManager, and Play and Stop broadcast OnPropFXPlay or OnPropFXStop with itself to every
 * component on the GameObject, so sibling effects can react.
 */
using UnityEngine;

public class TraitPropFX : PoolableComponent
{
    public string coordKey;
    public bool globalCoordination;

    protected override void OnLoadPool()
    {
        if (globalCoordination)
        {
            ManagerBase<PropFXManager>.Instance.JoinCoordination(this);
        }
    }

    protected override void OnFreePool()
    {
        if (globalCoordination)
        {
            ManagerBase<PropFXManager>.Instance.UnjoinCoordination(this);
        }
    }

    public virtual void Play()
    {
        SendMessage("OnPropFXPlay", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Stop()
    {
        SendMessage("OnPropFXStop", this, SendMessageOptions.DontRequireReceiver);
    }
}
