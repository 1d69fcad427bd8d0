using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// Tooltip of a rose ticket shown over the pressed slot: its name, description and how many the
/// player has. It stays until the slot is released.
/// </summary>
public class TooltipRoseItem : PopupBaseTooltip
{
    private Transform target;
    private int refID;

    public void UpdateView(int refId, Transform target)
    {
        this.target = target;
        this.refID = refId;

        SetupViewTransform(transform.Find("Child"));
        Expand();
    }

    protected override void OnUpdateView()
    {
        Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[refID];
        if (target == null || ticket == null)
        {
            Hide();
            return;
        }

        transform.position = target.position;
        viewTransform.Find("Title").GetComponent<UILabel>().text = ticket.L10N().ExtName;
        viewTransform.Find("Desc").GetComponent<UILabel>().text = ticket.L10N().Desc;
        viewTransform.Find("Have").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(refID).ToNumberString();
    }
}
