/*
 * Flies a spawned icon from its spawn point to the main HUD's friend target, then plays an arrival
 * sound and destroys itself. Start runs the Play coroutine. Play waits any start delay, scales the
 * icon in along scaleCurve, and then moves it along a curve each frame until a finish threshold.
 * DoFinalize then does the shared teardown. fxID is released in DoFinalize and reset to 0, so
 * OnDestroy, which releases it too, does not release it a second time.
 */
using System;
using System.Collections;
using UnityEngine;

public class MagnetFavor : MonoBehaviour
{
    /// <summary>
    /// Captured after any start delay, when the HUD is found, so a position change made during the
    /// delay becomes the curve's start.
    /// </summary>
    private Vector3 startPosition;
    /// <summary>
    /// Middle control point of the flight curve: startPosition plus controlPointOffset1.
    /// </summary>
    private Vector3 cp1;

    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public Vector3 controlPointOffset1;

    public string value;
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
    /// <summary>
    /// Only its absolute value is used. The flight stops early by that fraction of t, and the
    /// object waits that many seconds before being destroyed. Example: 0.2 or -0.2 ends the flight
    /// at t &gt;= 0.8 and destroys the object 0.2 s later.
    /// </summary>
    public float finalizeTimeOffset;

    private Transform iconTransform;
    private Core.Action finalizeHandler;

    void Start()
    {
        iconTransform = transform.Find("Icon");
        StartCoroutine(Play());
    }
    
    void OnDestroy()
    {
        if (fxID != 0)
        {
            AssetChangesetManager.Instance.UnassignFX(fxID);
            fxID = 0;
        }   
    }

    IEnumerator Play()
    {
        // Hides the visual children while waiting; they are switched back on after the HUD check.
        if (startDelayInSec > 0f)
        {
            transform.Find("Icon").gameObject.SetActive(false);
            transform.Find("Label").gameObject.SetActive(false);
            transform.Find("Sprite").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            startPosition = transform.position;
            hud.GetSubMenu().AttachSubMenuFX(hud.GetSubMenu().GetFriendTarget());
            cp1 = startPosition + controlPointOffset1;
        } 
        else
        {
            // Without the HUD there is no target, so the effect finalizes at once with no destroy
            // delay. With no start delay this runs inside Start, so a finalize handler must be set
            // before then.
            yield return StartCoroutine(DoFinalize(0));
            yield break;
        }

        iconTransform.gameObject.SetActive(true);
        transform.Find("Label").gameObject.SetActive(true);
        UISpriteAnimation spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
        spriteAnim.gameObject.SetActive(true); spriteAnim.Play();

        float t = 0;
        while (true)
        {
            // Clamp01 makes t land exactly on 1, which the equality check below needs. Example:
            // scaleSpeed 2 at 0.1 s per frame reaches 1 after five frames.
            t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);
            float scale = scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            yield return 0;
            if (t == 1.0f)
            {
                break;
            }
        }

        t = 0;
        while (true)
        {
            t = Mathf.Clamp01(t + Time.deltaTime * speed);
            float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0f, 1f, t);

            // The HUD is fetched again every frame; if it is gone, the flight stops and
            // finalization goes ahead.
            hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (hud == null)
                break;
            // The end point is read from the friend target every frame, so the icon follows it if
            // it moves.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hud.GetSubMenu().GetFriendTarget().position, posTweenedTime);
            transform.position = targetPos;
            // Spins around z by the eased t times rotationSpeed, in degrees.
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));

            if (t >= 1.0f - Mathf.Abs(finalizeTimeOffset))
            {
                break;
            }

            yield return 0;
        }

        yield return StartCoroutine(DoFinalize(Mathf.Abs(finalizeTimeOffset)));
    }

    public void SetFinalizeHandler(Core.Action handler)
    {
        finalizeHandler = handler;
    }

    /// <summary>
    /// Teardown for both the normal path and the no-HUD path. It releases the FX, runs the handler,
    /// detaches from the friend target, and then waits destroyDelay before destroying.
    /// </summary>
    IEnumerator DoFinalize(float destroyDelay)
    {
        SoundManager.Instance.PlayUI(-1, "2D-Asset-Arrive", 0.2f, false);

        if (fxID != 0)
        {
            AssetChangesetManager.Instance.UnassignFX(fxID);
            fxID = 0;
        }  

        if (finalizeHandler != null)
        {
            finalizeHandler();
        }

        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            hud.GetSubMenu().DetachSubMenuFX(hud.GetSubMenu().GetFriendTarget());
        }

        yield return new WaitForSeconds(destroyDelay);
        GameObject.Destroy(gameObject);
    }
}
