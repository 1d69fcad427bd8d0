/*
 * Animates a deco icon with a "+value" label from its spawn point to the HUD's field deco target,
 * optionally holding a reward effect first, then destroys itself. Start sets up the children and
 * runs Play. Play waits any start delay, calls AttachDecoFX, scales the icon in, and holds the
 * reward effect when rewardEffect is set. It then moves the icon along a curve. DoFinalize
 * releases fxID, calls the finalize handler and calls DetachDecoFX. OnClickReward sets stopEffect,
 * which the reward hold checks each frame to end early.
 */
using System;
using System.Collections;
using UnityEngine;

public class MagnetFieldDeco : MonoBehaviour
{
    private Vector3 startPosition;
    /// <summary>
    /// Read once from the HUD. Its position is sampled every flight frame, but the HUD itself is
    /// not fetched again.
    /// </summary>
    private Transform targetTransform;
    private Vector3 cp1;

    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public Vector3 controlPointOffset1;
    
    public int value;
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
    public float finalizeTimeOffset;
    /// <summary>
    /// Picks the SpriteReward animation instead of Sprite and adds the timed hold with TweenScale
    /// and particles.
    /// </summary>
    public bool rewardEffect;

    private Transform iconTransform;
    private Core.Action finalizeHandler;

    /// <summary>
    /// Set by OnClickReward; ends the reward hold before its 3.2 second limit.
    /// </summary>
    private bool stopEffect;

    void Start()
    {
        iconTransform = transform.Find("Icon");
        // The label shows only for a positive value; 0 or less hides it.
        transform.Find("Label").gameObject.SetActive(value > 0);
        transform.Find("Sprite").gameObject.SetActive(false);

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
    /// Sets the icon texture and enables both sprite children. If this runs before Start, Start
    /// turns Sprite off again; Play later enables whichever animation it picks.
    /// </summary>
    public void SetFieldDecoTexture(Texture texture)
    {
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
        transform.Find("Sprite").gameObject.SetActive(true);
        transform.Find("SpriteReward").gameObject.SetActive(true);
    }

    IEnumerator Play()
    {
        // The text is set before the delay, so it is ready when the label is visible.
        transform.Find("Label").GetComponent<UILabel>().text = "+" + value.ToNumberString();

        if (startDelayInSec > 0f)
        {
            transform.Find("Icon").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            // Paired with DetachDecoFX in DoFinalize, which is called only if the HUD still exists
            // at that point.
            hud.AttachDecoFX();
            startPosition = transform.position;
            targetTransform = hud.GetFieldDecoTarget();
            cp1 = startPosition + controlPointOffset1;
        } 
        else
        {
            // With no HUD the effect finalizes at once with no destroy delay. With no start delay
            // this happens inside Start, so any handler must be set before then.
            yield return StartCoroutine(DoFinalize(0));
            yield break;
        }

        iconTransform.gameObject.SetActive(true);
        UISpriteAnimation spriteAnim = null;
        if (rewardEffect)
        {
            spriteAnim = transform.Find("SpriteReward").GetComponent<UISpriteAnimation>();
        }
        else
        {
            spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
        }
        spriteAnim.gameObject.SetActive(true);
        spriteAnim.Play();

        float t = 0f;
        while (true)
        {
            t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);
            float scale = scaleCurve.Evaluate(t);
            iconTransform.localScale = new Vector3(scale, scale, scale);

            yield return null;
            // The check follows the yield, so the frame at full scale is shown before leaving the
            // loop; Clamp01 guarantees t reaches exactly 1.
            if (t == 1.0f)
            {
                break;
            }
        }

        if (rewardEffect)
        {
            TweenScale tween = GetComponent<TweenScale>();
            tween.enabled = true;
            transform.Find("SpriteReward/Particle").gameObject.SetActive(true);

            float deltaTime = 0f;
            // Holds until OnClickReward or 3.2 seconds of frame time, whichever comes first; at 60
            // frames per second that is about 192 frames.
            while (!stopEffect && deltaTime < 3.2f)
            {
                yield return null;
                deltaTime += Time.deltaTime;
            }

            tween.enabled = false;
            transform.Find("SpriteReward/Particle").gameObject.SetActive(false);
        }

        t = 0;
        while (true)
        {
            t = Mathf.Clamp01(t + Time.deltaTime * speed);
            float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0f, 1f, t);

            // The end point is the live target position, so the icon tracks the target if it
            // moves.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, targetTransform.position, posTweenedTime);
            transform.position = targetPos;
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));

            // Example: finalizeTimeOffset 0.25 ends the flight at t >= 0.75, and DoFinalize then
            // waits 0.25 s before destroying.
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
    /// Releases fxID and resets it to 0 so OnDestroy skips it, runs the handler, detaches from the
    /// HUD, then destroys after destroyDelay seconds.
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
            hud.DetachDecoFX();
        }

        yield return new WaitForSeconds(destroyDelay);
        GameObject.Destroy(gameObject);
    }

    public void OnClickReward()
    {
        stopEffect = true;
    }
}
