/*
 * Opens a popup by scaling its view from half to full size while fading its UIPanel in, and closes
 * it by fading only. OnSetupViewTransform puts the view at the small scale and makes the panel
 * fully transparent. UpdateWidgetState turns reqState into LeanTween scale and alpha tweens, and
 * destroys the popup after fade-out when auto-destruct is set.
 */
using UnityEngine;

/// <summary>
/// A UIPanel is required because the fades act on this object's panel alpha.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class PopupBaseType0 : WidgetBaseEx
{
    /// <summary>
    /// Cached during setup; the tween cases below fetch the panel again into a local of the same
    /// name.
    /// </summary>
    private UIPanel panel;

    /// <summary>
    /// Start scale of every expand.
    /// </summary>
    protected Vector3 shrinkScale = new Vector3(0.5f, 0.5f, 0.5f);
    protected Vector3 expandScale = new Vector3(1f, 1f, 1f);

    protected float shrinkDuration = 0.3f;
    protected float expandDuration = 0.3f;
	
    protected override void OnSetupViewTransform()
    {
        viewTransform.localScale = shrinkScale;
        panel = GetComponent<UIPanel>();
        // Starts invisible, so nothing shows before the first expand.
        panel.alpha = 0f;
    }
    protected override void UpdateWidgetState()
    {
        // Requests made during ExpandProgress are left pending until this condition holds.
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

                    // Restores the small scale, because shrinking does not tween scale and leaves
                    // the view at full size.
                    viewTransform.localScale = shrinkScale;
                    
                    OnBeginExpand();
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.WIDGET_EXPAND_BEGIN, new object[]{this.gameObject});

                    UIPanel panel = GetComponent<UIPanel>();
                    // The alpha fade from 0 to 1 runs alongside the scale tween for the same 0.3
                    // seconds with a different ease; only the scale tween's completion calls
                    // OnExpanded.
                    LeanTween.value(gameObject, (v)=>
                        { 
                            panel.alpha = v;
                        }, 0f, 1f, expandDuration)
                        .setEase(LeanTweenType.easeOutExpo);

                    LeanTween.scale(viewTransform.gameObject, expandScale, expandDuration)
                        .setEase(LeanTweenType.easeOutCubic)
                        .setOnComplete(OnExpanded);
                }
                break;
            case WidgetState.Shrinked:
                {
                    reqState = WidgetState.Undefined;
                    currentState = WidgetState.ShrinkProgress;

                    OnBeginShrink();

                    UIPanel panel = GetComponent<UIPanel>();
                    // Shrink fades alpha from 1 to 0 and nothing else; its completion alone calls
                    // OnShrinked, and only its id is stored.
                    shrinkTweenID = LeanTween.value(gameObject,(v)=>
                           { 
                                panel.alpha = v;
                           }, 1f, 0f, shrinkDuration)
                            .setEase(LeanTweenType.easeInCubic)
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
