/*
 * Shows a furniture item's localized name and interior point value, then hides itself through the
 * widget manager about one second later. UpdateView records the item ID and expands the view, and
 * OnUpdateState accumulates frame time until timeOut.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class TooltipFurnitureItem : PopupBaseTooltip
{
    private int refID;
    private Vector3 targetPos;

    private float timer = 0.0f;
    private float timeOut = 1.0f;

    public TooltipFurnitureItem()
        : base()
    {
    }

    public void UpdateView(int refId, Transform target)
    {
        refID = refId;
        SetupViewTransform(this.transform.Find("Child"));
        Expand();
    }
    
    protected override void OnUpdateView()
    {
        Furniture furn = BlueprintStorage.Instance.Tables.Furniture[this.refID];

        viewTransform.Find("Name").GetComponent<UILabel>().text = furn.L10N().ExtName;

        viewTransform.Find("Point").gameObject.SetActive(true);
        viewTransform.Find("Point/Label").GetComponent<UILabel>().text = furn.InteriorPoint.ToNumberString();
    }

    protected override void OnUpdateState()
    {
        // timer is reset only in Start and on hiding, not in UpdateView, so counting resumes from
        // wherever it stopped.
        if (timeOut > 0.0f)
        {
            timer += Time.deltaTime;

            if (timer >= timeOut)
            {
                HideTimerWidget();
                return;
            }
        }
    }


    protected override void Start()
    {
        base.Start();
        timer = 0.0f;
    }


    void HideTimerWidget()
    {
        timer = 0.0f;
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Furniture Item");
    }
}
