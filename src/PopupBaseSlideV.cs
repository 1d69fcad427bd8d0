/*
 * Slides a popup's view vertically over a distance of heightRange, shaped by curves loaded from
 * Resources. OnSetupViewTransform loads both curves, reads the height and parks the view below.
 * UpdateWidgetState, sealed here, turns reqState into a LeanTween value tween whose callback
 * writes y = v * heightRange each frame. It also destroys the popup after shrinking when
 * auto-destruct is set.
 */
using UnityEngine;

public class PopupBaseSlideV : WidgetBaseEx
{
    /// <summary>
    /// Travel distance in local units, refreshed on each view setup.
    /// </summary>
    protected float heightRange;

    protected AnimationCurve expandCurve;
    protected AnimationCurve shrinkCurve;

    protected float expandDuration = 0.95f;
    protected float shrinkDuration = 0.7f;

    protected override void OnSetupViewTransform()
    {
        // Both curves are reloaded on every setup, and the expand curve's start value also fixes
        // the parked position below.
        expandCurve = (Resources.Load("AnimCurves/PopupExpandSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;
        shrinkCurve = (Resources.Load("AnimCurves/PopupShrinkSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;

        // The travel distance is the widget manager's height, one full screen.
        heightRange = ManagerBase<WidgetManager>.Instance.GetHeight();
        // With heightRange 1280 and a curve starting at 0, the view sits at y = -1280; a curve
        // starting at 0.2 gives 1280 * (0.2 - 1) = -1024.
        viewTransform.localPosition = new Vector3(0f, heightRange * (expandCurve.Evaluate(0f)-1f), 0f);
    }
    protected sealed override void UpdateWidgetState()
    {
        // Requests made during ExpandProgress wait until this holds, while an expand request can
        // cut into a running shrink.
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
                    
                    // Snaps to the fully lowered point so every expand starts from -heightRange,
                    // even when it interrupts a shrink.
                    viewTransform.localPosition = new Vector3(0f, -1f*heightRange, 0f);
                    
                    OnBeginExpand();
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_EXPAND_BEGIN, new object[]{this.gameObject});

                    // v runs from -1 to 0, eased by expandCurve, so for a 1280 height y goes from
                    // -1280 up to 0.
                    LeanTween.value(gameObject, (v)=>
                        { 
                            viewTransform.localPosition = new Vector3(0f, v * heightRange, 0f);
                        }, -1f, 0f, expandDuration)
                        .setEase(expandCurve)
                        .setOnComplete(OnExpanded);
                }
                break;
            case WidgetState.Shrinked:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ShrinkProgress;

                    OnBeginShrink();

                    // Shrink also tweens v from -1 to 0, with shrinkCurve shaping the motion; this
                    // callback additionally writes v into z.
                    shrinkTweenID = LeanTween.value(gameObject,(v)=>
                        {
                            viewTransform.localPosition = new Vector3(0f, v * heightRange, v);
                        }, -1f, 0f, shrinkDuration)
                        .setEase(shrinkCurve)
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
