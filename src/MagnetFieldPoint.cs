/*
 * Moves a point icon with a text label from its spawn point to the HUD stats' field point target,
 * then destroys itself. Start runs Play. Play waits any start delay, reads the target once from
 * the HUD, scales the icon in along scaleCurve, and then flies it along a curve until the finish
 * threshold. DoFinalize releases fxID and calls the finalize handler before the delayed destroy;
 * this effect makes no attach or detach call on the HUD.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MagnetFieldPoint : MonoBehaviour
{
    private Vector3 startPosition;
    /// <summary>
    /// Taken from the HUD stats once. Only its position is re-read during flight.
    /// </summary>
    private Transform targetTransform;
    private Vector3 cp1;

    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public Vector3 controlPointOffset1;

    /// <summary>
    /// Shown in the label exactly as given, with no prefix or formatting.
    /// </summary>
    public string value;
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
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

    /// <summary>
    /// Only sets the icon texture; Play handles which children are visible.
    /// </summary>
    public void SetItemTexture(Texture texture)
    {
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
    }

    IEnumerator Play()
    {
        // Hides all three children during the wait; they are turned back on after the HUD is
        // found.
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
            targetTransform = hud.GetStats().GetFieldPointTarget();
            cp1 = startPosition + controlPointOffset1;
        }
        else
        {
            // No HUD means no target, so the effect finalizes immediately. With no start delay
            // this runs within Start.
            yield return StartCoroutine(DoFinalize(0));
            yield break;
        }

        iconTransform.gameObject.SetActive(true);
        transform.Find("Label").gameObject.SetActive(true);
        transform.Find("Label").GetComponent<UILabel>().text = value;
        UISpriteAnimation spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
        spriteAnim.gameObject.SetActive(true); spriteAnim.Play();

        float t = 0;
        while (true)
        {
            // Example: scaleSpeed 5 at 0.05 s per frame gains 0.25 per frame, so t reaches exactly
            // 1 on the fourth frame and the loop ends after it.
            t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);
            float scale = scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            yield return null;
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

            // The target position is read every frame, so the curve's end point follows a moving
            // target.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, targetTransform.position, posTweenedTime);
            transform.position = targetPos;
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));

            // Only the absolute offset is used. With 0.1 the flight ends at t >= 0.9, and the same
            // 0.1 becomes the destroy delay.
            if (t >= 1.0f - Mathf.Abs(finalizeTimeOffset))
            {
                break;
            }

            yield return null;
        }

        yield return StartCoroutine(DoFinalize(Mathf.Abs(finalizeTimeOffset)));
    }

    public void SetFinalizeHandler(Core.Action handler)
    {
        finalizeHandler = handler;
    }

    /// <summary>
    /// Releases fxID and resets it so OnDestroy does not release it again, calls the handler, then
    /// destroys after destroyDelay seconds.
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

        yield return new WaitForSeconds(destroyDelay);
        GameObject.Destroy(gameObject);
    }
}
