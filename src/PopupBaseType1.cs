/*
 * Scales a popup's view open and closed along curves loaded from Resources. OnSetupViewTransform
 * loads both curves and stores the expand curve's value at time 0 as the start scale.
 * UpdateWidgetState turns reqState into a LeanTween scale tween for expanding or a value tween
 * that writes a uniform scale for shrinking. It also destroys the popup after shrinking when
 * auto-destruct is set.
 */
using UnityEngine;
    
public class PopupBaseType1 : WidgetBaseEx
{
    /// <summary>
    /// Uniform start scale taken from expandCurve at time 0 and reapplied before each expand.
    /// </summary>
    private Vector3 initialScale;

    private AnimationCurve expandCurve;
    private AnimationCurve shrinkCurve;

    // 애니메이션 时间
    private float expandDuration = 0.45f;
    /// <summary>
    /// The shrink takes 0.3 seconds, against 0.45 for expanding.
    /// </summary>
    private float shrinkDuration = 0.3f;

    protected override void OnSetupViewTransform()
    {
        expandCurve = (Resources.Load("AnimCurves/PopupExpandScale", typeof(TAnimationCurve)) as TAnimationCurve).curve;
        shrinkCurve = (Resources.Load("AnimCurves/PopupShrinkScale", typeof(TAnimationCurve)) as TAnimationCurve).curve;

        // If the curve reads 0.3 at time 0, the view starts at scale (0.3, 0.3, 0.3).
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

                    // Reset so an expand that interrupts a shrink still starts from the stored
                    // start size.
                    viewTransform.localScale = initialScale;

                    OnBeginExpand();
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_EXPAND_BEGIN, new object[]{this.gameObject});
                    // Tweens toward (1, 1, 1) shaped by expandCurve, and OnExpanded runs on
                    // completion.
                    LeanTween.scale(viewTransform.gameObject, new Vector3(1f,1f,1f), expandDuration)
                        .setEase(expandCurve)
                        .setOnComplete(OnExpanded);
                }
                break;
            case WidgetState.Shrinked:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ShrinkProgress;

                    OnBeginShrink();

                    // With a range of 0 to 1, the written scale follows shrinkCurve's own values,
                    // so the curve sets the size at each point of the 0.3 seconds.
                    shrinkTweenID = LeanTween.value(gameObject, (v)=>
                        { 
                            viewTransform.localScale = new Vector3(v,v,v);
                        }, 0f, 1f, shrinkDuration)
                        .setEase(shrinkCurve)
                        .setOnComplete(OnShrinked)
                        .uniqueId;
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
