/*
 * Throttles deferred resource loading. Callers queue IResourceLoadable objects with their target
 * GameObject, and Update releases a few per frame: first those near the camera's look-at point,
 * then visible ones, then a wider-radius sweep at most every 0.2 seconds. Async operations
 * registered through AddAsyncOperation come first; while any is pending, queued loads wait.
 * Entries whose target has been destroyed are gathered as orphans and dropped without loading. All
 * work is gated by Activate and UnloadGame, by Pause and Resume, and by the town scene phase.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;

public class ResourceManager : ManagerBase<ResourceManager>, IUpdatable
{
    /// <summary>
    /// None skips the queue and calls OnLoadScheduledResource at once. Default queues the entry for
    /// Update.
    /// </summary>
    public enum SchedulePolicy
    {
        Default,
        None,
    }

    /// <summary>
    /// The transform and PhysicalObject are fetched once at add time, so the per-frame culling
    /// passes do not look up components.
    /// </summary>
    public struct ScheduledData
    {
        public GameObject target;
        public Transform targetTransform;
        public TraitVisibility traitVisible;
        public PhysicalObject physicalObject;
        public object userData;
    }

    // constants.
    private const int WaitBufferSize = 1000;
    /// <summary>
    /// Fixed capacities. A culling pass stops collecting at 100, and orphans beyond 100 are left in
    /// the queue until a later pass collects them.
    /// </summary>
    private const int CullingStackSize = 100;
    private const int OrphanStackSize = 100;

    /// <summary>
    /// Radii in world units. The search starts at 5 and grows by 5, up to 10, while nothing is
    /// found; the far sweep uses 25.
    /// </summary>
    private const int MinCullingDistance = 5;
    private const int MaxCullingDistance = 10;
    private const int FarCullingDistance = 25;

    /// <summary>
    /// Per-frame load cap: 20 while the camera is idle, otherwise 1.
    /// </summary>
    private const int MinResourceCountPerFrame = 1;
    private const int MaxResourceCountPerFrame = 20;


    // members.
    private KVList<IResourceLoadable, ScheduledData> schedWaits = new KVList<IResourceLoadable, ScheduledData>(WaitBufferSize);
    private KeyValuePair<IResourceLoadable, ScheduledData> [] cullingStack = new KeyValuePair<IResourceLoadable, ScheduledData>[CullingStackSize];
    private int cullingStackCount = 0;
    private KeyValuePair<IResourceLoadable, ScheduledData> [] orphanStack = new KeyValuePair<IResourceLoadable, ScheduledData>[OrphanStackSize];
    private int orphanStackCount = 0;
    private int cullingDistance = MinCullingDistance;

    private int resourceCountPerFrame = 0;
    /// <summary>
    /// Real time, from Time.realtimeSinceStartup, of the last far-distance sweep.
    /// </summary>
    private float culledFarDistByCameraAt = 0;
    /// <summary>
    /// Countdown timers. When a pass finds nothing, its timer is set to 1 second, so that pass is
    /// skipped for that long.
    /// </summary>
    private float distanceCullIdleTime = 0f;
    private float visibilityCullIdleTime = 0f;

    private bool active = false;
    private bool paused = false;

    private struct AsyncInfo
    {
        public long id;
        public AsyncOperation asyncOp;
        public Core.Action<long, object> loadHandler;
    }
    /// <summary>
    /// Frame delays before processing starts. With both set to zero, processing can begin on the
    /// next Update.
    /// </summary>
    private const int AsyncLoadDelayFrames = 0;
    private const int DelayLoadDelayFrames = 0;
    private int asyncLoadDelayFrameCount = 0;
    private int delayLoadDelayFrameCount = 0;
    private List<AsyncInfo> asyncWaitList = new List<AsyncInfo>();
    /// <summary>
    /// Ids start at 1 so that 0 can mean "no operation". AddAsyncOperation returns 0 when inactive,
    /// and both Cancel overloads ignore 0.
    /// </summary>
    private long asyncOpID = 1;


    public void Activate()
    {   
        this.active = true;
    }

    /// <summary>
    /// While inactive, the request is dropped without loading, whatever the policy.
    /// </summary>
    public void AddToScheduler(IResourceLoadable resourceLoadable, GameObject target, TraitVisibility traitVisible, object userData, SchedulePolicy schedPolicy)
    {   
        if (!this.active)
        {
            return;
        }

        if (schedPolicy == SchedulePolicy.None)
        {
            resourceLoadable.OnLoadScheduledResource(userData);
        }
        else
        {
            schedWaits.Add(resourceLoadable, new ScheduledData {target = target, targetTransform = target.transform, traitVisible = traitVisible, physicalObject = target.GetComponent<PhysicalObject>(), userData = userData});
        }

        this.delayLoadDelayFrameCount = 0;
    }
    
    /// <summary>
    /// Calls Remove until it returns false, so every entry for this key is removed. Resetting
    /// cullingStackCount also discards entries already culled but not yet processed; the next pass
    /// collects them again from the queue.
    /// </summary>
    public void RemoveFromScheduler(IResourceLoadable resoureLoadable)
    {   
        while (this.schedWaits.Remove(resoureLoadable))
        {
        }   

        this.cullingStackCount = 0;
    }

    private void Clear()
    {
        schedWaits.Clear();
        this.cullingStackCount = 0;
        this.orphanStackCount = 0;

        this.asyncWaitList.Clear();
    }
    
    /// <summary>
    /// Leaves the manager active. UnloadGame also deactivates it, so later adds are ignored until
    /// Activate is called.
    /// </summary>
    public override void UnloadTown()
    {   
        Clear();
    }

    public override void UnloadGame()
    {   
        Clear();
        
        this.active = false;
    }

    public void Pause()
    {
        this.paused = true;
    }

    public void Resume()
    {
        this.paused = false;
    }
    
    /// <summary>
    /// The order of the gates matters: scene phase, active, paused, then async work. A frame that
    /// completes an async operation does nothing else, and while any operation is still pending,
    /// queued loads are held back.
    /// </summary>
    public void Update()
    {   
        if (GameManager.CurrentTownScenePhase == TownScenePhase.Unactivated || GameManager.CurrentTownScenePhase == TownScenePhase.Unactivating)
        {
            return;
        }

        if (!this.active)
        {
            return;
        }

        if (this.paused)
        {
            return;
        }

        if (ProcessAsyncWaitList())
        {
            return;
        }

        if (this.asyncWaitList.Count > 0)
        {
            return;
        }

        if (schedWaits.Count == 0)
        {
            return;
        }

        if (delayLoadDelayFrameCount > 0)
        {
            --delayLoadDelayFrameCount;
            return;
        }

        CameraController cam = GameManager.Scene.CameraController;
        // An idle camera allows up to 20 loads this frame; a moving one allows 1.
        this.resourceCountPerFrame = (cam != null && cam.isIdle) ? MaxResourceCountPerFrame : MinResourceCountPerFrame;

        // Both timers count down in real time and are clamped at zero.
        this.distanceCullIdleTime = Mathf.Max(this.distanceCullIdleTime - RealTime.deltaTime, 0f);
        this.visibilityCullIdleTime = Mathf.Max(this.visibilityCullIdleTime - RealTime.deltaTime, 0f);
        
        // Pass priority: the distance pass runs whenever its timer has expired. The visibility
        // pass runs only while the distance pass is idle, and the far sweep only while both are
        // idle.
        if (this.distanceCullIdleTime <= Mathf.Epsilon)
        {
            CullByDistance(cam.GetLookAtPos());

            if (this.cullingStackCount > 0)
            {
                ProcessCulledResource();
            }
            else
            {
                this.distanceCullIdleTime = 1f;
            }
        }
        else if (this.visibilityCullIdleTime <= Mathf.Epsilon)
        {
            CullByVisiblity();

            if (this.cullingStackCount > 0)
            {
                ProcessCulledResource();
            }
            else
            {
                this.visibilityCullIdleTime = 1f;
            }
        }
        else if (this.culledFarDistByCameraAt + 0.2f < Time.realtimeSinceStartup)
        {
            // The radius is raised to 25 for this call only. Restoring it afterwards discards any
            // growth or reset that CullByDistance made during the wide sweep.
            int origAdjustedMaxCullingDistance = this.cullingDistance;
            this.cullingDistance = FarCullingDistance;
            CullByDistance(cam.GetLookAtPos());
            this.cullingDistance = origAdjustedMaxCullingDistance;

            if (this.cullingStackCount > 0)
            {
                ProcessCulledResource();
            }

            // The timestamp is updated even when nothing was found, so the sweep runs at most once
            // every 0.2 seconds.
            this.culledFarDistByCameraAt = Time.realtimeSinceStartup;
        }

        // Orphans collected by any of this frame's passes are removed from the queue at the end of
        // the frame.
        if (this.orphanStackCount > 0)
        {
            ProcessOrphanedResource();
        }
    }

    /// <summary>
    /// Visibility comes from the TraitVisibility if one is present, otherwise from the target as a
    /// CharacterBase. Anything else counts as not visible. Collection stops at the per-frame cap.
    /// </summary>
    private void CullByVisiblity()
    {
        for (int i = 0; i < this.schedWaits.Count; ++i)
        {
            KeyValuePair<IResourceLoadable, ScheduledData> elem = schedWaits[i];

            if (elem.Value.target == null)
            {
                if (this.orphanStackCount < OrphanStackSize)
                {
                    this.orphanStack[this.orphanStackCount] = elem;
                    ++this.orphanStackCount;
                }

                continue;
            }

            // Is visible?
            bool isVisible = false;
            if (elem.Value.traitVisible != null)
            {
                isVisible = elem.Value.traitVisible.isVisible;
            }
            else if (elem.Value.traitVisible == null)
            {
                CharacterBase character = elem.Value.physicalObject as CharacterBase;
                isVisible = (character != null) && character.IsVisible();
            }

            if (isVisible)
            {
                this.cullingStack[this.cullingStackCount] = elem;
                ++this.cullingStackCount;

                if (this.cullingStackCount >= this.resourceCountPerFrame || this.cullingStackCount >= CullingStackSize)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The squared radius is compared with squared distances, so no square root is needed. For
    /// example, radius 5 accepts targets up to 25 squared units away. Inactive targets are skipped,
    /// as are targets whose outdoor flag differs from the scene's; targets without a PhysicalObject
    /// skip that check.
    /// </summary>
    private void CullByDistance(Vector3 position)
    {
        bool isOutdoor = DataManager.Instance.GetWorldScene().IsOutdoor();
        int threshold = this.cullingDistance * this.cullingDistance;
        bool culledAtAll = false;
        for (int i = 0; i < this.schedWaits.Count; ++i)
        {
            KeyValuePair<IResourceLoadable, ScheduledData> elem = this.schedWaits[i];

            if (elem.Value.target == null)
            {
                if (this.orphanStackCount < OrphanStackSize)
                {
                    this.orphanStack[this.orphanStackCount] = elem;
                    ++this.orphanStackCount;
                }

                continue;
            }

            // Is active?
            if (!elem.Value.target.activeInHierarchy)
            {
                continue;
            }


            // Is valid by indoor/outdoor check?
            if (elem.Value.physicalObject != null)
            {
                if (elem.Value.physicalObject.isOutdoor != isOutdoor)
                {
                    continue;
                }
            }


            // Is close?
            if (Vector3.SqrMagnitude(elem.Value.targetTransform.position - position) <= threshold)
            {
                this.cullingStack[this.cullingStackCount] = elem;
                ++this.cullingStackCount;
                culledAtAll = true;

                if (this.cullingStackCount >= this.resourceCountPerFrame || this.cullingStackCount >= CullingStackSize)
                {
                    break;
                }
            }
        }

        // If entries remain but none was in range, the radius grows from 5 to 10 and stays there.
        // It returns to 5 only once the queue is empty.
        if (schedWaits.Count > 0)
        {
            if (!culledAtAll)
            {
                this.cullingDistance = Mathf.Min(this.cullingDistance + 5, MaxCullingDistance);
            }
        }
        else
        {
            this.cullingDistance = MinCullingDistance;
        }
    }

    /// <summary>
    /// Loads only targets that still exist. Each culled key has one Remove call, whether or not it
    /// was loaded.
    /// </summary>
    private void ProcessCulledResource()
    {
        for (int i = 0; i < this.cullingStackCount; ++i)
        {
            KeyValuePair<IResourceLoadable, ScheduledData> elem = this.cullingStack[i];

            if (elem.Value.target != null)
            {
                elem.Key.OnLoadScheduledResource(elem.Value.userData);
            }
            
            schedWaits.Remove(elem.Key);
        }

        this.cullingStackCount = 0;
    }

    private void ProcessOrphanedResource()
    {
        for (int i = 0; i < this.orphanStackCount; ++i)
        {
            KeyValuePair<IResourceLoadable, ScheduledData> elem = this.orphanStack[i];

            schedWaits.Remove(elem.Key);
        }

        this.orphanStackCount = 0;
    }
    
    /// <summary>
    /// Loads and removes every entry for this key. Entries whose target has been destroyed are
    /// removed without loading.
    /// </summary>
    public void LoadImmediately(IResourceLoadable resoureLoadable)
    {   
        if (!this.active)
        {
            return;
        }

        ScheduledData data;
        while (schedWaits.TryGetValue(resoureLoadable, out data))
        {
            if (data.target != null)
            {
                resoureLoadable.OnLoadScheduledResource(data.userData);
            }
            
            schedWaits.Remove(resoureLoadable);
        }
    }
    
    /// <summary>
    /// Loads every live entry in queue order, then clears the queue in a single step.
    /// </summary>
    public void Flush()
    {   
        if (!this.active)
        {
            return;
        }

        for (int i = 0; i < this.schedWaits.Count; ++i)
        {
            KeyValuePair<IResourceLoadable, ScheduledData> elem = this.schedWaits[i];

            if (elem.Value.target != null)
            {
                elem.Key.OnLoadScheduledResource(elem.Value.userData);
            }
        }
        
        this.schedWaits.Clear();
    }

    /// <summary>
    /// Returns the new id, or 0 when inactive, in which case the operation is not tracked.
    /// </summary>
    public long AddAsyncOperation(AsyncOperation asyncOp, Core.Action<long, object> loadHandler)
    {
        if (!this.active)
        {
            return 0;
        }

        long id = this.asyncOpID++;

        this.asyncWaitList.Add(new AsyncInfo { id = id, asyncOp = asyncOp, loadHandler = loadHandler });
        this.asyncLoadDelayFrameCount = AsyncLoadDelayFrames;

        return id;
    }

    public void CancelAsyncOperation(long id)
    {
        if (id == 0)
        {
            return;
        }

        this.asyncWaitList.RemoveAll(a => a.id == id);

        return;
    }

    /// <summary>
    /// Sets the caller's id to 0, so cancelling again does nothing. The local copy is needed
    /// because a lambda cannot capture a ref parameter.
    /// </summary>
    public void CancelAsyncOperation(ref long id)
    {
        if (id == 0)
        {
            return;
        }

        long asyncOpID = id;
        this.asyncWaitList.RemoveAll(a => a.id == asyncOpID);
        id = 0;

        return;
    }

    /// <summary>
    /// Only the first list entry is inspected, so operations are handled in the order they were
    /// added; an operation that finished later waits behind an unfinished first one. Returns true
    /// when one was handled this frame.
    /// </summary>
    private bool ProcessAsyncWaitList()
    {
        if (this.asyncWaitList.Count == 0)
        {
            return false;
        }

        if (this.asyncLoadDelayFrameCount > 0)
        {
            --this.asyncLoadDelayFrameCount;
            return false;
        }

        bool isLoaded = false;

        for (int i = 0; i < Mathf.Min(this.asyncWaitList.Count, 1); i++)
        {
            var elem = this.asyncWaitList[i];

            if (elem.asyncOp != null && elem.asyncOp.isDone)
            {
                if (elem.asyncOp is AssetBundleRequest)
                {
                    var resLoader = elem.asyncOp as AssetBundleRequest;

                    // A null asset only logs a warning. The handler is not called, but the entry
                    // is still removed below.
                    if (resLoader.asset != null)
                    {
                        elem.loadHandler(elem.id, resLoader.asset);
                    }
                    else
                    {
                        DCon.LogWarning("AsyncOp asset is null. ID=" + elem.id);
                    }
                }
                else if (elem.asyncOp is ResourceRequest)
                {
                    var resLoader = elem.asyncOp as ResourceRequest;

                    if (resLoader.asset != null)
                    {
                        elem.loadHandler(elem.id, resLoader.asset);
                    }
                    else
                    {
                        DCon.LogWarning("AsyncOp asset is null. ID=" + elem.id);
                    }
                }

                // AsyncInfo is a struct, so elem is a copy and must be written back. Clearing
                // asyncOp marks the entry for the RemoveAll that follows.
                elem.asyncOp = null;
                this.asyncWaitList[i] = elem;
                isLoaded = true;

                break;
            }
        }

        if (isLoaded)
        {
            this.asyncWaitList.RemoveAll(a => a.asyncOp == null);
        }

        return isLoaded;
    }
}
