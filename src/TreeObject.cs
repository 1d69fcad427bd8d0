/*
 * Drives one tree's visuals. The model is loaded on demand, asynchronously when supported. Its
 * fruit, normal and wilted children are toggled from the wilt flag and the fruit-ready time.
 * Growth, shake, strike, wilt and revive play as coroutines. View changes and animations go
 * through TraitCoroutineQ, which is paused in Awake and resumed only after SetupModelObject has
 * found the model's children, so each one runs in turn on a loaded model. SetTreeState stores the
 * state and sets a timer that queues a view refresh when the fruit comes due.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitCoroutineQ))]
[RequireComponent(typeof(TraitTouchable))]
public class TreeObject : OverlayObject
{
    private bool   isWilt;
    private DateTime fruitGrowAt;
    private int    bundleNumber;
    private int    modelID;
    private string modelName;
    private GameObject modelObject;
    private long   asyncOpID;
    private string fruitResName;
    private GameObject    treeFruit;
    private GameObject    treeNormal;
    private GameObject    treeWilt;
    private GameObject    treeGround;
    private Animation     treeAnim;
    private enum E_ANIM_TYPE
    {
        shake01,
    }

    private bool   isSprout;
    private string sprout1ResName;
    private string sprout2ResName;
    private string sprout3ResName;

    protected override void Awake()
    {
        base.Awake();

        // Resumed at the end of SetupModelObject, once the child references exist.
        GetComponent<TraitCoroutineQ>().Pause();
    }

    void Start()
    {
        // Hands the default child to the delay loader and tells it whether a model already exists.
        GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
    }

    public void OnFreeResource()
    {
        // Overlay is left first, so the layers recorded in originalLayers go back while the model
        // still exists.
        if (overlayEnabled)
        {
            SetOverlayRenderMode(false);
        }

        if (modelObject != null)
        {
            // The variants are hidden and the ground piece shown before the model is returned to
            // ResourceHelper.
            treeNormal.SetActive(false);
            treeFruit.SetActive(false);
            treeWilt.SetActive(false);
            treeGround.SetActive(true);
            ResourceHelper.DestroyTree(modelID, modelObject);
        }
        // A pending load is cancelled. asyncOpID is zero when no load is pending because the
        // completion callback resets it.
        if (asyncOpID != 0)
            ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);
    }

    void OnDestroy()
    {
    }

    void OnLoadResource()
    {
        if (GameConfig.IsSupportedAsyncLoading())
        {
            asyncOpID = ResourceHelper.CreateTreeAsync(bundleNumber, modelID, modelName, transform,
                GOAction<GameObject>.New(gameObject)
                                    .OnLive(a =>
                                    {
                                        // Cleared before setup so that OnFreeResource no longer
                                        // tries to cancel a finished operation.
                                        asyncOpID = 0;
                                        SetupModelObject(a);
                                    }));
        }
        else
        {
            SetupModelObject(ResourceHelper.CreateTree(bundleNumber, modelID, modelName, transform));
        }
    }

    public void SetResourceInfo(int bundleNumber, int itemRefID, string resName, string fruitResName)
    {
        this.bundleNumber  = bundleNumber;
        this.modelID       = itemRefID;
        this.modelName     = resName;
        this.fruitResName  = fruitResName;
    }

    public void SetSproutInfo(string sprout1Name, string sprout2Name, string sprout3Name)
    {
        isSprout        = true;
        sprout1ResName  = sprout1Name;
        sprout2ResName  = sprout2Name;
        sprout3ResName  = sprout3Name;
    }

    void SetupModelObject(GameObject go)
    {
        modelObject = go;

        // Re-enters overlay mode now that the model exists, since OnEnterOverlayRenderMode does
        // nothing while modelObject is null.
        if (overlayEnabled)
        {
            SetOverlayRenderMode(true);
        }

        // The children named 0, 1 and 2 are used as the fruit, normal and wilted variants; SRT is
        // the ground piece and DRT/SKEL holds the Animation.
        treeFruit     = GOHelper.FindChild(modelObject, "0");
        treeNormal    = GOHelper.FindChild(modelObject, "1");
        treeWilt      = GOHelper.FindChild(modelObject, "2");
        treeGround    = modelObject.transform.Find("SRT").gameObject;
        treeAnim      = modelObject.transform.Find("DRT/SKEL").GetComponent<Animation>();
        treeAnim.enabled = true;

        TraitCoroutineQ qToSpawn = GetComponent<TraitCoroutineQ>();
        // Growth is queued only for a sprout whose queue is empty. Otherwise the view is set
        // directly, which for a sprout hides the model.
        if (isSprout && qToSpawn.HasRoutines() == false)
        {
            qToSpawn.Enqueue(BecomeTree());
        }
        else
        {
            UpdateView();
        }

        qToSpawn.Resume();
    }

    protected override void OnEnterOverlayRenderMode()
    {
        if (modelObject != null)
        {
            // Records each object's original layer in originalLayers so that the base class can
            // restore it on leave.
            GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
        }
    }

    public void SetTreeState(bool wilted, DateTime fruitEndAt)
    {
        isWilt = wilted;
        fruitGrowAt = fruitEndAt;

        var trig = GetComponent<TraitTimeTrigger>();
        // Any earlier fruit timer is stopped, so only the latest state schedules a refresh.
        trig.StopAll();

        // A timer runs only for a living tree whose fruit is still due. For example, fruit due ten
        // minutes after the server's Now queues a refresh at that time, while a time already past
        // schedules nothing. The view itself is not refreshed here.
        if (!isWilt && fruitEndAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            trig.Run(fruitEndAt, GOAction.New(gameObject)
                .OnLive(() => EnqueueUpdateView()));
        }
    }

    public void EnqueueTreeState(bool wilted, DateTime fruitEndAt)
    {
        // Inside the queue, the new state takes effect only after work queued earlier, such as a
        // shake, has finished.
        GetComponent<TraitCoroutineQ>().Enqueue(new Core.Action(()=> {
            SetTreeState(wilted, fruitEndAt);
        }));
    }

    void UpdateView()
    {
        if (modelObject == null)
            return;

        // A sprout keeps the whole model hidden; BecomeTree clears isSprout and calls this method
        // again.
        if (isSprout)
        {
            modelObject.SetActive(false);
        }
        else
        {
            if (isWilt)
            {
                modelObject.SetActive(true);
                treeNormal.SetActive(false);
                treeFruit.SetActive(false);
                treeWilt.SetActive(true);
                GOHelper.SetAlpha(treeWilt, 1f);
            }
            else
            {
                modelObject.SetActive(true);
                // Equal times count as grown, so fruit shows from the exact due moment.
                bool fruitGrown = fruitGrowAt <= ManagerBase<NetworkManager>.Instance.Now;
                treeNormal.SetActive(!fruitGrown);
                treeFruit.SetActive(fruitGrown);
                treeWilt.SetActive(false);
                if (fruitGrown)
                    GOHelper.SetAlpha(treeFruit, 1f);
                else
                    GOHelper.SetAlpha(treeNormal, 1f);
            }
        }

        // Colliders come back only here, and isWilt picks which of the two is active.
        EnableCollider();
    }

    public void EnqueueUpdateView()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(new Core.Action(()=> {
            UpdateView();
        }));
    }

    public void OnShakeTree()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(ShakeTree());
    }

    public void OnStrikeTree()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(StrikeTree());
    }

    public void OnWiltTree()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(WiltTree());
    }

    public void OnReviveTree()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(ReviveTree());
    }

    /// <summary>
    /// Grows a sprout into the tree through four fades of about 0.67 s each: sprout1 fades and
    /// stretches in, then sprout1 gives way to sprout2, sprout2 to sprout3, and sprout3 to the
    /// normal variant.
    /// </summary>
    IEnumerator BecomeTree()
    {
        modelObject.SetActive(false);
        DisableCollider();

        GameObject sprout1 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Prop, bundleNumber, sprout1ResName, transform);
        GOHelper.EnableAlpha(sprout1, 1);
        float speed = 1.5f;
        float time = 0.0f;
        while (time < 1.0f)
        {
            // Clamp01 makes time land exactly on 1, so the loop ends with the final alpha and
            // height scale applied.
            time = Mathf.Clamp01(time + Time.deltaTime * speed);
            GOHelper.SetAlpha(sprout1, MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, time));
            GOHelper.SetHeightScale(sprout1, MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, time));
            yield return null;
        }

        time = 0.0f;
        GameObject sprout2 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Prop, bundleNumber, sprout2ResName, transform);
        GOHelper.SetRenderQueue(sprout1, 1);
        GOHelper.EnableAlpha(sprout2, 0);
        while (time < 1.0f)
        {
            time = Mathf.Clamp01(time + Time.deltaTime * speed);
            GOHelper.SetAlpha(sprout1, 1 - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, time));
            // The incoming stage starts at 0.3 alpha while the outgoing stage drops from 1 to 0.
            GOHelper.SetAlpha(sprout2, MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0.3f, 1f, time));
            yield return null;
        }
        GameObject.Destroy(sprout1);

        time = 0.0f;
        GameObject sprout3 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Prop, bundleNumber, sprout3ResName, transform);
        GOHelper.EnableAlpha(sprout3, 0);
        GOHelper.SetRenderQueue(sprout2, 1);
        while (time < 1.0f)
        {
            time = Mathf.Clamp01(time + Time.deltaTime * speed);
            GOHelper.SetAlpha(sprout2, 1 - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, time));
            GOHelper.SetAlpha(sprout3, MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0.3f, 1f, time));
            yield return null;
        }
        GameObject.Destroy(sprout2);

        time = 0.0f;
        // isSprout is cleared before UpdateView so that the view shows the real model instead of
        // hiding it.
        isSprout = false;
        UpdateView();
        
        GOHelper.EnableAlpha(sprout3, 1);
        GOHelper.EnableAlpha(treeNormal, 0);
        while (time < 1.0f)
        {
            time = Mathf.Clamp01(time + Time.deltaTime * speed);
            GOHelper.SetAlpha(sprout3, 1 - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, time));
            GOHelper.SetAlpha(treeNormal, MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0.3f, 1f, time));
            yield return null;
        }
        GameObject.Destroy(sprout3);

        GOHelper.DisableAlpha(treeNormal);
    }

    /// <summary>
    /// Shakes the tree, drops one fruit and leaves the normal variant showing.
    /// </summary>
    IEnumerator ShakeTree()
    {
        DisableCollider();

        yield return new WaitForSeconds(0.2f);
        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Plant-Shake", mountableHeight, false, gameObject);

        GameObject fxLeaf = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Leaf", transform);
        fxLeaf.transform.localPosition = new Vector3(0f, 1.5f, 0f);

        // Without an Animation, PlayAnim returns 0 and there is no wait.
        float anim_length = PlayAnim(E_ANIM_TYPE.shake01);
        yield return new WaitForSeconds(anim_length);
        StopAnim();

        GameObject fruit = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Prop, bundleNumber, fruitResName, transform);

        // 카메라 바라보는 방향에 과일이 생성된다.
        Vector3 direction = -Camera.main.transform.forward;
        // The fruit is offset by the camera's reversed forward in x and z only, at most one unit,
        // at a height of 1.5.
        fruit.transform.localPosition = new Vector3(direction.x, 1.5f, direction.z);

        // 임의의 중력 값으로 강제 딜레이 후 사라진다.
        float verticalVelocity = 0;
        // The fruit falls with acceleration 9.8 from 1.5 until it is at or below 0.3. Covering
        // those 1.2 units takes about sqrt(2×1.2/9.8) ≈ 0.49 s.
        while (fruit.transform.localPosition.y > 0.3f)
        {
            Vector3 pos = fruit.transform.localPosition;
            verticalVelocity += 9.8f * Time.deltaTime;
            fruit.transform.localPosition = new Vector3(pos.x, Mathf.Max(pos.y, 0) - verticalVelocity * Time.deltaTime, pos.z);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        Destroy(fruit);
        Destroy(fxLeaf);

        // The collider stays off until the next UpdateView.
        treeNormal.SetActive(true);
        treeFruit.SetActive(false);
    }

    /// <summary>
    /// After a 3.5 s wait, fades the wilted variant and the ground piece from full alpha to zero
    /// over about 0.67 s, then hides the whole model.
    /// </summary>
    IEnumerator StrikeTree()
    {
        DisableCollider();

        yield return new WaitForSeconds(3.5f);
        float speed = 1.5f;
        float alphaTime = 0.0f;

        GOHelper.EnableAlpha(treeWilt, 0);
        GOHelper.EnableAlpha(treeGround, 0);
        do
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            GOHelper.SetAlpha(treeWilt, 1 - MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0f, 1f, alphaTime));
            GOHelper.SetAlpha(treeGround, 1 - MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0f, 1f, alphaTime));
            yield return null;
        } while (alphaTime < 1f);
        GOHelper.DisableAlpha(treeGround);
        GOHelper.DisableAlpha(treeWilt);
        modelObject.SetActive(false);
    }

    /// <summary>
    /// Runs two 0.5 s fades at speed 2: the normal variant out, then the wilted variant in from
    /// 0.3. isWilt is left unchanged; SetTreeState carries it.
    /// </summary>
    IEnumerator WiltTree()
    {
        DisableCollider();

        GOHelper.EnableAlpha(treeNormal, 1);

        float speed = 2.0f;
        float alphaTime = 0.0f;
        do
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            GOHelper.SetAlpha(treeNormal, 1 - MathFunctions.TweenCurve(LeanTweenType.easeInExpo, 0f, sphereCastRadius, Mathf.Clamp01(alphaTime)));
            yield return null;
        } while (alphaTime < 1f);
        GOHelper.DisableAlpha(treeNormal);
        treeNormal.SetActive(false);

        treeWilt.SetActive(true);
        GOHelper.EnableAlpha(treeWilt, 0);
        alphaTime = 0.0f;
        do
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            GOHelper.SetAlpha(treeWilt, MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0.3f, 1f, alphaTime));
            yield return null;
        } while (alphaTime < 1f);
        GOHelper.DisableAlpha(treeWilt);
    }

    /// <summary>
    /// Plays the watering sound, then fades the wilted variant out and the normal variant in, with
    /// the same timing as WiltTree.
    /// </summary>
    IEnumerator ReviveTree()
    {
        DisableCollider();

        ManagerBase<SoundManager>.Instance.PlayGameObject(0, "3D-Plant-Water", mountableHeight, false, gameObject);

        GOHelper.EnableAlpha(treeWilt, 1);

        float speed = 2.0f;
        float alphaTime = 0.0f;
        do
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            GOHelper.SetAlpha(treeWilt, 1 - MathFunctions.TweenCurve(LeanTweenType.easeInExpo, 0f, sphereCastRadius, Mathf.Clamp01(alphaTime)));
            yield return null;
        } while (alphaTime < 1f);
        GOHelper.DisableAlpha(treeWilt);
        treeWilt.SetActive(false);

        treeNormal.SetActive(true);
        GOHelper.EnableAlpha(treeNormal, 0);
        alphaTime = 0.0f;
        do
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            GOHelper.SetAlpha(treeNormal, MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0.3f, 1f, alphaTime));
            yield return null;
        } while (alphaTime < 1f);
        GOHelper.DisableAlpha(treeNormal);
    }

    /// <summary>
    /// The enum member's name is the clip name, such as shake01. The clip length in seconds is
    /// returned so that the caller can wait for it.
    /// </summary>
    float PlayAnim(E_ANIM_TYPE anim_type)
    {
        if (treeAnim == null) return 0f;

        treeAnim.Play(anim_type.ToString());
        return treeAnim.GetClip(anim_type.ToString()).length;
    }

    void StopAnim()
    {
        if (treeAnim != null)
            treeAnim.Stop();
    }

    void DisableCollider()
    {
        if (modelObject == null) return;
        // Both colliders go off; EnableCollider later turns on only one of them.
        modelObject.transform.Find("DRT/Collider").gameObject.SetActive(false);
        modelObject.transform.Find("DRT/ColliderWilt").gameObject.SetActive(false);
    }

    void EnableCollider()
    {
        if (modelObject == null) return;
        modelObject.transform.Find("DRT/Collider").gameObject.SetActive(!isWilt);
        modelObject.transform.Find("DRT/ColliderWilt").gameObject.SetActive(isWilt);
    }

    public override Vector3 GetTargetLookAtPosition()
    {
        return transform.position + Vector3.up * 1f;
    }
}
