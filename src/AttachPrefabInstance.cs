/*
 * Spawns one bundle prefab as a child of this object, either at Start or on each enable. It does
 * nothing in map tool mode, when an instance already exists, or when the attachIf blackboard
 * expression is false. An async load is tracked by asyncOpID, which is cancelled on destroy or
 * before a new request.
 */
using UnityEngine;

public class AttachPrefabInstance : MonoBehaviour
{
    public enum SpawnEvent
    {
        Start,
        OnEnable,
    };

    public E_BUNDLE_TYPE bundleType;
    public int bundleNumber;
    public string prefabName;
    public bool asyncLoading = false;
    public SpawnEvent when = SpawnEvent.Start;
    public string attachIf;

    private GameObject instance;
    private long asyncOpID = 0;

    void Start()
    {
        if (when == SpawnEvent.Start)
        {
            Spawn();
        }
    }

    void OnEnable()
    {
        if (when == SpawnEvent.OnEnable)
        {
            Spawn();
        }
    }

    void OnDestroy()
    {
        if (asyncOpID != 0)
        {
            // cancel load request
            ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
        }
    }

    [ContextMenu("Attach")]
    void Spawn()
    {
        if (GameManager.IsMapToolMode())
        {
            return;
        }

        if (instance != null)
        {
            // already spawned.
            return;
        }

        // An empty attachIf means the prefab is always attached.
        if (!string.IsNullOrEmpty(attachIf) && !DataManager.Instance.Blackboard.GetBoolFromExpr(attachIf).Value)
        {
            return;
        }

        // A load still pending from an earlier enable is cancelled, so only one request is live at
        // a time.
        if (asyncOpID != 0)
        {
            // cancel load request
            ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
        }

        // Loading is async only when both the field and the game config allow it; otherwise the
        // spawn is synchronous.
        if (asyncLoading && GameConfig.IsSupportedAsyncLoading())
        {
            asyncOpID = ResourceHelper.SpawnPrefabAsync(bundleType, bundleNumber, prefabName, transform, (go) => { 
                // Resetting the id marks that no load is pending, so OnDestroy will not cancel a
                // finished request.
                asyncOpID = 0;
				instance = go;
            });
        }
        else
        {
            instance = ResourceHelper.SpawnPrefab(bundleType, bundleNumber, prefabName, transform);
        }
    }
}
