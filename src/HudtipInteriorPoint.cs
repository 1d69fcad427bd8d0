/*
 * Tooltip built on its Child node. It raises a backscreen when it starts to expand, hides itself
 * when that backscreen's action fires, and removes it on shrink. It has no view content to update.
 */
using Blueprint = QuavaRix.Blueprint;

using UnityEngine;

public class HudtipInteriorPoint : PopupBaseTooltip {

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<WidgetManager>.Instance.ShowBackscreen(NGUITools.FindInParents<UIPanel>(gameObject), GOAction.New(gameObject).OnLive(() => { Hide(); }), false, true);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<WidgetManager>.Instance.HideBackscreen();
    }

    protected override void OnUpdateView()
    {
    }
}
