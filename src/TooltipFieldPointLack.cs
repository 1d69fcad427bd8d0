/*
 * Shows a message built from limitPoint and the town's current field points above a target, and
 * offers a jump to a tab of the prop selection widget. The public target and limitPoint fields
 * feed the layout. OnUpdateView lays the view out when target is set and hides it otherwise.
 */
using UnityEngine;

using QuavaRix.Blueprint;

public class TooltipFieldPointLack : PopupBaseTooltip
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
        viewTransform.Find("Frame/Desc1").GetComponent<UILabel>().text = StringUtil.GetUIString("FieldPoit_Lack_Desc1", limitPoint.ToNumberString());
        viewTransform.Find("Frame/Inner/Button/Label").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetTown().FieldPoint.ToNumberString();

        base.transform.position = target.position;
        // Raises the tooltip by a fixed offset above the world position just set.
        base.transform.localPosition += new Vector3(0, TooltipFieldPointLack.TargetDistance, 0);
    }

    public void OnClickFieldProp()
    {
        this.Hide();

        // Only an already active PropSelect widget is switched, and tab index 5 is passed as is.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget") == true)
        {
            PropSelectWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
            int fieldPropTabIndex = 5;
            widget.ChangeTabIndex(fieldPropTabIndex);
        }
    }

    public void OnClickEmpty()
    {
        this.Hide();
    }
}
