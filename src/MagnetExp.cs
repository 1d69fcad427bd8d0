/*
 * Flies an experience icon to its destination and then destroys itself. Start caches the Icon
 * child and runs Play. Play may wait with its children hidden, then picks either targetObj or the
 * HUD stats experience target. It grows the icon along scaleCurve, moves along a Bezier path while
 * spinning the icon, and ends in DoFinalize. DoFinalize plays the arrival sound, releases fxID,
 * calls the handler and destroys the object after a delay. OnDestroy releases fxID if it is still
 * set.
 */
using System.Collections;
using Core;
using UnityEngine;

public class MagnetExp : MonoBehaviour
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
    /// Effect handle; zero means none. DoFinalize and OnDestroy both clear it after releasing, so
    /// the release happens at most once through these paths.
    /// </summary>
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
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
    public void SetItemTexture(Texture texture)
    {
        // Finds Icon directly rather than using the cached transform, so it can be called before
        // Start.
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

        // move target setting
        if (targetObj == null)
        {
            // Used only when no targetObj is given. The HUD experience target Transform is
            // followed live. A missing HUD means finalizing immediately with zero delay.
            MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (hud != null)
            {
                startPosition = transform.position;
                targetTransform = hud.GetStats().GetExpTarget();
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
            // With targetObj the end point is a snapshot taken here; later moves of targetObj are
            // ignored.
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
            // Clamp01 makes t reach exactly 1 for the equality exit. At scaleSpeed 2 and 30 fps,
            // that takes 15 frames.
            t = Mathf.Clamp01(t + (Time.deltaTime * this.scaleSpeed));

            float scale = this.scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            // The yield comes before the exit test, so the full scale at t = 1 is rendered before
            // the flight.
            yield return null;

            if (t == 1f)
                break;
        }

        t = 0f;
        while (true)
        {
            // t counts progress at speed units per second; speed 1 gives a 1 s flight when the
            // offset is 0.
            t = Mathf.Clamp01(t + (Time.deltaTime * this.speed));
            float posTweenedTime = MathFunctions.TweenCurve(this.accelCurveType, 0.0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0.0f, 1f, t);

            // A non-null targetTransform takes priority; otherwise the snapshot targetPosition is
            // used.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, targetTransform != null ? targetTransform.position : targetPosition, posTweenedTime);
            transform.position = targetPos;
            // Rotation angle is rotationSpeed times a cubic ease-in of t, so spin accelerates
            // toward the end.
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (scaleTweenedTime * rotationSpeed)));

            // Offset 0.25 with speed 1 halts motion at about 0.75 s. The object stays there for
            // the 0.25 s destroy delay.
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
