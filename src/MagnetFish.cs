/*
 * Flies an item icon to its rank slot in the pond fishing best list, then refreshes that list and
 * updates the pond fishing message before destroying itself. SetItemTexture records the item type
 * and rarity that Play reads later. Items with a rarity get the SpriteRare animation and a timed
 * hold, which OnClickReward can cut short. Play first registers fxID with the storage info widget
 * unless the type is HarvestBuilding. It then computes the rank once from value and flies the icon
 * toward that slot. DoFinalize releases fxID, calls the handler, updates the best widget, waits
 * the destroy delay, and then either continues auto mode or shows the ready message.
 */
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class MagnetFish : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 cp1;

    public LeanTweenType accelCurveType;
    public float speed;
    public float rotationSpeed;
    public int value;
    public Vector3 controlPointOffset1;

    public long fxID;
    public AnimationCurve scaleCurve;
    public float scaleSpeed;
    public float startDelayInSec;
    public float finalizeTimeOffset;

    private Transform iconTransform;
    private Core.Action finalizeHandler;

    /// <summary>
    /// Set only by SetItemTexture. If that is never called, both keep their default values, and
    /// Play branches on those.
    /// </summary>
    private StuffType stuffType;
    private StuffRare stuffRare;

    /// <summary>
    /// Set by OnClickReward to end the rare-item hold before its 3.2 second limit.
    /// </summary>
    private bool stopEffect;

    void Start()
    {
        iconTransform = transform.Find("Icon");

        // Both animation sprites start hidden. SetItemTexture, if called later, enables the one
        // matching the rarity.
        transform.Find("Sprite").gameObject.SetActive(false);
        transform.Find("SpriteRare").gameObject.SetActive(false);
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
    /// Must run before Play reaches its type and rarity checks, which happen after any start delay,
    /// because those checks read the stored values.
    /// </summary>
    public void SetItemTexture(Texture texture, StuffType stuffType, StuffRare stuffRare)
    {
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;

        this.stuffRare = stuffRare;
        this.stuffType = stuffType;
        if (stuffRare != StuffRare.Undefined)
        {
            transform.Find("Sprite").gameObject.SetActive(false);
            transform.Find("SpriteRare").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Sprite").gameObject.SetActive(true);
            transform.Find("SpriteRare").gameObject.SetActive(false);
        }
    }

    IEnumerator Play()
    {
        if (startDelayInSec > 0f)
        {
            transform.Find("Icon").gameObject.SetActive(false);
            yield return new WaitForSeconds(startDelayInSec);
        }

        // Every type except HarvestBuilding is registered with the storage info widget. The widget
        // is shown first if it is not already active, and the flag passed is whether the type is
        // Silo.
        if (stuffType != StuffType.HarvestBuilding)
        {
            StorageInfoWidget storageInfoWidget = null;
            if (WidgetManager.Instance.IsWidgetActive("Storage Info Widget"))
            {
                storageInfoWidget = WidgetManager.Instance.GetWidget<StorageInfoWidget>("Storage Info Widget");
            }
            else
            {
                storageInfoWidget = WidgetManager.Instance.ShowWidget("Storage Info Widget") as StorageInfoWidget;
            }
            storageInfoWidget.AddFX(stuffType == StuffType.Silo, fxID);
        }
            
        PondFishingBestWidget hud = WidgetManager.Instance.GetWidget<PondFishingBestWidget>("Pond Fishing Best Widget");
        int curRank = -1;
        if (hud != null)
        {
            startPosition = transform.position;
            // The rank is taken once from value, so the target slot stays the same for the whole
            // flight.
            curRank = hud.CurrentRank(value);
            cp1 = startPosition + controlPointOffset1;
        }
        else
        {
            // With no best widget there is nothing to fly to, so the effect finalizes immediately
            // with no destroy delay.
            yield return StartCoroutine(DoFinalize(0));
            yield break;
        }

        iconTransform.gameObject.SetActive(true);
        UISpriteAnimation spriteAnim = null;
        if (stuffRare != StuffRare.Undefined)
        {
            spriteAnim = transform.Find("SpriteRare").GetComponent<UISpriteAnimation>();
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
            if (t == 1.0f)
            {
                break;
            }
        }

        // For items with a rarity, holds the scale tween and particle animation for up to 3.2
        // seconds of frame time, or until OnClickReward.
        if (stuffRare != StuffRare.Undefined)
        {
            TweenScale tween = GetComponent<TweenScale>();
            tween.enabled = true;
            transform.Find("SpriteRare/Particle").gameObject.SetActive(true);
            transform.Find("SpriteRare/Particle").GetComponent<UISpriteAnimation>().Play();

            float deltaTime = 0f;
            while (!stopEffect && deltaTime < 3.2f)
            {
                yield return null;
                deltaTime += Time.deltaTime;
            }

            tween.enabled = false;
            transform.Find("SpriteRare/Particle").gameObject.SetActive(false);
        }

        t = 0;
        while (true)
        {
            t = Mathf.Clamp01(t + Time.deltaTime * speed);
            float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 1f, t);
            float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0f, 1f, t);

            // Reuses the hud reference from before the scale-in; the widget is not fetched again
            // during flight, but the slot position is read every frame.
            Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hud.GetBestListTarget(curRank).position, posTweenedTime);
            transform.position = targetPos;
            iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));

            // Example: finalizeTimeOffset 0.2 stops the flight at t >= 0.8, and DoFinalize then
            // waits 0.2 s before the auto check and destroy.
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

        // Refreshes the best list as soon as the icon arrives, before the destroy delay.
        PondFishingBestWidget bestWidget = WidgetManager.Instance.GetWidget<PondFishingBestWidget>("Pond Fishing Best Widget");
        if (bestWidget != null)
        {
            bestWidget.UpdatePondFishingInfo();
        }
        
        // The auto-mode handling below runs only after this delay, so the next fishing step starts
        // once the icon's last moments have passed.
        yield return new WaitForSeconds(destroyDelay);

        // check Auto
        if (WidgetManager.Instance.IsWidgetActive("Floating Pond Message") == true)
        {
            FloatingPondMessage floatingPondMgs = WidgetManager.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
            if (floatingPondMgs != null)
            {
                // auto button action
                MainHUDWidget main = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                // The auto button is shown only when the main HUD exists and its sub menu is not
                // active.
                if (main != null && main.GetSubMenu().IsActive() == false) 
                {
                    floatingPondMgs.ShowAutoButton(true);
                }

                // In auto mode the next fishing round starts; otherwise the message goes back to
                // the idle ready state.
                if (floatingPondMgs.isAutoMode == true)
                {
                    floatingPondMgs.AutoPondFishing();
                }
                else 
                {
                    floatingPondMgs.Play(PondAlertMessageType.Idle, "PondFishing_Alert_Ready");
                }
            }
        }

        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Ends the rare-item hold early; it has no effect once the hold is over.
    /// </summary>
    public void OnClickReward()
    {
        stopEffect = true;
    }
}
