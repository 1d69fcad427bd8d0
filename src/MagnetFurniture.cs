/*
 * Flies a furniture icon with a "+value" label from its spawn point to the HUD sub menu's storage
 * target, then destroys itself. Start sets up the children and runs Play. Play waits any delay,
 * attaches to the storage target, and starts the chosen sprite animation. It then holds the reward
 * effect when rewardEffect is set, scales the icon in, and moves it along a curve. The HUD is
 * fetched again every flight frame, and a missing HUD ends the flight early. DoFinalize releases
 * fxID, calls the handler and detaches from the storage target before the delayed destroy.
 */
using System;
using System.Collections;
using UnityEngine;

public class MagnetFurniture : MonoBehaviour
{
    private Vector3 startPosition;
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
    /// Picks the SpriteReward animation and adds the timed hold with TweenScale and particles.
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
        // The label shows only for a value above 1, so a single item shows no count.
        transform.Find("Label").gameObject.SetActive(value > 1);
        transform.Find("Sprite").gameObject.SetActive(false);
        transform.Find("SpriteReward").gameObject.SetActive(false);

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
    /// hides both again, and Play enables only the chosen one.
    /// </summary>
    public void SetFurnitureTexture(Texture texture)
    {
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
        transform.Find("Sprite").gameObject.SetActive(true);
        transform.Find("SpriteReward").gameObject.SetActive(true);
    }

    IEnumerator Play()
    {
        // The text is set before the delay, so the label is ready whenever it is visible.
        transform.Find("Label").GetComponent<UILabel>().text = "+" + value.ToNumberString();

        if (startDelayInSec > 0f)
        {
            transform.Find("Icon").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            startPosition = transform.position;
            // Paired with DetachSubMenuFX on the same storage target in DoFinalize, which is
            // called only if the HUD still exists then.
            hud.GetSubMenu().AttachSubMenuFX(hud.GetSubMenu().GetStorageTarget());
            cp1 = startPosition + controlPointOffset1;
        } 
        else
        {
            // No HUD means no target, so the effect finalizes at once with no destroy delay. With
            // no start delay this happens inside Start.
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

        // The reward hold comes before the scale-in here, so the icon keeps its existing scale
        // until the hold ends.
        if (rewardEffect)
        {
            TweenScale tween = GetComponent<TweenScale>();
            tween.enabled = true;
            transform.Find("SpriteReward/Particle").gameObject.SetActive(true);

            float deltaTime = 0f;
            // Waits until OnClickReward or 3.2 seconds of accumulated frame time, whichever is
            // first.
            while (!stopEffect && deltaTime < 3.2f)
            {
                yield return null;
                deltaTime += Time.deltaTime;
            }

            tween.enabled = false;
            transform.Find("SpriteReward/Particle").gameObject.SetActive(false);
        }

        float t = 0f;
        while (true)
        {
            // Example: scaleSpeed 4 at 0.05 s per frame gains 0.2 per frame, so Clamp01 brings t
            // to exactly 1 on the fifth frame.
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

            // Fetched every frame; if the HUD is gone, the flight ends and finalization runs with
            // the normal delay.
            hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (hud == null)
                break;
            // The storage target position is re-read every frame, so the icon follows it if it
            // moves.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hud.GetSubMenu().GetStorageTarget().position, posTweenedTime);
            transform.position = targetPos;
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));

            // Only the absolute offset counts. With 0.1 the flight ends at t >= 0.9, and the
            // object is destroyed 0.1 s after DoFinalize starts.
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
    /// storage target, then destroys after destroyDelay seconds.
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
            hud.GetSubMenu().DetachSubMenuFX(hud.GetSubMenu().GetStorageTarget());
        }

        yield return new WaitForSeconds(destroyDelay);
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Ends the reward hold early; it has no effect once the hold is over.
    /// </summary>
    public void OnClickReward()
    {
        stopEffect = true;
    }
}
