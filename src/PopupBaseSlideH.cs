/*
 * Slides a popup's view horizontally between a closed x and an open x with linear LeanTween moves.
 * Awake keeps the configured closed x, and each view setup restores it, pushes it inward by a
 * safe-area inset and places the view there. UpdateWidgetState turns a pending reqState into an
 * expand or shrink tween and destroys the popup after shrinking when auto-destruct is set.
 */
using UnityEngine;

public class PopupBaseSlideH : WidgetBaseEx
{
    /// <summary>
    /// Closed position in local x; its sign picks which screen edge's safe-area inset adjusts it.
    /// </summary>
    public int slideFromX;
    /// <summary>
    /// Open position in local x, the end value of the expand tween.
    /// </summary>
    public int slideToX;

    /// <summary>
    /// Unadjusted copy of slideFromX, needed because OnSetupViewTransform overwrites slideFromX on
    /// every call.
    /// </summary>
    private int originalSlideFromX;

    protected float expandDuration = 0.5f;
    protected float shrinkDuration = 0.5f;

    // Use this for initialization
	protected override void Awake () 
    {
        originalSlideFromX = slideFromX;
    }

    protected override void OnSetupViewTransform()
    {
        // Restoring first keeps safe-area insets from adding up over repeated setups.
        slideFromX = originalSlideFromX;

        // Negative means closed past the left edge: -800 with a 40-pixel left inset becomes -760,
        // while 800 with a 40-pixel right inset becomes 760. The int cast truncates fractional
        // insets.
        if(slideFromX < 0)
            slideFromX += (int)GUIUtil.GetPixelOffsetOfSafeArea(gameObject, TAnchor.Side.Left).x;
        else
            slideFromX -= (int)GUIUtil.GetPixelOffsetOfSafeArea(gameObject, TAnchor.Side.Right).x;

        viewTransform.localPosition = new Vector3(slideFromX, 0f, 0f);
    }
    protected override void UpdateWidgetState()
    {
        // Acts only when settled or mid-shrink; during ExpandProgress or Undefined, reqState is
        // left untouched, so the request waits for a later call.
        if (currentState == WidgetState.Expanded || currentState == WidgetState.Shrinked || currentState == WidgetState.ShrinkProgress)
        {
            switch (reqState)
            {
            case WidgetState.Expanded:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ExpandProgress;

                    gameObject.SetActive(true);
                    if (attachTarget != null)
                    {
                        GetComponent<TFollowObject>().target = attachTarget;
                    }

                    viewTransform.gameObject.SetActive(true);

                    if (updateView == true)
                    {
                        OnUpdateView();
                        updateView = false;
                    }

                    OnBeginExpand();
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_EXPAND_BEGIN, new object[]{this.gameObject});

                    // Moves from wherever the view is, which is part way back if a shrink was
                    // interrupted, toward slideToX; completion calls OnExpanded.
                    LeanTween.moveLocalX(viewTransform.gameObject, slideToX, expandDuration)
                        .setEase(LeanTweenType.linear)
                        .setOnComplete(OnExpanded);
                }
                break;
            case WidgetState.Shrinked:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ShrinkProgress;

                    OnBeginShrink();

                    // Only the shrink tween's id is stored; the expand tween's id is not kept.
                    shrinkTweenID = LeanTween.moveLocalX(viewTransform.gameObject, slideFromX, shrinkDuration)
                        .setEase(LeanTweenType.linear)
                        .setOnComplete(OnShrinked)
                        .uniqueId;
                }
                break;
            default:
                {
                    if (currentState == WidgetState.Expanded)
                    {
                        OnUpdateState();
                    }
                }
                break;
            }

            // Releases the manager's registration under widgetID before destroying; widgets with
            // no id are only destroyed.
            if(currentState == WidgetState.Shrinked && autoDestruct == true)
            {
                if(string.IsNullOrEmpty(widgetID) == false)
                {
                    ManagerBase<WidgetManager>.Instance.ReleaseWidget(widgetID, gameObject);
                }

                Destroy(gameObject);
            }
        }
    }

}
