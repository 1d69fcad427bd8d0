/*
 * Flies an equipment icon to the HUD cloth bag and then destroys itself, with an optional reward
 * display first. Start caches the Icon child, shows the count label only for quantities above one,
 * hides both effect sprites, and runs Play. Play sets the label, may wait, attaches a submenu
 * effect to the bag, and plays one sprite animation. In reward mode it holds a scale tween and
 * particles until OnClickReward or a timeout. It then grows the icon and flies it along a Bezier
 * path. DoFinalize plays the sound, releases fxID, calls the handler, detaches the bag effect and
 * destroys the object.
 */
using System.Collections;
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public class MagnetEquipment : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 cp1;

    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public Vector3 controlPointOffset1;
    /// <summary>
    /// Item count: it drives the label text and whether the label is shown at all.
    /// </summary>
    public int value;
    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
    public float finalizeTimeOffset;
    /// <summary>
    /// When true, Play uses SpriteReward instead of Sprite and runs the timed scale and particle
    /// display before the flight.
    /// </summary>
    public bool rewardEffect;

    private Transform iconTransform;
    private Core.Action finalizeHandler;
    /// <summary>
    /// Set only by OnClickReward; it ends the reward display early.
    /// </summary>
    private bool stopEffect;

    //=========================================================================
    void Start()
    {
        iconTransform = transform.Find("Icon");
        // With value 1 the label is hidden, so a single item shows no "+1".
        transform.Find("Label").gameObject.SetActive(value > 1);
        transform.Find("Sprite").gameObject.SetActive(false);
        transform.Find("SpriteReward").gameObject.SetActive(false);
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
    public void SetEquipmentTexture(Texture texture, EquipmentGrade grade)
    {
        // Enables both sprites and sets the grade sprite through GUIUtil. Play later activates
        // only the one that rewardEffect selects.
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;

        transform.Find("Sprite").gameObject.SetActive(true);
        transform.Find("SpriteReward").gameObject.SetActive(true);
        GUIUtil.SetEquipmentGrade(transform.Find("Grade").GetComponent<UISprite>(), grade);
    }
    //=========================================================================
    IEnumerator Play()
    {
        // set label text
        transform.Find("Label").GetComponent<UILabel>().text = "+" + value.ToNumberString();

        // start delay
        if (startDelayInSec > 0f)
        {
            transform.Find("Icon").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        // The HUD is looked up here for the submenu effect; without it the item finalizes with
        // zero delay and no flight.
        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            startPosition = transform.position;
            // The bag effect attached here is detached in DoFinalize, which runs on every path
            // that reaches the end of Play.
            hud.GetSubMenu().AttachSubMenuFX(hud.GetSubMenu().GetClothBagTarget());
            cp1 = (startPosition + controlPointOffset1);
        }
        else
        {
            yield return StartCoroutine(DoFinalize(0f));
            yield break;
        }

        // start animation
        iconTransform.gameObject.SetActive(true);

        UISpriteAnimation spriteAnim = null;
        // Selects which sprite animation plays; only that object is activated here.
        if (rewardEffect == true)
        {
            spriteAnim = transform.Find("SpriteReward").GetComponent<UISpriteAnimation>();
        }
        else
        {
            spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
        }
        spriteAnim.gameObject.SetActive(true);
        spriteAnim.Play();

        if (rewardEffect == true)
        {
            // Assumes this object carries a TweenScale component, which runs only during the
            // reward display.
            TweenScale tween = gameObject.GetComponent<TweenScale>();
            tween.enabled = true;

            transform.Find("SpriteReward/Particle").gameObject.SetActive(true);
            float deltaTime = 0.0f;
            // Waits until the player clicks or 3.2 s pass. If stopEffect is already true, the loop
            // body never runs and no frame is spent.
            while (stopEffect == false && deltaTime < 3.2f)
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
            // Clamped so t reaches exactly 1. For example, scaleSpeed 5 finishes the grow in 0.2
            // s.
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
            t = Mathf.Clamp01(t + (Time.deltaTime * this.speed));
            // Position easing comes from accelCurveType; spin eases in cubically from 0 to
            // rotationSpeed degrees.
            float posTweenedTime = MathFunctions.TweenCurve(this.accelCurveType, 0.0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0.0f, 1f, t);

            // The bag position is read through the HUD each frame; if the HUD has gone the flight
            // ends early and finalizes.
            hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (hud == null)
                break;
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hud.GetSubMenu().GetClothBagTarget().position, posTweenedTime);
            transform.position = targetPos;
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (scaleTweenedTime * rotationSpeed)));

            // With offset 0.1, flight stops at t 0.9; DoFinalize then waits 0.1 s before
            // destroying.
            if (t >= 1f - Mathf.Abs(finalizeTimeOffset))
                break;

            yield return null;
        }

        yield return StartCoroutine(DoFinalize(Mathf.Abs(finalizeTimeOffset)));
    }
    //=========================================================================
    public void SetFinalizeHandler(Core.Action handler)
    {
        this.finalizeHandler = handler;
    }
    //=========================================================================
    IEnumerator DoFinalize(float destroyDelay)
    {
        // Runs the arrival sound and handler even when finalization comes from a missing HUD.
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

        MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (hud != null)
        {
            hud.GetSubMenu().DetachSubMenuFX(hud.GetSubMenu().GetClothBagTarget());
        }

        yield return new WaitForSeconds(destroyDelay);
        Destroy(this.gameObject);
    }
    //=========================================================================
    public void OnClickReward()
    {
        // Read by Play's reward wait loop; calling it at any other time only makes a later wait
        // end immediately.
        stopEffect = true;
    }
    //=========================================================================
}
