/*
 * Plays a short item animation and then destroys its object. Start caches the Icon and Coin under
 * Child and runs Play. Play can first wait startDelayInSec with the icon hidden, then grows the
 * icon along scaleCurve, then moves Child down 30 local units while fading the icon and label.
 * DoFinalize releases the assigned effect, calls the handler set through SetFinalizeHandler,
 * waits, and destroys the object. OnDestroy releases fxID as well, and setting fxID to 0 after
 * each release keeps it from being released twice.
 */
using UnityEngine;
using System.Collections;
using QuavaRix.Blueprint;

public class SinkItem : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 targetPosition;

    public LeanTweenType accelCurveType;

    /// <summary>
    /// Each frame t grows by deltaTime times this value, so the move phase lasts about 1/speed
    /// seconds; a speed of 2 gives 0.5 seconds.
    /// </summary>
    public float speed;

    public string value;

    public bool useCoin = false;

    public long fxID = 0L;

    public AnimationCurve scaleCurve;
    public float scaleSpeed;

    public float startDelayInSec = 0f;

    /// <summary>
    /// Finalize code finishes early by the absolute value of this offset. It is also the delay before this widget is destroyed after finalize.
    /// </summary>
    public float finalizeTimeOffset = 0f;

    private Transform iconTransform;
    private Transform coinTransform;

    private Core.Action finalizeHandler = null;

	// Use this for initialization
	void Start()
    {
        iconTransform = transform.Find("Child/Icon");
        coinTransform = transform.Find("Child/Coin");

        StartCoroutine(Play());
	} 

    void OnDestroy()
    {
        if(fxID != 0)
        {
            ManagerBase<AssetChangesetManager>.Instance.UnassignFX(fxID);
            fxID = 0;
        }
    }

    public void SetItemTexture(Texture texture, StuffType stuffType)
    {
        transform.Find("Child/Icon").GetComponent<UITexture>().mainTexture = texture;
    }

    IEnumerator Play()
    {
        if(startDelayInSec > 0f)
        {
            transform.Find("Child/Icon").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        iconTransform.gameObject.SetActive(true);
        if(useCoin) coinTransform.gameObject.SetActive(true);

        float t = 0f;
        while(true)
        {    
            t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);

            float scale = scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            yield return null;

            // Clamp01 makes t exactly 1 reachable, and the check comes after the yield, so the
            // final scale is shown for one frame before the loop ends.
            if(t == 1f) break;
        }

        t = 0f;

        Transform child = transform.Find("Child");
        UIWidget iconWidget = iconTransform.GetComponent<UIWidget>();
        UIWidget labelWidget = child.Find("Label").GetComponent<UIWidget>();

        while(true)
        {
            t = Mathf.Clamp01(t + Time.deltaTime * speed);

            float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 30f, t);
            child.localPosition = new Vector3(0f, -posTweenedTime, 0f);
            iconWidget.alpha = 1f - t;
            labelWidget.alpha = 1f - t;  

            // The move stops early at 1 - |finalizeTimeOffset|; with an offset of 0.2 it stops at
            // t = 0.8, and destruction follows 0.2 seconds after finalizing.
            if(t >= 1f - Mathf.Abs(finalizeTimeOffset)) break;

            yield return null;
        }

        yield return StartCoroutine(DoFinalize(Mathf.Abs(finalizeTimeOffset)));
    }

    /// <summary>
    /// The handler is called only if it is set before DoFinalize runs, and it is called once.
    /// </summary>
    public void SetFinalizeHandler(Core.Action handler)
    {
        finalizeHandler = handler;
    }

    IEnumerator DoFinalize(float destroyDelay)
    {
        if(fxID != 0)
        {
            ManagerBase<AssetChangesetManager>.Instance.UnassignFX(fxID);
            fxID = 0;
        }

        if(finalizeHandler != null)
        {
            finalizeHandler();
        }

        yield return new WaitForSeconds(destroyDelay);
        Destroy(gameObject);
    }
}
