/*
 * Shows a message built from limitPoint and the house's current interior points above a target,
 * and offers to switch the indoor placement widget to its first tab. The public target and
 * limitPoint fields feed the layout. OnUpdateView lays the view out when target is set and hides
 * it otherwise.
 */
using UnityEngine;

using QuavaRix.Blueprint;

public class TooltipInteriorPointLack : PopupBaseTooltip
{
    private const float TargetDistance = 50.0f;

    public Transform target = null;
    public int limitPoint = 0;
    
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(this.transform.Find("Child"));
    }
    
    protected override void OnUpdateView()
    {
        if (target != null)
        {
            ResetLayout();
            return;
        }
        else
        {
            this.Hide();
        }
    }
    
    private void ResetLayout()
    {
        viewTransform.Find("Frame/Desc1").GetComponent<UILabel>().text = StringUtil.GetUIString("Interior_Lack_Desc1", limitPoint.ToNumberString());
        viewTransform.Find("Frame/Inner/Button/Label").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetMyHouse().InteriorPoint.ToNumberString();

        base.transform.position = target.position;
        // The fixed 50-unit offset is added in local space after the world position is taken from
        // target.
        base.transform.localPosition += new Vector3(0, TooltipInteriorPointLack.TargetDistance, 0);
    }

    public void OnClickInteriorProp()
    {
        this.Hide();

        // Only an already active Place Indoor Widget is switched to tab 0.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget") == true)
        {
            PlaceIndoorWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget");
            widget.ChangeTabIndex(0);
        }
    }

    public void OnClickEmpty()
    {
        this.Hide();
    }
}
