using UnityEngine;

/// <summary>
/// A callback tied to a game object: Do runs the OnLive action while the object still exists and
/// the OnDead action once it has been destroyed, then the OnAlways action either way. A callback
/// made without an object always counts as live. Each On* call returns the callback, so they chain.
/// </summary>
public class GOAction
{
    public GameObject target;
    private bool hasTarget;
    private Core.Action onLive;
    private Core.Action onDead;
    private Core.Action onAlways;

    public static GOAction New()
    {
        return new GOAction();
    }

    public static GOAction New(GameObject target)
    {
        return new GOAction { target = target, hasTarget = true };
    }

    public GOAction OnLive(Core.Action action)
    {
        onLive = action;
        return this;
    }

    public GOAction OnDead(Core.Action action)
    {
        onDead = action;
        return this;
    }

    public GOAction OnAlways(Core.Action action)
    {
        onAlways = action;
        return this;
    }

    public void Do()
    {
        if (!hasTarget || target != null)
        {
            if (onLive != null) onLive();
        }
        else
        {
            if (onDead != null) onDead();
        }
        if (onAlways != null) onAlways();
    }
}

/// <summary>
/// GOAction whose actions take the result the callback is done with.
/// </summary>
public class GOAction<T>
{
    public GameObject target;
    private bool hasTarget;
    private Core.Action<T> onLive;
    private Core.Action<T> onDead;
    private Core.Action<T> onAlways;

    public static GOAction<T> New()
    {
        return new GOAction<T>();
    }

    public static GOAction<T> New(GameObject target)
    {
        return new GOAction<T> { target = target, hasTarget = true };
    }

    public GOAction<T> OnLive(Core.Action<T> action)
    {
        onLive = action;
        return this;
    }

    public GOAction<T> OnDead(Core.Action<T> action)
    {
        onDead = action;
        return this;
    }

    public GOAction<T> OnAlways(Core.Action<T> action)
    {
        onAlways = action;
        return this;
    }

    public void Do(T arg)
    {
        if (!hasTarget || target != null)
        {
            if (onLive != null) onLive(arg);
        }
        else
        {
            if (onDead != null) onDead(arg);
        }
        if (onAlways != null) onAlways(arg);
    }
}

/// <summary>
/// GOAction whose live action takes two results.
/// </summary>
public class GOAction<T1, T2>
{
    public GameObject target;
    private bool hasTarget;
    private Core.Action<T1, T2> onLive;

    public static GOAction<T1, T2> New()
    {
        return new GOAction<T1, T2>();
    }

    public static GOAction<T1, T2> New(GameObject target)
    {
        return new GOAction<T1, T2> { target = target, hasTarget = true };
    }

    public GOAction<T1, T2> OnLive(Core.Action<T1, T2> action)
    {
        onLive = action;
        return this;
    }

    public void Do(T1 arg1, T2 arg2)
    {
        if ((!hasTarget || target != null) && onLive != null)
        {
            onLive(arg1, arg2);
        }
    }
}
