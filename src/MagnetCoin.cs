/*
 * Flies a coin icon from its spawn point to a destination and then destroys itself. Start caches
 * the Icon child and runs Play, which may first wait with its children hidden. Play then picks a
 * destination, grows the icon along scaleCurve, and moves the object along a Bezier path while
 * spinning the icon. DoFinalize plays the arrival sound, releases fxID, runs the handler given to
 * SetFinalizeHandler and destroys the object after a delay. OnDestroy releases fxID if
 * finalization never ran.
 */
using System.Collections;
using Core;
using UnityEngine;

public class MagnetCoin : MonoBehaviour
{
    private Vector3 startPosition;
    private Transform targetTransform;
    private Vector3 targetPosition;
    private Vector3 cp1;

    public Transform targetObj;
    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public Vector3 controlPointOffset1;
    public string value;
    /// <summary>
    /// Effect handle released through AssetChangesetManager. Zero means none is held, and both
    /// release paths reset it to zero so it is released once.
    /// </summary>
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
    /// <summary>
    /// Its absolute value is used twice: the flight stops once t reaches 1 minus it, and
    /// destruction waits that many seconds.
    /// </summary>
    public float finalizeTimeOffset;

    private Transform iconTransform;
    private Action finalizeHandler;

    //=========================================================================
    private void Start()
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

        // move target setting
        if (targetObj == null)
        {
            // With no targetObj the coin heads for the HUD money coin target, whose position is
            // read again every frame. With no HUD it finalizes at once with zero delay.
            MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (hud != null)
            {
                startPosition = transform.position;
                targetTransform = hud.GetMoney().GetCoinTarget();
                cp1 = (startPosition + controlPointOffset1);
            }
            else
            {
                yield return StartCoroutine(DoFinalize(0f));
                yield break;
            }
        }
        else
        {
            startPosition = transform.position;
            // Captured once, so the coin does not follow targetObj if it moves later.
            targetPosition = targetObj.transform.position;
            cp1 = (startPosition + controlPointOffset1);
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
            // Clamp01 makes t land exactly on 1, which the equality test relies on. For example,
            // scaleSpeed 2 at 60 fps adds about 0.033 per frame, so growing takes about 30 frames.
            t = Mathf.Clamp01(t + (Time.deltaTime * this.scaleSpeed));

            float scale = this.scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            // Yields before testing, so the final scale at t = 1 is drawn for one frame before the
            // flight begins.
            yield return null;

            if (t == 1f)
                break;
        }

        t = 0f;
        while (true)
        {
            t = Mathf.Clamp01(t + (Time.deltaTime * this.speed));
            float posTweenedTime = MathFunctions.TweenCurve(this.accelCurveType, 0.0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0.0f, 1f, t);

            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, targetTransform != null ? targetTransform.position : targetPosition, posTweenedTime);
            transform.position = targetPos;
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (scaleTweenedTime * rotationSpeed)));

            // For example, speed 1 and offset 0.1 stop the motion at t 0.9, about 0.9 s in.
            // DoFinalize then waits 0.1 s before destroying.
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
