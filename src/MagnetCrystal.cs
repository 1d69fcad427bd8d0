/*
 * Flies a crystal icon from where it spawned to the HUD crystal target and then destroys itself.
 * Start caches the Icon child and runs Play. Play optionally waits with the children hidden, then
 * grows the icon along scaleCurve and moves along a Bezier path shaped by cp1 while spinning the
 * icon. DoFinalize plays the arrival sound, releases fxID, calls the registered handler and
 * destroys the object after a delay. OnDestroy releases fxID only if it is still nonzero.
 */
using System.Collections;
using Core;
using UnityEngine;

public class MagnetCrystal : MonoBehaviour
{
    private Vector3 startPosition;
    private Transform targetTransform;
    private Vector3 cp1;

    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public Vector3 controlPointOffset1;
    public string value;
    /// <summary>
    /// Nonzero while an effect is assigned. Each release sets it back to zero so OnDestroy does not
    /// release it twice.
    /// </summary>
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
    public float finalizeTimeOffset;

    private Transform iconTransform;
    private Action finalizeHandler;

    //=========================================================================
    void Start()
    {
        iconTransform = transform.Find("Icon");
        StartCoroutine(Play());
    }
    //=========================================================================
    void OnDestroy()
    {
        if (fxID != 0)
        {
            AssetChangesetManager.Instance.UnassignFX(fxID);
            fxID = 0;
        }
    }
    //=========================================================================
    public void SetItemTexture(Texture texture)
    {
        // Looks up the Icon child on each call, so it works before Start has cached iconTransform.
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
    }
    //=========================================================================
    IEnumerator Play()
    {
        // start delay
        if (startDelayInSec > 0f)
        {
            transform.Find("Icon").gameObject.SetActive(false);
            transform.Find("Label").gameObject.SetActive(false);
            transform.Find("Sprite").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        // The crystal always targets the HUD. Without a HUD it finalizes immediately, with no
        // flight and no destroy delay.
        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            startPosition = transform.position;
            targetTransform = hud.GetMoney().GetCrystalTarget();
            // Single control point offset from the start; it bends the path between the fixed
            // start and the moving target.
            cp1 = (startPosition + controlPointOffset1);
        }
        else
        {
            yield return StartCoroutine(DoFinalize(0f));
            yield break;
        }

        // start animation
        iconTransform.gameObject.SetActive(true);
        transform.Find("Label").gameObject.SetActive(true);

        UISpriteAnimation spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
        spriteAnim.gameObject.SetActive(true);
        spriteAnim.Play();

        float t = 0f;
        while (true)
        {
            // Clamped so t hits exactly 1 and the loop below can end. With scaleSpeed 4, the grow
            // phase takes a quarter second.
            t = Mathf.Clamp01(t + (Time.deltaTime * this.scaleSpeed));

            float scale = this.scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            yield return null;

            if (t == 1f)
                break;
        }

        t = 0f;
        while (true)
        {
            // t advances by speed per second of frame time, so with speed 2 the full path would
            // take 0.5 s.
            t = Mathf.Clamp01(t + (Time.deltaTime * this.speed));
            float posTweenedTime = MathFunctions.TweenCurve(this.accelCurveType, 0.0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0.0f, 1f, t);

            // The target Transform is read every frame, so the crystal follows a HUD element that
            // moves mid-flight.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, targetTransform.position, posTweenedTime);
            transform.position = targetPos;
            // Spin eases in cubically from 0 to rotationSpeed degrees, separately from the
            // position easing.
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (scaleTweenedTime * rotationSpeed)));

            // The flight can end early: with offset 0.2, motion stops at t 0.8 and the last
            // position holds during the 0.2 s destroy delay.
            if (t >= 1f - Mathf.Abs(finalizeTimeOffset))
                break;

            yield return null;
        }

        yield return StartCoroutine(DoFinalize(Mathf.Abs(finalizeTimeOffset)));
    }
    //=========================================================================
    public void SetFinalizeHandler(Action handler)
    {
        this.finalizeHandler = handler;
    }
    //=========================================================================
    IEnumerator DoFinalize(float destroyDelay)
    {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Asset-Arrive", 0.2f, false);

        if (fxID != 0)
        {
            AssetChangesetManager.Instance.UnassignFX(fxID);
            fxID = 0;
        }

        if (finalizeHandler != null)
        {
            finalizeHandler();
        }

        yield return new WaitForSeconds(destroyDelay);
        Destroy(this.gameObject);

    }
    //=========================================================================
}
