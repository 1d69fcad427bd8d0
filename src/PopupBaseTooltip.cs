/*
 * Pops a tooltip's view open by scaling it from a start size to full size along a curve loaded
 * from Resources, and closes it at once with no animation. OnSetupViewTransform loads the curve
 * and stores its value at time 0 as the start scale. UpdateWidgetState applies reqState, resets
 * the view to that scale before each expand, and destroys the tooltip after shrinking when
 * auto-destruct is set.
 */
using UnityEngine;
    
public class PopupBaseTooltip : WidgetBaseEx
{
    /// <summary>
    /// Uniform scale equal to expandCurve at time 0; a value of 0.5 gives (0.5, 0.5, 0.5).
    /// </summary>
    private Vector3 initialScale;
    private AnimationCurve expandCurve;

    // Animation time
    private float expandDuration = 0.3f;

    protected override void OnSetupViewTransform()
    {
        expandCurve = (Resources.Load("AnimCurves/PopupExpandScale", typeof(TAnimationCurve)) as TAnimationCurve).curve;

        float initialScaleValue = expandCurve.Evaluate(0f);
        initialScale = new Vector3(initialScaleValue, initialScaleValue, initialScaleValue);
        viewTransform.localScale = initialScale;
    }

    protected override void UpdateWidgetState()
    {
        // Requests made during ExpandProgress are left pending until this condition holds.
        if(currentState == WidgetState.Expanded || currentState == WidgetState.Shrinked || currentState == WidgetState.ShrinkProgress)
        {
            switch(reqState)
            {
            case WidgetState.Expanded:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ExpandProgress;

                    gameObject.SetActive(true);
                    
                    if(attachTarget != null)
                    {
                        GetComponent<TFollowObject>().target = attachTarget;
                    }

                    viewTransform.gameObject.SetActive(true);

                    if(updateView == true)
                    {
                        OnUpdateView();
                        updateView = false;
                    }

                    // Reset so every expand starts from the same size, even if the previous one
                    // was cut short.
                    viewTransform.localScale = initialScale;

                    OnBeginExpand();
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_EXPAND_BEGIN, new object[]{this.gameObject});
                    // The curve shapes progress toward Vector3.one over 0.3 seconds, and
                    // OnExpanded runs on completion.
                    LeanTween.scale(viewTransform.gameObject, Vector3.one, expandDuration)
                        .setEase(expandCurve)
                        .setOnComplete(OnExpanded);
                }
                break;
            case WidgetState.Shrinked:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ShrinkProgress;

                    OnBeginShrink();
                    // Shrinking has no tween: OnShrinked is called directly, so the auto-destruct
                    // check below sees whatever state it leaves within this same call.
                    OnShrinked(gameObject);
                }
                break;
            default:
                {
                    if(currentState == WidgetState.Expanded)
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
