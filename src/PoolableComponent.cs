/*
 * Gives pooled components a lifecycle of callbacks. OnLoadPool runs at the end of the frame after
 * Start or after SendResourceLoadEvent. OnEnablePool runs on later enables, and OnFreePool runs on
 * destroy or on SendResourceFreeEvent. waitForLoadPool marks a load that is still pending, so an
 * enable during that time restarts the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolableComponent : MonoBehaviour
{
    protected bool applicationQuitting = false;
    private bool waitForLoadPool = false;

    #region UnityFunc

    protected virtual void Start()
    {
        waitForLoadPool = true;
        StartCoroutine(CallOnLoadPool());
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first activation OnEnablePool runs before
    /// OnLoadPool.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (waitForLoadPool)
        {
            // Deactivating the object stops its coroutines, so a pending load is started again
            // here.
            StartCoroutine(CallOnLoadPool());
        }
        else
        {
            OnEnablePool();
        }
    }

    private IEnumerator CallOnLoadPool()
    {
        yield return new WaitForEndOfFrame();
        OnLoadPool();
        waitForLoadPool = false;
    }

    private void OnApplicationQuit()
    {
        applicationQuitting = true;
    }

	#endregion

	#region PoolCallback

	protected virtual void OnLoadPool()
	{
    }

    protected virtual void OnFreePool()
    {
    }

    protected virtual void OnEnablePool()
    {

    }

	#endregion

	#region ResourceCallback

    protected virtual void OnDestroy()
    {
        
        // During quit, OnFreePool is skipped, and it also runs only while object pooling is
        // active.
        if (applicationQuitting)
        {
            return;
        }

        if (ResourceHelper.IsObjectPoolingActive())
        {
            OnFreePool();
        }
    }

    public void SendResourceLoadEvent()
    {
        waitForLoadPool = true;
        StartCoroutine(CallOnLoadPool());
    }

    public void SendResourceFreeEvent()
    {
        waitForLoadPool = false;
        OnFreePool();
    }

	#endregion
}
