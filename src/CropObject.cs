/*
 * Shows one crop on a field and animates it through three growth stages, held as child objects
 * named "0", "1" and "2" under the loaded model. Every animation, including growth, disappearing
 * and watering, runs through the TraitCoroutineQ queue. Awake pauses that queue, and
 * SetupModelObject resumes it once the model exists, so queued work never runs without a model.
 * SetCropState turns a grow time into a current stage and timers that enqueue the later stages.
 * growLevel is the stage the crop logically has, and viewLevel is the stage currently shown, which
 * lets Grow skip repeats.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitCoroutineQ))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class CropObject : OverlayObject
{
    /// <summary>
    /// Crop reference ID and resource name used to load the model; the name is also restored on the
    /// model before it is handed back.
    /// </summary>
    private int                    modelID;
    private string                 modelName;
    /// <summary>
    /// The loaded crop model, renamed "DRT" while in use; null until loading finishes.
    /// </summary>
    private GameObject             modelObject;
    /// <summary>
    /// Logical stage 0 to 2, set by SetCropState and by Grow.
    /// </summary>
    private int                    growLevel;
    /// <summary>
    /// Stage currently shown; -1 after SetResourceInfo means nothing is shown yet.
    /// </summary>
    private int                    viewLevel;
    /// <summary>
    /// ID of a pending async model load, or 0 when none is pending.
    /// </summary>
    private long                   asyncOpID;
    /// <summary>
    /// Whether the help cue is wanted; the cue itself is only spawned once the model exists.
    /// </summary>
    private bool                   helpCueVisible;
    private GameObject             helpCue;

    protected override void Awake()
    {
        base.Awake();
        // Queued animations all call GetDRT, which needs modelObject, so the queue waits until
        // SetupModelObject resumes it.
        GetComponent<TraitCoroutineQ>().Pause();
    }

    void Start()
    {
        GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
    }

    public void OnFreeResource()
    {
        // Undoes overlay rendering before the model is returned so it goes back with its original
        // layers.
        if (overlayEnabled)
        {
            SetOverlayRenderMode(false);
        }

        if (helpCue != null)
        {
            Destroy(helpCue);
            helpCue = null;
        }

        // hide all effects
        if (modelObject != null)
        {
            Transform drt = GetDRT();

            drt.Find("0").gameObject.SetActive(false);
            drt.Find("1").gameObject.SetActive(false);
            drt.Find("2").gameObject.SetActive(false);

            // SetupModelObject renamed the model "DRT"; its resource name is put back before
            // handing it to DestroyCrop.
            modelObject.name = modelName;
            ResourceHelper.DestroyCrop(modelID, modelObject);
        }

        // Cancelling is needed because a load that finishes later would otherwise set up a model
        // on a freed crop.
        if (asyncOpID != 0)
        {
            ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
        }
    }

    void OnDestroy()
    {
    }

    void EnsureModelLoaded()
    {
        if (modelObject != null)
        {
            return;
        }

        // Forces the deferred load now, so callers such as OnDisappear get a model (or a pending
        // async load) right away.
        GetComponent<TraitDelayLoading>().LoadImmediately();
    }
    
    void OnLoadResource()
    {
        LoadModelObject(modelID, modelName);
    }
    
    Transform GetDRT()
    {
        return modelObject.transform;
    }

    public void SetResourceInfo(int cropRefID, string resName)
    {
        // Resetting to -1 makes sure the first Grow for any stage 0 to 2 differs from viewLevel
        // and plays.
        viewLevel = -1;
        modelID = cropRefID;
        modelName = resName;
    }

    void LoadModelObject(int refID, string resName)
    {
        if (GameConfig.IsSupportedAsyncLoading())
        {
            asyncOpID = ResourceHelper.CreateCropAsync(-1, refID, resName, transform, GOAction<GameObject>.New(gameObject).OnLive(
                delegate(GameObject a)
                {
                    // Cleared first so OnFreeResource does not try to cancel an operation that has
                    // already completed.
                    asyncOpID = 0;
                    SetupModelObject(a);
                }));
        }
        else
        {
            SetupModelObject(ResourceHelper.CreateCrop(-1, refID, resName, transform));
        }
    }

    void SetupModelObject(GameObject go)
    {
        modelObject = go;
        // UpdateHelpCue finds the model by this name to parent the help cue under it.
        modelObject.name = "DRT";

        // Overlay mode may have been switched on before the model existed; it is applied now.
        if (overlayEnabled)
        {
            SetOverlayRenderMode(true);
        }

        Transform drt = GetDRT();

        // All stages start hidden; Grow then fades in the one that matches growLevel.
        drt.Find("0").gameObject.SetActive(false);
        drt.Find("1").gameObject.SetActive(false);
        drt.Find("2").gameObject.SetActive(false);

        TraitCoroutineQ traitCoroutineQ = GetComponent<TraitCoroutineQ>();

        // first spawn
        if (!traitCoroutineQ.HasRoutines())
        {
            // When nothing is queued yet, this shows the stage SetCropState computed; otherwise
            // the queued work sets the stage itself.
            EnqueueGrow(growLevel);
        }

        traitCoroutineQ.Resume();

        // Applies a ShowNeedHelp call that came before the model was loaded.
        UpdateHelpCue();
    }

    protected override void OnEnterOverlayRenderMode()
    {
        if (modelObject != null)
        {
            GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
        }
    }

    /// <summary>
    /// Computes the current stage from the grow time and schedules timers for the stages still to
    /// come. Stage 1 starts halfway through the grow time: for growTimeInMinutes = 30, 30 * 60 / 2
    /// = 900 s, so waterAt is 15 minutes before growAt. Only growLevel changes here; the visuals
    /// follow through EnqueueGrow.
    /// </summary>
    public void SetCropState(System.DateTime growAt, int growTimeInMinutes)
    {
        TraitTimeTrigger traitTimeTrigger = GetComponent<TraitTimeTrigger>();

        // Removes timers from an earlier state so stale stage changes cannot fire.
        traitTimeTrigger.StopAll();

        System.DateTime waterAt = growAt - System.TimeSpan.FromSeconds((double)(growTimeInMinutes * 60 / 2));

        growLevel = 0;

        if (waterAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            traitTimeTrigger.Run(waterAt, GOAction.New(gameObject).OnLive(delegate { EnqueueGrow(1); }));
            traitTimeTrigger.Run(growAt, GOAction.New(gameObject).OnLive(delegate { EnqueueGrow(2); }));
        }
        else if (growAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            growLevel = 1;
            traitTimeTrigger.Run(growAt, GOAction.New(gameObject).OnLive(delegate { EnqueueGrow(2); }));
        }
        else
        {
            growLevel = 2;
        }
    }

    public void EnqueueCropState(System.DateTime growAt, int growTimeInMinites)
    {
        // Going through the queue makes the new state take effect only after the animations
        // already queued have finished.
        GetComponent<TraitCoroutineQ>().Enqueue(delegate { SetCropState(growAt, growTimeInMinites); });
    }

    public void EnqueueGrow()
    {
        // Grow(-1) reads growLevel when the queue starts the routine, not when it is enqueued.
        GetComponent<TraitCoroutineQ>().Enqueue(Grow(-1));
    }

    public void EnqueueGrow(int level)
    {
        GetComponent<TraitCoroutineQ>().Enqueue(Grow(level));
    }

    public void OnDisappear()
    {
        // A model is needed to fade out, and loading it is what lets the paused queue run
        // Disappear.
        EnsureModelLoaded();
        GetComponent<TraitCoroutineQ>().Enqueue(Disappear());
    }

    /// <summary>
    /// Fades the target stage in, raising its height scale along with its alpha, and crossfades out
    /// the stage that was showing. At speed 1, a fade from a start alpha a takes about (1 - a)
    /// seconds.
    /// </summary>
    IEnumerator Grow(int level)
    {
        if (level == -1)
        {
            level = growLevel;
        }

        // Already shown, so only the logical level is synced.
        if (viewLevel == level)
        {
            growLevel = level;
            yield break;
        }

        growLevel = viewLevel = level;

        Transform drt = GetDRT();

        if (level == 0)
        {
            GameObject onObj = drt.Find("0").gameObject;

			GOHelper.EnableAlpha(onObj, HBlendMode.SrcMode.One); // 알파 Blend

            float speed = 1f;
            float alphaOn = 0f;
            float heightScale = 0f;

            onObj.SetActive(true);
            GOHelper.SetAlpha(onObj, alphaOn);
            GOHelper.SetHeightScale(onObj, heightScale);

            yield return null;

            // Alpha and height scale go from 0 to 1 together, about one second at speed 1.
            while (alphaOn < 1f)
            {
                heightScale = alphaOn = Mathf.Clamp01(alphaOn + Time.deltaTime * speed);
                GOHelper.SetAlpha(onObj, alphaOn);
                GOHelper.SetHeightScale(onObj, heightScale);
                yield return null;
            }

            GOHelper.DisableAlpha(onObj);
        }
        else if (level == 1)
        {
            GameObject onObj = drt.Find("1").gameObject;
            GameObject offObj = drt.Find("0").gameObject;

            // Stage 0 is showing, so crossfade: the new stage rises from 0.3 and the old one falls
            // by the same amount each frame, ending near 0.7 below 1, about 0.3, before it is
            // hidden.
            if (offObj.activeSelf)
            {
				GOHelper.EnableAlpha(onObj, HBlendMode.SrcMode.One); // 알파 Blend
                GOHelper.EnableAlpha(offObj, HBlendMode.SrcMode.One); // 알파 Blend

				float speed = 1f;
                float alphaOn = 0.3f;
                float alphaOff = 1f;

                float heightScale = alphaOn;

                onObj.SetActive(true);

                GOHelper.SetAlpha(offObj, alphaOff);
                GOHelper.SetAlpha(onObj, alphaOn);
                GOHelper.SetHeightScale(onObj, heightScale);

                yield return null;

                while (alphaOn < 1f)
                {
                    heightScale = alphaOn = Mathf.Clamp01(alphaOn + Time.deltaTime * speed);
                    alphaOff = Mathf.Clamp01(alphaOff - Time.deltaTime * speed);

                    GOHelper.SetAlpha(onObj, alphaOn);
                    GOHelper.SetHeightScale(onObj, heightScale);
                    GOHelper.SetAlpha(offObj, alphaOff);

                    yield return null;
                }

                GOHelper.DisableAlpha(offObj);
                GOHelper.DisableAlpha(onObj);
                offObj.SetActive(false);
            }
            else // touch water before
            {
				GOHelper.EnableAlpha(onObj, HBlendMode.SrcMode.One); // 알파 Blend

                float speed = 1f;
                float alphaOn = 0.3f;

                float heightScale = alphaOn;

                onObj.SetActive(true);

                GOHelper.SetAlpha(onObj, alphaOn);
                GOHelper.SetHeightScale(onObj, alphaOn);

                yield return null;

                while (alphaOn < 1f)
                {
                    heightScale = alphaOn = Mathf.Clamp01(alphaOn + Time.deltaTime * speed);

                    GOHelper.SetAlpha(onObj, alphaOn);
                    GOHelper.SetHeightScale(onObj, heightScale);

                    yield return null;
                }

                GOHelper.DisableAlpha(onObj);
            }
        }
        else if (level == 2)
        {
			GameObject onObj = drt.Find("2").gameObject;
			GameObject offObj = drt.Find("0").gameObject;

			// The stage being replaced is 0 if that is showing, otherwise 1.
			if (! offObj.activeSelf)
			{
				offObj = drt.Find("1").gameObject;
			}

			if (offObj.activeSelf)
			{
				GOHelper.EnableAlpha(onObj, HBlendMode.SrcMode.One); // 알파 Blend
				GOHelper.EnableAlpha(offObj, HBlendMode.SrcMode.One); // 알파 Blend

				float speed = 1f;
				// Starts at 0.6, so the crossfade lasts about 0.4 s and the old stage ends near
				// 0.6 before it is hidden.
				float alphaOn = 0.6f;
				float alphaOff = 1f;

				float heightScale = alphaOn;

				onObj.SetActive(true);

				GOHelper.SetAlpha(offObj, alphaOff);
				GOHelper.SetAlpha(onObj, alphaOn);
				GOHelper.SetHeightScale(onObj, heightScale);

				yield return null;

				while (alphaOn < 1f)
				{
					heightScale = alphaOn = Mathf.Clamp01(alphaOn + Time.deltaTime * speed);
					alphaOff = Mathf.Clamp01(alphaOff - Time.deltaTime * speed);

					GOHelper.SetAlpha(onObj, alphaOn);
					GOHelper.SetHeightScale(onObj, heightScale);
					GOHelper.SetAlpha(offObj, alphaOff);

					yield return null;
				}

				GOHelper.DisableAlpha(offObj);
				GOHelper.DisableAlpha(onObj);
				offObj.SetActive(false);
			}
			else // touch water before
			{
				GOHelper.EnableAlpha(onObj, HBlendMode.SrcMode.One); // 알파 Blend

				float speed = 1f;

                onObj.SetActive(true);

				float alphaOn = 0.5f;
				float heightScale = alphaOn;

				GOHelper.SetAlpha(onObj, alphaOn);
				GOHelper.SetHeightScale(onObj, heightScale);

				yield return null;

				while (alphaOn < 1f)
				{
					heightScale = alphaOn = Mathf.Clamp01(alphaOn + Time.deltaTime * speed);

					GOHelper.SetAlpha(onObj, alphaOn);
					GOHelper.SetHeightScale(onObj, heightScale);

					yield return null;
				}

				GOHelper.DisableAlpha(onObj);
			}
		}
    }
    
    /// <summary>
    /// Fades out the shown stage and then frees resources and destroys the crop. Stage 0 has no
    /// fade and is removed at once.
    /// </summary>
    IEnumerator Disappear()
    {
        if (modelObject != null)
        {
            Transform drt = GetDRT();
            if (growLevel > 0)
            {
                GameObject onObj = null;

                switch (growLevel)
                {
                    case 1: onObj = drt.Find("1").gameObject; break;
                    case 2: onObj = drt.Find("2").gameObject; break;
                }

				GOHelper.EnableAlpha(onObj, HBlendMode.SrcMode.One);

                // At speed 1.5 the fade takes about 0.67 s; alpha is 1 minus an ease-out quad of
                // the elapsed fraction.
                float speed = 1.5f;
                float alphaTime = 0f;

                while (alphaTime < 1f)
                {
                    alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
                    GOHelper.SetAlpha(onObj, 1f - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, alphaTime));
                    yield return null;
                }

                GOHelper.DisableAlpha(onObj);
            }
        }

        OnFreeResource();
        Destroy(gameObject);
    }

    public void PlayWateringAnim(float animTime)
    {
        GetComponent<TraitCoroutineQ>().Enqueue(WateringAnim(animTime));
    }

    /// <summary>
    /// Keeps the queue busy for animTime seconds, so later queued animations wait until the
    /// watering effect is removed. The queue is resumed only after modelObject is assigned.
    /// </summary>
    IEnumerator WateringAnim(float animTime)
    {
        GameObject fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_WaterDropA01");

        fx.transform.position = modelObject.transform.position;

        yield return new WaitForSeconds(animTime);

        Destroy(fx);
    }

    public void ShowNeedHelp()
    {
        helpCueVisible = true;

        UpdateHelpCue();
    }

    public void HideNeedHelp()
    {
        helpCueVisible = false;

        UpdateHelpCue();
    }

    /// <summary>
    /// Brings the spawned help cue in line with helpCueVisible; it does nothing until the model
    /// exists, and SetupModelObject calls it again after loading.
    /// </summary>
    private void UpdateHelpCue()
    {
        if (modelObject == null)
        {
            return;
        }

        if (helpCueVisible && helpCue == null)
        {
            helpCue = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_WaterClickA02_SocialClick01", gameObject.transform.Find("DRT"));
            // Placed 1.5 units above the model's origin.
            helpCue.transform.localPosition = new Vector3(0, 1.5f, 0);
        }
        else if (!helpCueVisible && helpCue != null)
        {
            Destroy(helpCue);
            helpCue = null;
        }
    }
}
